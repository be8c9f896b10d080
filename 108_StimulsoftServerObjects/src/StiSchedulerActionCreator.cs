/*
 * Turns an action kind, given as an enum value or as its name, into a new instance of the matching
 * action class. StiSchedulerActionJsonConverter uses the name form to pick which type to fill.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    internal static class StiSchedulerActionCreator
    {
        public static StiSchedulerAction New(string identName)
        {
            // An empty name gives null instead of an exception. Only an enum value with no case
            // below throws.
            if (string.IsNullOrEmpty(identName))
                return null;

            StiSchedulerActionIdent ident;
            // Parsing ignores case, so "copyaction" and "CopyAction" both give CopyAction.
            // Enum.TryParse also accepts numeric strings, so "99" parses to a value that then
            // reaches the throw.
            if (!Enum.TryParse(identName, true, out ident))
                return null;

            return New(ident);
        }

        public static StiSchedulerAction New(StiSchedulerActionIdent ident)
        {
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

            // Reached for any enum value without a case, including numbers that name no member.
            throw  StiNotRecognizedException.Get(ident);
        }
    }
}
