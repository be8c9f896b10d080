using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Toolbox
{
    /// <summary>
    /// An entry of the designer's toolbox menus of charts, gauges, signatures and bar codes: its
    /// text, the name of its picture and what it creates (Tag: a series or component type, a gauge
    /// type or the bar code types of a group); a group holds its entries in Infos.
    /// </summary>
    public class StiInfographicsToolboxInfo
    {
        #region Fields
        public object Tag;

        public string LocName;

        public string Icon;

        /// <summary>
        /// When true, the entry starts a new group of the menu.
        /// </summary>
        public bool BeginGroup;

        public List<StiInfographicsToolboxInfo> Infos;

        /// <summary>
        /// The kind of component the entry makes (a chart of the Tag's series, a gauge, a signature).
        /// </summary>
        public StiInfographicsItemType ItemType;
        #endregion

        public StiInfographicsToolboxInfo(object tag, string locName, string icon)
        {
            this.Tag = tag;
            this.LocName = locName;
            this.Icon = icon;
        }
    }
}
