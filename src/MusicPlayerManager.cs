/*
 * Declares the repeat modes and the enums that index the music player's buttons, toggles, sliders,
 * texts, play states and tween options.
 */
using CaltaDex;
using CaltaDex.UI;
using UnityEngine;
using UnityEngine.UI;

public enum RepeatType
{
    None,
    All,
    Single
}

enum ButtonType
{
    Previous,
    Stop,
    Next,
    Volume,
    Mute
}
enum ToggleType
{
    Shuffle
}
enum SliderType
{
    Music,
    Volume
}
enum TextType
{
    PanelTitle,
    PanelTime,
    PanelVolume,
    PanalMaxTime
}
enum PlayType
{
    Play,
    Pause
}
enum MultiType
{
    Repeat,
    Playback
}
/// <summary>
/// The entries ending in A and those ending in R form two parallel sets of six.
/// </summary>
enum OptonType
{
    xPosA,
    yPosA,
    alphaA,
    xScaleA,
    yScaleA,
    roundA,
    xPosR,
    yPosR,
    alphaR,
    xScaleR,
    yScaleR,
    roundR
}
