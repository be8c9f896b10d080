using System;

namespace Stimulsoft.Server.Objects
{
    internal static class ElledorContactListInfoCreator
    {
        #region Methods

        public static ElledorContactListInfo New(string identName)
        {
            // A null or empty name gives null.
            if (String.IsNullOrEmpty(identName))
                return null;

            ElledorContactListInfoIdent ident;

            // The name is matched case-insensitively. An unrecognized name gives null instead of
            // throwing, but numeric text also parses.
            if (Enum.TryParse(identName, true, out ident) == false)
                return null;

            return ElledorContactListInfoCreator.New(ident);
        }

        public static ElledorContactListInfo New(ElledorContactListInfoIdent ident)
        {
            switch (ident)
            {
                case ElledorContactListInfoIdent.EMailList:
                    return new ElledorEmailListInfo();

                default:
                    // Any ident without a case here throws, including numbers parsed from text
                    // that match no member.
                    throw ElledorNotRecognizedException.Get(ident);
            }
        }

        #endregion
    }
}
