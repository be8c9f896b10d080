using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The fields of a cross-tab as the mobile designer's client reads them (their names, kinds, places and properties,
    /// by field name). The places of the fields are kept when the helper is made and put back by RestorePositions.
    /// </summary>
    internal class StiCrossTabHelper
    {
        #region Fields
        private readonly StiCrossTab crossTab;
        private readonly Dictionary<StiComponent, RectangleD> positions = new Dictionary<StiComponent, RectangleD>();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the fields of the cross-tab, by their names.
        /// </summary>
        public Hashtable GetFieldsPropertiesForJS()
        {
            var fields = new Hashtable();
            foreach (StiComponent field in crossTab.Components)
            {
                fields[field.Name] = new Hashtable
                {
                    ["name"] = field.Name,
                    ["typeComponent"] = field.GetType().Name,
                    ["componentRect"] = StiReportEdit.GetComponentRect(field),
                    ["properties"] = StiReportEdit.GetAllProperties(field)
                };
            }
            return fields;
        }

        /// <summary>
        /// Puts the fields back at the places they had when the helper was made.
        /// </summary>
        public void RestorePositions()
        {
            foreach (var pair in positions)
                pair.Key.ClientRectangle = pair.Value;
        }
        #endregion

        public StiCrossTabHelper(StiCrossTab crossTab)
        {
            this.crossTab = crossTab;
            foreach (StiComponent field in crossTab.Components)
                positions[field] = field.ClientRectangle;
        }
    }
}
