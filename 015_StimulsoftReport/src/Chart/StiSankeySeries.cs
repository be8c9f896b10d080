/*
 * Defines a chart series for flow diagrams: each row pairs a source node (the inherited Argument,
 * relabelled here as Source) with a target node, and the series also holds the node brush, node
 * border color and link opacity. It extends the base series' JSON save and load with the target
 * settings and hides Top N, which this series does not allow. Target values are kept in a private
 * array. Documents store that array through TargetsString, while the designer reads it through
 * Targets, which can show literal list values or sample nodes instead. During calculation,
 * InvokeGetTarget and InvokeGetListOfTargets can evaluate the target expressions and then raise
 * the matching public events. Clone gives a copy its own clones of the brush, target array,
 * expressions and event objects.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Xml;


using StiTooltipEventArgs = Stimulsoft.Report.Events.StiTooltipEventArgs;

namespace Stimulsoft.Report.Chart
{
    public class StiSankeySeries : StiSeries, IStiSankeySeries
    {
        #region IStiJsonReportObject
        /// <summary>
        /// The base series writes its shared properties first. This override then changes that
        /// object, so the order of the calls matters. The third argument of each AddProperty call
        /// equals the initializer of that property.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // The base writes a TopN entry. This series hides TopN, marks it non-serialized and
            // reports TopNAllowed as false, so the entry is removed.
            jObject.RemoveProperty("TopN");

            jObject.AddPropertyBrush("Brush", Brush);
            jObject.AddPropertyColor("BorderColor", BorderColor, Color.Transparent);
            jObject.AddPropertyInt("LinkOpacity", LinkOpacity, 45);
            jObject.AddPropertyBool("AllowApplyBrush", AllowApplyBrush, true);
            jObject.AddPropertyBool("AllowApplyBorderColor", AllowApplyBorderColor, true);

            jObject.AddPropertyStringNullOrEmpty("TargetDataColumn", TargetDataColumn);
            jObject.AddPropertyJObject("GetTargetEvent", GetTargetEvent.SaveToJsonObject(mode));
            jObject.AddPropertyJObject("GetListOfTargetsEvent", GetListOfTargetsEvent.SaveToJsonObject(mode));
            jObject.AddPropertyJObject("Target", Target.SaveToJsonObject(mode));
            jObject.AddPropertyJObject("ListOfTargets", ListOfTargets.SaveToJsonObject(mode));


            // The evaluated target values are written only when saving a document. Saving a
            // template keeps the Target and ListOfTargets expressions, not their results.
            if (mode == StiJsonSaveMode.Document)
            {
                jObject.AddPropertyStringNullOrEmpty("TargetsString", TargetsString);
            }

            return jObject;
        }

        /// <summary>
        /// The base loads its properties first, and then each key this switch knows overrides the
        /// value. Unknown keys are ignored, and any missing key leaves the property at its
        /// initializer.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Brush":
                        this.Brush = property.DeserializeBrush();
                        break;

                    case "BorderColor":
                        BorderColor = property.DeserializeColor();
                        break;

                    case "LinkOpacity":
                        LinkOpacity = property.DeserializeInt();
                        break;

                    case "AllowApplyBrush":
                        AllowApplyBrush = property.DeserializeBool();
                        break;

                    case "AllowApplyBorderColor":
                        AllowApplyBorderColor = property.DeserializeBool();
                        break;

                    case "TargetDataColumn":
                        TargetDataColumn = property.DeserializeString();
                        break;

                    case "GetTargetEvent":
                        // The four nested objects are loaded into the instances that already
                        // exist. The cast requires a JSON object, so any other token type here
                        // throws InvalidCastException.
                        GetTargetEvent.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "GetListOfTargetsEvent":
                        GetListOfTargetsEvent.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "Target":
                        Target.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case "ListOfTargets":
                        ListOfTargets.LoadFromJsonObject((JObject)property.Value);
                        break;

                    // The setter splits this text on ';' and decodes each part, which rebuilds the
                    // private targets array.
                    case "TargetsString":
                        TargetsString = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Properties

        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The fill brush of the nodes.")]
        [StiPropertyLevel(StiLevel.Basic)]
        public StiBrush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                brush = value;
            }
        }
        /// <summary>
        /// A new series fills its nodes with a solid steel blue brush until it is changed or
        /// loaded.
        /// </summary>
        private StiBrush brush = new StiSolidBrush(Color.SteelBlue);

        /// <summary>
        /// The get and set pass straight to the base. The override only hides the property from the
        /// property grid.
        /// </summary>
        [Browsable(false)]
        public override bool ShowInLegend
        {
            get
            {
                return base.ShowInLegend;
            }
            set
            {
                base.ShowInLegend = value;
            }
        }

        [Browsable(false)]
        [StiNonSerialized]
        public override IStiSeriesTopN TopN
        {
            get
            {
                return base.TopN;
            }
            set
            {
                base.TopN = value;
            }
        }

        /// <summary>
        /// The getter always returns false, whatever TopN holds.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public override bool TopNAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The get and set pass straight to the base. The attributes only rename this column as the
        /// source node in the designer.
        /// </summary>
        [StiSerializable]
        [StiOrder(130)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataColumnEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.StiColumnEditor)]
        [StiCategory("Source")]
        [StiLocalizationKey("PropertyMain", "SourceDataColumn")]
        [DefaultValue("")]
        [Description("The name of the column that contains the source (from) node.")]
        [StiPropertyLevel(StiLevel.Basic)]
        public override string ArgumentDataColumn
        {
            get
            {
                return base.ArgumentDataColumn;
            }
            set
            {
                base.ArgumentDataColumn = value;
            }
        }

        [StiCategory("Source")]
        [StiOrder(140)]
        [StiLocalizationKey("PropertyMain", "Source")]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [Description("The source (from) node expression. Example: {Order.Source}")]
        [StiPropertyLevel(StiLevel.Standard)]
        public override StiArgumentExpression Argument
        {
            get
            {
                return base.Argument;
            }
            set
            {
                base.Argument = value;
            }
        }

        [StiCategory("Source")]
        [StiOrder(150)]
        [StiLocalizationKey("PropertyMain", "ListOfSources")]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [Description("The expression to fill a list of sources. Example: A;B;C")]
        [StiPropertyLevel(StiLevel.Standard)]
        public override StiListOfArgumentsExpression ListOfArguments
        {
            get
            {
                return base.ListOfArguments;
            }
            set
            {
                base.ListOfArguments = value;
            }
        }

        /// <summary>
        /// The setter stores any int as given, and no range is applied in this class.
        /// </summary>
        [DefaultValue(45)]
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The opacity (0..100) of the flow links.")]
        [StiPropertyLevel(StiLevel.Standard)]
        public int LinkOpacity { get; set; } = 45;

        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiColorConverter))]
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The border color of the nodes.")]
        [StiPropertyLevel(StiLevel.Standard)]
        public Color BorderColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Hidden from the property grid, but still saved. The JSON writer passes true as its
        /// default.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        [StiCategory("Appearance")]
        [Browsable(false)]
        public bool AllowApplyBrush { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        [StiCategory("Appearance")]
        [Browsable(false)]
        public bool AllowApplyBorderColor { get; set; } = true;

        #region ITargets
        /// <summary>
        /// At run time, and whenever no chart is attached, the stored array is returned as it is.
        /// In the designer outside a dashboard, a literal list wins: for example, ListOfTargets
        /// "A;B;C" returns the parsed A, B, C. A value with '{' is treated as an expression and
        /// skipped. With no stored targets, a fixed six-item sample is returned so the designer has
        /// nodes to show.
        /// </summary>
        [Browsable(false)]
        public virtual object[] Targets
        {
            get
            {
                if (this.Chart == null || !this.Chart.IsDesigning || IsDashboard)
                    return this.targets;

                if (!string.IsNullOrEmpty(this.ListOfTargets.Value) && !this.ListOfTargets.Value.Contains("{"))
                    return StiSeries.GetArgumentsFromString(this.ListOfTargets.Value);

                // The sample repeats names, so the designer shows several links that share a
                // target node.
                if (this.targets == null || this.targets.Length == 0)
                    return new object[] { "C", "D", "C", "D", "E", "E" };

                return this.targets;
            }
            set
            {
                this.targets = value;
            }
        }
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        object[] targets = new object[0];

        [StiSerializable]
        [StiOrder(100)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataColumnEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.StiColumnEditor)]
        [StiCategory("Target")]
        [DefaultValue("")]
        [Description("The name of the column that contains the target (to) node.")]
        [StiPropertyLevel(StiLevel.Basic)]
        public virtual string TargetDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [StiCategory("ValueEvents")]
        [Browsable(false)]
        [Description("Occurs when getting the property Target.")]
        public StiGetTargetEvent GetTargetEvent { get; set; } = new StiGetTargetEvent();

        [StiSerializable]
        [StiCategory("ValueEvents")]
        [Browsable(false)]
        [Description("Occurs when getting the list of targets.")]
        public StiGetListOfTargetsEvent GetListOfTargetsEvent { get; set; } = new StiGetListOfTargetsEvent();

        [StiCategory("Target")]
        [StiOrder(110)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [Description("The target (to) node expression. Example: {Order.Target}")]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual StiTargetExpression Target { get; set; } = new StiTargetExpression();

        [StiCategory("Target")]
        [StiOrder(120)]
        [StiSerializable(StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [Description("The expression to fill a list of targets. Example: A;B;C")]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual StiListOfTargetsExpression ListOfTargets { get; set; } = new StiListOfTargetsExpression();

        /// <summary>
        /// Reads the private field, not Targets, so the designer's sample or literal-list values
        /// are never saved. Each non-null item is converted with ToString and passed through
        /// XmlConvert.EncodeName, which escapes characters not valid in XML names, including ';'.
        /// That makes ';' safe as a separator. For example, { "A", null, "B C" } gives
        /// "A;B_x0020_C". Null items are dropped, and the values come back as strings.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public string TargetsString
        {
            get
            {
                var str = new StringBuilder();
                var firstCall = true;

                foreach (var obj in this.targets)
                {
                    if (obj != null)
                    {
                        var encoded = XmlConvert.EncodeName(obj.ToString());
                        str.AppendFormat(firstCall ? "{0}" : ";{0}", encoded);
                        firstCall = false;
                    }
                }

                return str.ToString();
            }
            set
            {
                // A null, empty or whitespace-only value clears the targets to an empty array.
                if (string.IsNullOrEmpty(value?.Trim()))
                {
                    this.targets = new object[] { };
                    return;
                }

                // Each segment gets its own slot, so the array length equals the number of
                // separators plus one.
                var parts = value.Split(';');
                this.targets = new object[parts.Length];
                for (var index = 0; index < parts.Length; ++index)
                {
                    this.targets[index] = XmlConvert.DecodeName(parts[index]);
                }
            }
        }
        #endregion

        #endregion

        #region Events

        #region ValueEvents
        /// <summary>
        /// Handlers run after any interpreted result is set, so they can read or replace e.Value.
        /// </summary>
        public event StiValueEventHandler GetTarget;
        protected virtual void OnGetTarget(StiValueEventArgs e)
        {
        }
        /// <summary>
        /// The steps run in a fixed order. First comes the overridable OnGetTarget hook. Next, in
        /// interpretation mode only, e.Value is overwritten with the parsed Target expression, or
        /// with null when the expression is empty. Last, the GetTarget subscribers run. Any
        /// exception is passed to LogSeriesExpression under the name "Target" and is rethrown only
        /// when the result's IsAll is true.
        /// </summary>
        public virtual void InvokeGetTarget(StiComponent sender, StiValueEventArgs e)
        {
            try
            {
                OnGetTarget(e);
                if (sender.Report.CalculationMode == StiCalculationMode.Interpretation)
                    e.Value = string.IsNullOrEmpty(this.Target.Value) ? null : StiParser.ParseTextValue(sender.Report, this.Target);

                this.GetTarget?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                if (ex.LogSeriesExpression(this.Chart, ServiceName, "Target").IsAll)
                    throw;
            }
        }

        public event StiGetValueEventHandler GetListOfTargets;
        protected virtual void OnGetListOfTargets(StiGetValueEventArgs e)
        {
        }
        /// <summary>
        /// Follows the same order as InvokeGetTarget: the hook, then interpretation, then the
        /// subscribers. Unlike that method, an empty ListOfTargets value is still passed to the
        /// parser rather than set to null. Exceptions are logged under "ListOfTargets" and rethrown
        /// only when IsAll is true.
        /// </summary>
        public void InvokeGetListOfTargets(StiComponent sender, StiGetValueEventArgs e)
        {
            try
            {
                OnGetListOfTargets(e);
                if (sender.Report.CalculationMode == StiCalculationMode.Interpretation)
                    e.Value = StiParser.ParseTextValue(sender.Report, this.ListOfTargets);

                this.GetListOfTargets?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                if (ex.LogSeriesExpression(this.Chart, ServiceName, "ListOfTargets").IsAll)
                    throw;
            }
        }
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Names the chart area type used by default for this series.
        /// </summary>
        public override Type GetDefaultAreaType()
        {
            return typeof(StiSankeyArea);
        }

        /// <summary>
        /// Returns a new instance, whose constructor attaches the core object.
        /// </summary>
        public override StiSeries CreateNew()
        {
            return new StiSankeySeries();
        }

        /// <summary>
        /// The target array is copied from the private field, so designer samples never reach the
        /// copy. Array.Clone copies only the array, so its elements are shared with the original.
        /// </summary>
        public override object Clone()
        {
            var series = base.Clone() as StiSankeySeries;

            series.Brush = Brush.Clone() as StiBrush;
            series.Targets = this.targets.Clone() as object[];
            series.Target = Target.Clone() as StiTargetExpression;
            series.ListOfTargets = ListOfTargets.Clone() as StiListOfTargetsExpression;
            series.GetTargetEvent = GetTargetEvent.Clone() as StiGetTargetEvent;
            series.GetListOfTargetsEvent = GetListOfTargetsEvent.Clone() as StiGetListOfTargetsEvent;

            return series;
        }

        /// <summary>
        /// Core is assigned a StiSankeySeriesCoreXF that is built with this series.
        /// </summary>
        public StiSankeySeries()
        {
            this.Core = new StiSankeySeriesCoreXF(this);
        }
        #endregion
    }
}
