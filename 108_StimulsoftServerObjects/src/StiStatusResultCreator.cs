/*
 * Maps a status result identifier, given as text or as an enum value, to a new instance of its
 * result class. Task gives the base StiStatusResult, while Find and Processors give their
 * subclasses.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using System;

namespace Stimulsoft.Server.Objects
{
    internal static class StiStatusResultCreator
    {
        #region Methods

        public static StiStatusResult New(string identName)
        {
            if (string.IsNullOrEmpty(identName)) return null;
            StiStatusResultIdent ident;
            // The parse ignores case. Empty or unparsable names return null, while an enum value
            // with no case throws below.
            if (!Enum.TryParse(identName, true, out ident)) return null;

            return New(ident);
        }

        public static StiStatusResult New(StiStatusResultIdent ident)
        {
            switch (ident)
            {
                case StiStatusResultIdent.Task: return new StiStatusResult();
                case StiStatusResultIdent.Find: return new StiFindStatusResult();
                case StiStatusResultIdent.Processors: return new StiProcessorsStatusResult();
            }

            throw StiNotRecognizedException.Get(ident);
        }
        #endregion
    }
}
