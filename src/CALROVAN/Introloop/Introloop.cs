/*
 * Declares a serializable exception for the Introloop code and a generic base that gives each
 * player subclass T a lazily created singleton.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Audio;

namespace CALROVAN.Introloop
{
    [Serializable]
    internal class IntroloopException : Exception
    {
        public IntroloopException() { }
        public IntroloopException(string message) : base(message) { }
        public IntroloopException(string message, Exception inner) : base(message, inner) { }
        protected IntroloopException(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}

namespace CALROVAN.Introloop
{
	public abstract class IntroloopPlayer<T> : IntroloopPlayer where T : IntroloopPlayer
{
	protected override bool IsIntroloopSubclass { get { return true; } }

    /// <summary>
    /// Each closed T has its own static field, so subclasses never share an instance.
    /// </summary>
    private static T instance;
    public static T Get
    {
        get
        {
            // Casting to UnityEngine.Object uses Unity's null check, so a destroyed instance is
            // recreated too.
            if ((UnityEngine.Object)instance == null)
            {
                instance = IntroloopPlayer.MakeSingletonInstance<T>();
            }

            return instance;
        }
    }

}


}
