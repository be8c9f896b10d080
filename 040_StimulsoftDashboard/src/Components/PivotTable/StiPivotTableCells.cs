/*
 * Extends the table cell settings with a separate Rows section for pivot tables, so rows keep
 * their own visual state. The Rows setter and the Element setter both hand the owning element to
 * the section, keeping the two in step. Rows is then cloned, saved to and loaded from JSON, and
 * its font is included in the font list.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    public class StiPivotTableCells : StiTableCells, IStiPivotTableCells
    {
        #region Fields
        private StiTableSection rows;
        #endregion

        #region IStiCloneable
        public override object Clone()
        {
            var cells = base.Clone() as StiPivotTableCells;
            // Gives the copy its own Rows section instead of sharing this instance's section.
            cells.Rows = this.Rows.Clone() as StiTableSection;

            return cells;
        }
        #endregion

        #region IStiDefault
        [Browsable(false)]
        public override bool IsDefault => base.IsDefault && !ShouldSerializeRows();
        #endregion

        #region IStiJsonReportObject.override
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // Returns null when the settings are default, so nothing is written for them.
            if (IsDefault) return null;

            var jObject = base.SaveToJsonObject(mode);

            if (Rows != null) jObject.AddPropertyJObject("Rows", Rows.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                var propName = property.Name;
                switch (propName)
                {
                    case "Rows":
                        // Loads into the existing Rows instance that the constructor creates,
                        // rather than building a new section.
                        Rows.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }
        #endregion

        #region IStiFonts
        public override List<StiFont> GetFonts()
        {
            var fonts = base.GetFonts();
            // Adds the row font to the base fonts. Distinct then drops any font that StiFont
            // equality treats as already listed.
            fonts.Add(new StiFont(Rows.Font));

            return fonts.Distinct().ToList();
        }
        #endregion

        #region IStiPivotTableCells
        public IStiTableSection GetRows()
        {
            return this.Rows;
        }
        #endregion

        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Describes a collection of visual state properties for rows.")]
        public StiTableSection Rows
        {
            get
            {
                return rows;
            }
            set
            {
                if (rows != value)
                {
                    rows = value;
                    // Passes the current owning element to a newly assigned section.
                    if (value != null) value.Element = this.Element;
                }
            }
        }

        private bool ShouldSerializeRows()
        {
            return Rows == null || !Rows.IsDefault;
        }

        internal override StiElement Element
        {
            get
            {
                return base.Element;
            }
            set
            {
                if (Element != value)
                {
                    base.Element = value;
                    // Keeps Rows pointing at the same element as these cells.
                    Rows.Element = value;
                }
            }
        }
        #endregion

        // Constructors
        public StiPivotTableCells()
        {
            Rows = new StiTableSection();
        }
    }
}
