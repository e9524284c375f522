using System;
using System.Reflection;
using UnityEngine;
/// <summary>
/// Convert 失敗時に呼ばれる 引数
/// </summary>
public class ConvertFailedEventArgs : EventArgs
{
    /// <summary>
    /// MemberInfo
    /// </summary>
    public MemberInfo MemberInfo { get; private set; }
    /// <summary>
    /// Convertに失敗した値
    /// </summary>
    public object FailedValue { get; private set; }
    /// <summary>
    /// Convertに失敗した場合に、この値を返す。
    /// </summary>
    public object CorrectValue { get; set; }
    /// <summary>
    /// Exception
    /// </summary>
    public Exception Exception { get; private set; }

    /// <param name="info">変換した値を代入するメンバー</param>
    /// <param name="value">Convertに失敗した値</param>
    /// <param name="defaultValue">正常に変換されなかった場合に返す値</param>
    /// <param name="ex">Convertの失敗で発生したException</param>
    public ConvertFailedEventArgs( MemberInfo info, object value, object defaultValue, Exception ex )
    {
        MemberInfo = info;
        FailedValue = value;
        // CorrectValue starts as the default and has a public setter, so an event handler can
        // replace the value returned for a failed conversion. MemberInfo, FailedValue and
        // Exception stay read-only.
        CorrectValue = defaultValue;
        Exception = ex;
    }
}
