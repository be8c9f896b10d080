/*
 * Process-wide static switches for the property grid; localization and descriptions start on, no
 * level filter is set, and search starts off.
 */
using Stimulsoft.Base.Localization;
using System.ComponentModel;

namespace Stimulsoft.Base.Design
{
    public class StiPropertyGridOptions
    {
        public static bool Localizable { get; set; } = true;

        public static bool ShowDescription { get; set; } = true;

        public static StiLevel? PropertyLevel { get; set; } = null;

        public static bool ShowSearch { get; set; }

        /// <summary>
        /// Only code in this assembly can change ShowComponents.
        /// </summary>
        public static bool ShowComponents { get; internal set; } = true;
    }
}
