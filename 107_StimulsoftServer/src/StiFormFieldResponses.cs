/*
 * Stores form field responses in the "Form-Field-Responses" table, reached through the lazily
 * created Table instance, with all other behaviour inherited from StiTable.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiFormFieldResponses : StiTable<StiFormFieldResponse>
    {
        static StiFormFieldResponses table;
        public static StiFormFieldResponses Table
        {
            get
            {
                return table ?? (table = new StiFormFieldResponses());
            }
        }

        public override string Name {
            get {
                return "Form-Field-Responses";
            }
        }
    }
}
