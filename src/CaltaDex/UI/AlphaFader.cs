/*
 * Fades UI images and TextMeshPro text between transparent and opaque with DOTween alpha tweens.
 * Each fade first snaps the colour's alpha to its starting end through SetAlpha: 0 for a fade-in
 * and 1 for a fade-out. It then starts a tween toward the other end with ToAlphaImage or
 * ToAlphaText. The Fade methods drop the tween, while the Sequence variants return it so a caller
 * can Append or Join it into a DOTween Sequence.
 */
namespace CaltaDex.UI
{
    using global::System;
    using global::System.Collections;
    using DG.Tweening;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class AlphaFader
    {
        private const float MaxAlpha = 1f;
        private const float MinAlpha = 0f;

        public AlphaFader()
        {
        }

        public void FadeInText(TextMeshProUGUI text, float alphaTime)
        {
            text.color = this.SetAlpha(text.color, 0);
            this.ToAlphaText(text, 1, alphaTime);
        }

        public Tween SequenceFadeInText(TextMeshProUGUI text, float alphaTime)
        {
            text.color = this.SetAlpha(text.color, 0);
            var tmpText = this.ToAlphaText(text, 1, alphaTime);
            return tmpText;
        }

        public void FadeOutImage(Image image, float alphaTime)
        {
            image.color = this.SetAlpha(image.color, MaxAlpha);
            this.ToAlphaImage(image, 0, alphaTime);
        }

        public Tween SequenceFadeOutImage(Image image, float alphaTime)
        {
            image.color = this.SetAlpha(image.color, MaxAlpha);
            var setImg = this.ToAlphaImage(image, 0, alphaTime);
            return setImg;
        }

        public void FadeOutText(TextMeshProUGUI text, float alphaTime)
        {
            text.color = this.SetAlpha(text.color, MaxAlpha);
            this.ToAlphaText(text, 0, alphaTime);
        }

        public Tween SequenceFadeOutText(TextMeshProUGUI text, float alphaTime)
        {
            text.color = this.SetAlpha(text.color, MaxAlpha);
            var setText = this.ToAlphaText(text, 0, alphaTime);
            return setText;
        }

        /// <summary>
        /// Returns a new Color that keeps r, g and b and replaces only alpha; Color is a struct, so
        /// the caller must assign the result back, as every fade method here does.
        /// </summary>
        public Color SetAlpha(Color myColor, float alpha)
        {
            myColor = new Color(myColor.r, myColor.g, myColor.b, alpha);
            return myColor;
        }

        public Tween ToAlphaImage(Image myImage, float alphaValue, float endTime)
        {
            // The getter and setter lambdas read and write myImage.color on each tween step, so
            // only alpha moves from its current value to alphaValue over endTime seconds.
            Tween tweenImage = DOTween.ToAlpha(() => myImage.color, (Color color) => myImage.color = color, alphaValue, endTime);
            return tweenImage;
        }

        public Tween ToAlphaText(TextMeshProUGUI myText, float alphaValue, float endTime)
        {
            Tween tweenText = DOTween.ToAlpha(() => myText.color, (Color color) => myText.color = color, alphaValue, endTime);
            return tweenText;
        }
    }
}
