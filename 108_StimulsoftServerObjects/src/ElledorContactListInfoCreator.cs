/*
 * Factory that turns a contact-list identifier into a new StiContactListInfo. The string overload
 * returns null for empty input or a name that does not parse, case-insensitively, as
 * StiContactListInfoIdent, and otherwise delegates to the enum overload, which throws for any
 * identifier other than EMailList.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    internal static class StiContactListInfoCreator
    {
        #region Methods

        public static StiContactListInfo New(string identName)
        {
            if (String.IsNullOrEmpty(identName))
                return null;

            StiContactListInfoIdent ident;

            if (Enum.TryParse(identName, true, out ident) == false)
                return null;

            return StiContactListInfoCreator.New(ident);
        }

        public static StiContactListInfo New(StiContactListInfoIdent ident)
        {
            switch (ident)
            {
                case StiContactListInfoIdent.EMailList:
                    return new StiEmailListInfo();

                default:
                    throw StiNotRecognizedException.Get(ident);
            }
        }

        #endregion
    }
}
