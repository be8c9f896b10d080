using System;
using System.Globalization;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The arguments of the event in which the globalization editor asks for the cultures to list.
    /// </summary>
    public class StiGetCulturesListEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the cultures to list; null for all specific cultures.
        /// </summary>
        public CultureInfo[] Cultures { get; set; }
    }
}
