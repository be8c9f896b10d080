/*
 * Groups three table sections, for columns, data lines and totals, and keeps them tied to one
 * owning element. Setting Element pushes it to all three sections, and assigning a new section
 * hands it the current element, so every section sees the same owner. Cloning, JSON save and load,
 * default checks and font collection all visit the three sections in turn. The constructor creates
 * all three, and Element, Clone, GetFonts and LoadFromJsonObject rely on them being non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing.Design;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Report.Dashboard;
using System.Linq;
using Stimulsoft.Dashboard.Components.Table.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Table
{
    [TypeConverter(typeof(StiTableCellsConverter))]
    public class StiTableCells :
        ICloneable,
        IStiTableCells,
        IStiJsonReportObject,
        IStiGetFonts,
        IStiSerializeToCodeAsClass,
        IStiDefault
    {
        #region Methods
        /// <summary>
        /// MemberwiseClone copies the element reference as is, then each section is replaced by its
        /// own clone so the copy and the original share no section objects. Assigning through the
        /// setters hands each cloned section the element copied from the original.
        /// </summary>
        public virtual object Clone()
        {
            var cells = this.MemberwiseClone() as StiTableCells;

            cells.Columns = this.Columns.Clone() as StiTableSection;
            cells.Data = this.Data.Clone() as StiTableSection;
            cells.Totals = this.Totals.Clone() as StiTableSection;

            return cells;
        }
        #endregion

        #region Properties
        private StiTableSection columns;
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Describes a collection of visual state properties for columns.")]
        public StiTableSection Columns
        {
            get
            {
                return this.columns;
            }
            set
            {
                // Only a different instance is stored, and a non-null one is given the current
                // element. Assigning null is accepted and makes ShouldSerializeColumns true.
                if (this.columns != value)
                {
                    this.columns = value;
                    if (value != null)
                    {
                        value.Element = this.Element;
                    }
                }
            }
        }
        /// <summary>
        /// True when the section is missing or holds non-default values; IsDefault is built from
        /// this check and its two siblings.
        /// </summary>
        private bool ShouldSerializeColumns()
        {
            return this.Columns == null || !this.Columns.IsDefault;
        }


        private StiTableSection data;
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Describes a collection of visual state properties for data lines.")]
        public StiTableSection Data
        {
            get
            {
                return this.data;
            }
            set
            {
                // Same rule as Columns: store only a different instance and hand a non-null one
                // the current element.
                if (this.data != value)
                {
                    this.data = value;
                    if (value != null)
                    {
                        value.Element = this.Element;
                    }
                }
            }
        }
        private bool ShouldSerializeData()
        {
            return this.Data == null || !this.Data.IsDefault;
        }


        private StiTableSection totals;
        [StiOrder(1)]
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Describes a collection of visual state properties for totals.")]
        public StiTableSection Totals
        {
            get
            {
                return this.totals;
            }
            set
            {
                // Same rule as Columns: store only a different instance and hand a non-null one
                // the current element.
                if (this.totals != value)
                {
                    this.totals = value;
                    if (value != null)
                    {
                        value.Element = this.Element;
                    }
                }
            }
        }
        private bool ShouldSerializeTotals()
        {
            return this.Totals == null || !this.Totals.IsDefault;
        }


        private StiElement element;
        [Browsable(false)]
        internal virtual StiElement Element
        {
            get
            {
                return this.element;
            }
            set
            {
                // Pushes the new element into all three sections, but only when it actually
                // changes; this requires every section to be non-null.
                if (this.element != value)
                {
                    this.element = value;
                    this.Columns.Element = value;
                    this.Totals.Element = value;
                    this.Data.Element = value;
                }
            }
        }
        #endregion

        #region IStiDefault
        /// <summary>
        /// Default only when every section exists and reports itself as default; a null section
        /// counts as non-default.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault =>
            !ShouldSerializeColumns() &&
            !ShouldSerializeData() &&
            !ShouldSerializeTotals();
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // A default set of cells is written as null rather than as an empty object.
            if (this.IsDefault) return null;

            var jObject = new JObject();

            // Null sections are skipped, so when a null section is what made IsDefault false, the
            // result can lack that key.
            if (this.Columns is not null)
            {
                jObject.AddPropertyJObject("Columns", this.Columns.SaveToJsonObject(mode));
            }

            if (this.Data is not null)
            {
                jObject.AddPropertyJObject("Data", this.Data.SaveToJsonObject(mode));
            }

            if (this.Totals is not null)
            {
                jObject.AddPropertyJObject("Totals", this.Totals.SaveToJsonObject(mode));
            }

            return jObject;
        }

        /// <summary>
        /// Loads into the existing section instances instead of replacing them, so each keeps its
        /// element. An absent key leaves that section unchanged, and a value that is not a JSON
        /// object fails the cast.
        /// </summary>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Columns":
                        this.Columns.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Data":
                        this.Data.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Totals":
                        this.Totals.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }
        #endregion

        #region IStiGetFonts
        /// <summary>
        /// Wraps each section's font in a StiFont in Columns, Data, Totals order. Distinct then
        /// drops repeats according to StiFont's equality, keeping the first occurrence of each.
        /// </summary>
        public virtual List<StiFont> GetFonts()
        {
            var itemList = new List<StiFont>
            {
                new StiFont(this.Columns.Font),
                new StiFont(this.Data.Font),
                new StiFont(this.Totals.Font)
            };

            return itemList.Distinct().ToList();
        }
        #endregion

        #region IStiTableCells
        /// <summary>
        /// These accessors return the section instances themselves through the IStiTableCells
        /// interface, without copying.
        /// </summary>
        public IStiTableSection GetColumns()
        {
            return this.Columns;
        }

        public IStiTableSection GetData()
        {
            return this.Data;
        }

        public IStiTableSection GetTotals()
        {
            return this.Totals;
        }
        #endregion

        #region ctor
        /// <summary>
        /// Element is still null here, so each new section is handed a null element until Element
        /// is assigned.
        /// </summary>
        public StiTableCells()
        {
            this.Columns = new StiTableSection();
            this.Data = new StiTableSection();
            this.Totals = new StiTableSection();
        }
        #endregion
    }
}
