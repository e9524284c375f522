/*
 * Declares a delegate that takes a bool, and two structs that each hold one bool callback field.
 */
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.Events;
namespace CaltaDex.UI {
 public delegate void SampleAction(bool value); 

 public struct SampleConfigAction
 {
     public SampleAction cofigAction;
 }

 public struct VoiceConfigAction
 {
     public UnityAction<bool> action;
 }
}
