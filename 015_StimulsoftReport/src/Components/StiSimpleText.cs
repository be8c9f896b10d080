using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the text components: the expression of the text, its calculated
    /// value and the settings of the text processing.
    /// </summary>
    public abstract class StiSimpleText :
        StiComponent,
        IStiText,
        IStiGlobalizedName,
        IStiEditable,
        IStiOnlyText,
        IStiProcessAt,
        IStiProcessAtEnd
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var text = (StiSimpleText)base.Clone(cloneProperties);

            text.text = this.text?.Clone() as StiExpression;
            text.getValueEvent = this.getValueEvent?.Clone() as StiGetValueEvent;
            if (text.getValueEvent != null)
                text.getValueEvent.Parent = text;

            return text;
        }
        #endregion

        #region IStiEditable
        /// <summary>
        /// Gets or sets a value indicating whether a component can be edited in the window of viewer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating whether a component can be edited in the window of viewer.")]
        public virtual bool Editable { get; set; }

        /// <summary>
        /// Saves the edited state of the component: its text value.
        /// </summary>
        string IStiEditable.SaveState()
        {
            return TextValue;
        }

        /// <summary>
        /// Restores the edited state of the component: its text value.
        /// </summary>
        void IStiEditable.RestoreState(string value)
        {
            this.TextValue = value;
        }
        #endregion

        #region IStiGlobalizedName
        /// <summary>
        /// Gets or sets the special identifier which is used for the report globalization.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets special identifier which used for report globalization.")]
        public virtual string GlobalizedName { get; set; } = string.Empty;
        #endregion

        #region IStiOnlyText
        /// <summary>
        /// Gets or sets a value which indicates that the text expression contains only text (no expressions).
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates that the text expression contains only text.")]
        public virtual bool OnlyText { get; set; }
        #endregion

        #region IStiProcessAt
        /// <summary>
        /// Gets or sets the moment when the expression of the component is processed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiProcessAt.None)]
        [Description("Gets or sets a value which indicates when the expression of the component is processed.")]
        public virtual StiProcessAt ProcessAt { get; set; } = StiProcessAt.None;
        #endregion

        #region IStiProcessAtEnd
        /// <summary>
        /// Gets or sets a value which indicates that a text is processed at the end of the report execution.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.None)]
        [Browsable(false)]
        [DefaultValue(false)]
        public virtual bool ProcessAtEnd
        {
            get
            {
                return ProcessAt == StiProcessAt.EndOfReport;
            }
            set
            {
                if (value)
                    ProcessAt = StiProcessAt.EndOfReport;
                else if (ProcessAt == StiProcessAt.EndOfReport)
                    ProcessAt = StiProcessAt.None;
            }
        }
        #endregion

        #region Properties
        private StiExpression text = new StiExpression();
        /// <summary>
        /// Gets or sets the text expression.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets text expression.")]
        public virtual StiExpression Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text value of the component: the result of the calculation of its expression.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        [DefaultValue(null)]
        public virtual string TextValue { get; set; }

        /// <summary>
        /// Gets or sets the value of the text component, which is used in the totals calculation.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        [DefaultValue(null)]
        public virtual string TotalValueHelp { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the lines of the underlining of the text are shown.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPenStyle.None)]
        [Description("Gets or sets a value which indicates the style of the lines of the text underlining.")]
        public virtual StiPenStyle LinesOfUnderline { get; set; } = StiPenStyle.None;

        /// <summary>
        /// Gets or sets a value which indicates that the lines of the text are underlined.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.None)]
        [Browsable(false)]
        [DefaultValue(false)]
        public virtual bool LinesOfUnderlining
        {
            get
            {
                return LinesOfUnderline != StiPenStyle.None;
            }
            set
            {
                if (value)
                {
                    if (LinesOfUnderline == StiPenStyle.None)
                        LinesOfUnderline = StiPenStyle.Solid;
                }
                else
                    LinesOfUnderline = StiPenStyle.None;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates that zero values are not shown.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates no need to show zero values.")]
        public virtual bool HideZeros { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of lines which the component can show; 0 means no limit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Description("Gets or sets maximum number of lines which specify the limit of the height stretching.")]
        public virtual int MaxNumberOfLines { get; set; }

        /// <summary>
        /// Gets or sets the way of the processing of duplicated values.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiProcessingDuplicatesType.None)]
        [Description("Gets or sets value which indicates how to process duplicates.")]
        public virtual StiProcessingDuplicatesType ProcessingDuplicates { get; set; } = StiProcessingDuplicatesType.None;
        #endregion

        #region Events
        public override StiEventsCollection GetEvents()
        {
            var events = base.GetEvents();
            events.Add(GetValueEvent);
            return events;
        }

        private StiGetValueEvent getValueEvent;
        /// <summary>
        /// Gets or sets the script of the event which gives the value of the text.
        /// </summary>
        [StiSerializable]
        [StiCategory("ValueEvents")]
        public virtual StiGetValueEvent GetValueEvent
        {
            get
            {
                return getValueEvent ?? (getValueEvent = new StiGetValueEvent(this));
            }
            set
            {
                getValueEvent = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        /// <summary>
        /// Occurs when the value of the text is calculated; a handler may replace the value.
        /// </summary>
        public event StiGetValueEventHandler GetValue;

        /// <summary>
        /// Gets a value which indicates that GetValue has a handler (the script of a compiled report); the value that
        /// a handler gives is the final text.
        /// </summary>
        internal bool HasGetValueHandler => GetValue != null;

        public void InvokeGetValue(StiComponent sender, StiGetValueEventArgs e)
        {
            OnGetValue(e);
            GetValue?.Invoke(sender, e);
        }

        protected virtual void OnGetValue(StiGetValueEventArgs e)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called by a report class made from a template when its rendering ends, for the texts whose values wait for the
        /// end of the report. This engine evaluates those texts itself before the report raises EndRender
        /// (StiEngine.Render), so none waits here.
        /// </summary>
        public static void CheckEndRenderRuntimes(StiReport report)
        {
        }

        /// <summary>
        /// Sets the text (the expression) of the component.
        /// </summary>
        public void SetTextInternal(string text)
        {
            this.Text = new StiExpression(text);
        }

        /// <summary>
        /// Sets the text value of the component.
        /// </summary>
        public virtual void SetText(object value)
        {
            this.TextValue = value?.ToString();
        }

        /// <summary>
        /// Returns the text which the component shows: the calculated value or, in the template, the expression.
        /// </summary>
        public virtual string GetTextValue()
        {
            return TextValue ?? Text?.Value;
        }

        /// <summary>
        /// Returns the quick info of the text: its expression for the content and fields types, only
        /// the expressions in braces for the fields-only type; for the other types that of the component.
        /// </summary>
        public override string GetQuickInfo()
        {
            var text = Text?.Value ?? string.Empty;
            switch (Report?.Info.QuickInfoType)
            {
                case Stimulsoft.Report.Design.StiQuickInfoType.ShowContent:
                case Stimulsoft.Report.Design.StiQuickInfoType.ShowFields:
                    return text;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowFieldsOnly:
                    var fields = new System.Collections.Generic.List<string>();
                    foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(text, @"\{[^{}]*\}"))
                        fields.Add(match.Value);
                    return string.Join(" ", fields);

                default:
                    return base.GetQuickInfo();
            }
        }

        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(GlobalizedName), GlobalizedName);
            jObject.AddPropertyEnum(nameof(LinesOfUnderline), LinesOfUnderline, StiPenStyle.None);
            jObject.AddPropertyBool(nameof(HideZeros), HideZeros);
            jObject.AddPropertyEnum(nameof(ProcessingDuplicates), ProcessingDuplicates, StiProcessingDuplicatesType.None);
            jObject.AddPropertyInt(nameof(MaxNumberOfLines), MaxNumberOfLines);
            jObject.AddPropertyBool(nameof(OnlyText), OnlyText);
            jObject.AddPropertyBool(nameof(Editable), Editable);
            jObject.AddPropertyEnum(nameof(ProcessAt), ProcessAt, StiProcessAt.None);
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), Text?.Value);
            if (!string.IsNullOrEmpty(getValueEvent?.Script))
                jObject.AddPropertyJObject(nameof(GetValueEvent), getValueEvent.SaveToJsonObject(mode));

            if (mode == StiJsonSaveMode.Document)
            {
                jObject.AddPropertyStringNullOrEmpty(nameof(TextValue), TextValue);
                jObject.AddPropertyStringNullOrEmpty(nameof(TotalValueHelp), TotalValueHelp);
            }

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(GlobalizedName):
                        this.GlobalizedName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(LinesOfUnderline):
                        this.LinesOfUnderline = StiJsonReportObjectHelper.DeserializeEnum<StiPenStyle>(property);
                        break;

                    case nameof(HideZeros):
                        this.HideZeros = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ProcessingDuplicates):
                        this.ProcessingDuplicates = StiJsonReportObjectHelper.DeserializeEnum<StiProcessingDuplicatesType>(property);
                        break;

                    case nameof(MaxNumberOfLines):
                        this.MaxNumberOfLines = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(OnlyText):
                        this.OnlyText = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Editable):
                        this.Editable = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(ProcessAt):
                        this.ProcessAt = StiJsonReportObjectHelper.DeserializeEnum<StiProcessAt>(property);
                        break;

                    case nameof(Text):
                        this.Text = new StiExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(GetValueEvent):
                        this.GetValueEvent.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(TextValue):
                        this.TextValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(TotalValueHelp):
                        this.TotalValueHelp = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        protected StiSimpleText() : this(RectangleD.Empty)
        {
        }

        protected StiSimpleText(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
