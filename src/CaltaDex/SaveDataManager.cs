/*
 * Declares an empty class in the CaltaDex namespace; it has no members and holds no state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using CaltaDex.System;
using TMPro;
using DG.Tweening;

namespace CaltaDex
{
    public class SaveDataManager
    {
    }
}
