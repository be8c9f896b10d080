/*
 * Holds one command's identifier together with its In and Out strings. The static Compare treats
 * two elements as equal when they are the same reference or when all three values match.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiCommandElement : StiKeyObject
    {
        public StiCommandIdent Ident { get; set; }

        public string In { get; set; }

        public string Out { get; set; }

        public static bool Compare(StiCommandElement element1, StiCommandElement element2)
        {
            // The same reference, including both being null, counts as equal.
            if (element1 == element2) return true;

            return element1 != null
                   && element2 != null
                   && element1.In == element2.In
                   && element1.Out == element2.Out
                   && element1.Ident == element2.Ident;
        }

        public StiCommandElement()
        {
            Ident = StiCommandIdent.CommandListRun;
        }
    }
}
