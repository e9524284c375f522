/*
 * Throws ArgumentNullException for a null argument, with the caller's member name as the parameter
 * name. The attribute declared below in System.Runtime.CompilerServices lets the compiler fill
 * calledBy with that name.
 */
using System;
using System.Runtime.CompilerServices;

public static class ArgumentUtility
{
    public static void NullCheck(object o, [CallerMemberName] string calledBy = "")
    {
        if (o == null)
        {
            throw new ArgumentNullException(calledBy);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    public sealed class CallerMemberNameAttribute : Attribute
    {
        public CallerMemberNameAttribute()
        {
        }
    }
}
