/*
 * Maps an ident name or value to a new, empty log item of the matching subclass, and gives null
 * for anything unknown.
 */
using System;

namespace Stimulsoft.TaskScheduler.Logs
{
    public static class StiLogItemCreator
    {
        public static StiLogItem New(string identName)
        {
            if (string.IsNullOrEmpty(identName))
                return null;

            StiLogItemIdent ident;
            // The parse ignores case, so "action" also gives Action. A numeric string parses too,
            // and an undefined number reaches the default branch below.
            if (!Enum.TryParse(identName, true, out ident))
                return null;

            return New(ident);
        }

        public static StiLogItem New(StiLogItemIdent ident)
        {
            switch (ident)
            {
                case StiLogItemIdent.Start:
                    return new StiStartLogItem();

                case StiLogItemIdent.GroupActions:
                    return new StiGroupActionsLogItem();

                case StiLogItemIdent.Action:
                    return new StiActionLogItem();

                default:
                    return null;
            }
        }
    }
}
