using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab.Core;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// The base of the rows and columns of a cross-tab: the values of its expression split the data, each value is
    /// a header cell (shown as its display value), and its total gives the totals over the values.
    /// </summary>
    public abstract class StiCrossHeader : StiCrossCell
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var header = (StiCrossHeader)base.Clone(cloneProperties);
            header.Value = this.Value?.Clone() as StiExpression;
            header.DisplayValue = this.DisplayValue?.Clone() as StiExpression;
            return header;
        }
        #endregion

        #region Interaction
        protected override StiInteraction CreateInteraction()
        {
            return new StiCrossHeaderInteraction();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the expression whose values split the data.
        /// </summary>
        [StiSerializable]
        public StiExpression Value { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets the expression shown for each value (the value itself when empty).
        /// </summary>
        [StiSerializable]
        public StiExpression DisplayValue { get; set; } = new StiExpression();

        /// <summary>
        /// Gets or sets a value which indicates whether the total of the header is shown.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ShowTotal { get; set; } = true;

        [StiSerializable]
        [DefaultValue(StiSortDirection.Asc)]
        public StiSortDirection SortDirection { get; set; } = StiSortDirection.Asc;

        [StiSerializable]
        [DefaultValue(StiSortType.ByValue)]
        public StiSortType SortType { get; set; } = StiSortType.ByValue;

        [StiSerializable]
        [DefaultValue(false)]
        public bool PrintOnAllPages { get; set; }

        /// <summary>
        /// Gets or sets which values of the header are kept (the first or last N by a measure), the rest shown as others or dropped.
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Data.Engine.StiDataTopN TopN { get; set; }

        /// <summary>
        /// Gets or sets the key of the dashboard meter that the header stands for.
        /// </summary>
        [Browsable(false)]
        public string MeterKey { get; set; }

        /// <summary>
        /// Gets or sets the expression that tells whether the values of the header open to the headers under them.
        /// </summary>
        [Browsable(false)]
        public string ExpandExpression { get; set; }

        [Browsable(false)]
        public bool IsExpanded { get; set; } = true;

        /// <summary>
        /// Gets or sets the identifier (Guid) of the total of the header.
        /// </summary>
        [StiSerializable]
        [Browsable(false)]
        public string TotalGuid { get; set; }

        /// <summary>
        /// Gets a value which indicates whether the total of the header is shown.
        /// </summary>
        [Browsable(false)]
        public bool IsTotalVisible => ShowTotal;

        /// <summary>
        /// Gets the text of the cell of the header in the designers' grid: its display value, else its value.
        /// </summary>
        [Browsable(false)]
        public override string CellText => string.IsNullOrEmpty(DisplayValue?.Value) ? Value?.Value : DisplayValue.Value;

        /// <summary>
        /// Gets the total of the header: the field of the cross-tab with the Guid of TotalGuid.
        /// </summary>
        [Browsable(false)]
        public StiCrossTotal Total => TotalGuid == null ? null : CrossTab?.Components.OfType<StiCrossTotal>().FirstOrDefault(t => t.Guid == TotalGuid);
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(Value), Value?.Value);
            jObject.AddPropertyStringNullOrEmpty(nameof(DisplayValue), DisplayValue?.Value);
            jObject.AddPropertyBool(nameof(ShowTotal), ShowTotal, true);
            jObject.AddPropertyEnum(nameof(SortDirection), SortDirection, StiSortDirection.Asc);
            jObject.AddPropertyEnum(nameof(SortType), SortType, StiSortType.ByValue);
            jObject.AddPropertyBool(nameof(PrintOnAllPages), PrintOnAllPages);
            jObject.AddPropertyStringNullOrEmpty(nameof(TotalGuid), TotalGuid);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Value): Value = new StiExpression(property.DeserializeString()); break;
                    case nameof(DisplayValue): DisplayValue = new StiExpression(property.DeserializeString()); break;
                    case nameof(ShowTotal): ShowTotal = property.DeserializeBool(); break;
                    case nameof(SortDirection): SortDirection = property.DeserializeEnum<StiSortDirection>(); break;
                    case nameof(SortType): SortType = property.DeserializeEnum<StiSortType>(); break;
                    case nameof(PrintOnAllPages): PrintOnAllPages = property.DeserializeBool(); break;
                    case nameof(TotalGuid): TotalGuid = property.DeserializeString(); break;
                }
            }
        }
        #endregion
    }
}
