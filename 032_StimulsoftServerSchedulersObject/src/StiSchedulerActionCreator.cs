using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// Creates various scheduler actions.
    /// </summary>
    internal static class StiSchedulerActionCreator
    {
        /// <summary>
        /// Returns an object of the type StiSchedulerAction basing on the resource ident.
        /// </summary>
        /// <param name="identName">Scheduler action identificator.</param>
        /// <returns>Returns a object of the type StiSchedulerAction.</returns>
        public static StiSchedulerAction New(string identName)
        {
            // A null or empty name gives null instead of an exception, so the JSON converter can
            // skip the value.
            if (string.IsNullOrEmpty(identName))
                return null;

            StiSchedulerActionIdent ident;
            // The match is case-insensitive, so "copyaction" works as well as "CopyAction". A
            // numeric string that TryParse accepts is also taken as an ident.
            var parsed = Enum.TryParse(identName, true, out ident);
            if (!parsed)
                return null;

            return New(ident);
        }

        /// <summary>
        /// Returns an object of the type StiSchedulerAction basing on the resource ident.
        /// </summary>
        /// <param name="ident">Scheduler action identificator.</param>
        /// <returns>Returns a object of the type StiSchedulerAction.</returns>
        public static StiSchedulerAction New(StiSchedulerActionIdent ident)
        {
            // When an action type is added, it needs a case here; otherwise deserialization of
            // that type ends in the throw below.
            switch (ident)
            {
                case StiSchedulerActionIdent.CopyAction:
                    return new StiCopyAction();

                case StiSchedulerActionIdent.DeleteAction:
                    return new StiDeleteAction();

                case StiSchedulerActionIdent.RunMailingAction:
                    return new StiRunMailingAction();

                case StiSchedulerActionIdent.RunReportAction:
                    return new StiRunReportAction();

                case StiSchedulerActionIdent.RunSchedulerAction:
                    return new StiRunSchedulerAction();

                case StiSchedulerActionIdent.SendEmailAction:
                    return new StiSendEmailAction();
            }
            // This is reached for enum values without a case, including integers cast to the enum
            // type that are not defined.
            throw StiNotRecognizedException.Get(ident);
        }
    }
}
