/*
 * Stores form responses in the "Form-Responses" table, reached through the lazily created Table
 * instance.
 */
using System;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiFormResponses : StiTable<StiFormResponse>
    {
        static StiFormResponses table;
        public static StiFormResponses Table
        {
            get
            {
                return table ?? (table = new StiFormResponses());
            }
        }

        public override string Name {
            get {
                return "Form-Responses";
            }
        }

        /// <summary>
        /// Counts the rows whose FormKey equals formKey, giving 0 when none match.
        /// </summary>
        public int CountAll(string formKey)
        {
            return PriviVel.SelectQuery(this).Where("FormKey", formKey).Count();
        }
    }
}
