/*
 * Maps a semaphore identifier, given as text or as an enum value, to a new instance of its
 * concrete class; only Stop is handled.
 */
using System;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiSemaphoreCreator
    {
        #region Methods

        public static StiSemaphore New(string identName)
        {
            if (string.IsNullOrEmpty(identName)) return null;
            StiSemaphoreIdent ident;
            // Parsing ignores case, so "stop" and "STOP" both give Stop. Empty or unknown text
            // returns null instead of throwing.
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        public static StiSemaphore New(StiSemaphoreIdent ident)
        {
            switch (ident)
            {
                case StiSemaphoreIdent.Stop: return new StiStopSemaphore();
            }

            // Any enum value without a case here ends in the exception built by
            // StiNotRecognizedException.Get.
            throw StiNotRecognizedException.Get(ident);
        }

        #endregion
    }
}
