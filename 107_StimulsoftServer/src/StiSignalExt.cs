using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Sets up a signal where it is made (the owner and the user that it goes to), and hands it on.
    /// </summary>
    internal static class StiSignalExt
    {
        internal static T With<T>(this T signal, Action<T> setup) where T : StiSignal
        {
            setup(signal);
            return signal;
        }
    }
}
