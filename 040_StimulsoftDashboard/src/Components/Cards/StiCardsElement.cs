/*
 * Lays out data as cards, where each card is built from an ordered list of card columns that are
 * either measures (numeric) or dimensions. That column list is the centre of the element. The
 * meter methods create, insert and remove columns, and ConvertFrom rebuilds the list from another
 * element's meters. GetMeters, IsDefined and RetrieveUsedDataNames read it, while Clone and the
 * JSON methods copy it together with the transform rules, filters, title, shadow, corner radius,
 * card settings and series colors. The Style and CustomStyleName setters keep each other
 * consistent, and the Cards setter keeps the card item's Parent pointing back at this element.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Helpers;
using System.Drawing.Design;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Help;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Chart.Design;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Dashboard.Interactions;

namespace Stimulsoft.Dashboard.Components.Cards
{
    /// <summary>
    /// The attributes link the element to its drawing, designer and viewer types by full type-name
    /// strings, so renaming or moving those types means updating these strings too.
    /// </summary>
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiCardsElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiCardsElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiCardsElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizerAttribute("Stimulsoft.Dashboard.Viewer.Visualizers.StiCardsElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizerAttribute("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiCardsElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiCardsElement :
        StiElement,
        IStiCardsElement,
        IStiElement,
        IStiDashboardElementStyle,
        IStiConvertibleElement,
        IStiDataFilters,
        IStiGroupElement,
        IStiCrossFiltering,
        IStiTransformActions,
        IStiTransformFilters,
        IStiTransformSorts,
        IStiDataTransformationElement,
        IStiSimpleShadow,
        IStiCornerRadius,
        IStiTitleElement,
        IStiElementLayout,
        IStiElementInteraction,
        IStiGlobalizationProvider,
        IStiSeriesColors,
        IStiShowBlanks
    {
        #region IStiCloneable
        // Starts from the base copy, then replaces each list and reference-type setting with
        // copies, so editing the clone's rules, columns, title or shadow leaves this element
        // unchanged. Cards is assigned through its setter, which makes the clone the Parent of the
        // copied item instead of the original. The color array copy holds equal values, since
        // Color is a struct.
        public override object Clone(bool cloneProperties)
        {
            var card = base.Clone(cloneProperties) as StiCardsElement;
            card.TransformActions = this.TransformActions.Select(c => c.Clone() as StiDataActionRule).ToList();
            card.TransformFilters = this.TransformFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            card.TransformSorts = this.TransformSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            card.Columns = this.Columns.Select(c => c.Clone() as StiCardsColumn).ToList();
            card.DashboardInteraction = ((ICloneable)this.DashboardInteraction)?.Clone() as StiDashboardInteraction;
            card.DataFilters = this.DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            card.Title = ((StiTitle)this.Title)?.Clone() as StiTitle;
            card.Shadow = (StiSimpleShadow)this.Shadow?.Clone();
            card.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
            card.Cards = this.Cards?.Clone() as StiCardsItem;
            card.SeriesColors = this.SeriesColors?.Clone() as Color[];
            return card;
        }
        #endregion

        #region IStiJsonReportObject
        // Writes the base properties first, then this element's own. Each list becomes a nested
        // object built by JObjectCollection, and the enum and bool writers receive the same values
        // the properties are initialised with (Vertical, Blue, true) as their default arguments.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyJObject("TransformActions", this.TransformActions.JObjectCollection(mode));
            jObject.AddPropertyJObject("TransformFilters", this.TransformFilters.JObjectCollection(mode));
            jObject.AddPropertyJObject("TransformSorts", this.TransformSorts.JObjectCollection(mode));
            jObject.AddPropertyJObject("Columns", this.Columns.JObjectCollection(mode));

            jObject.AddPropertyEnum("Orientation", this.Orientation, StiItemOrientation.Vertical);

            // The interaction is written only when it is a cards interaction; a null or different
            // interaction writes nothing here.
            if (this.DashboardInteraction is StiCardsDashboardInteraction cardsDashboardInteraction)
                jObject.AddPropertyJObject("DashboardInteraction", cardsDashboardInteraction.SaveToJsonObject(mode));

            // Title and Layout are skipped when null, and LoadFromJsonObject leaves them untouched
            // when their keys are absent.
            if (this.Title != null)
                jObject.AddPropertyJObject("Title", ((StiTitle)this.Title).SaveToJsonObject(mode));

            if (this.Layout != null)
                jObject.AddPropertyJObject("Layout", this.Layout.SaveToJsonObject(mode));

            jObject.AddPropertyEnum("Style", this.Style, StiElementStyleIdent.Blue);
            jObject.AddPropertyStringNullOrEmpty("CustomStyleName", this.CustomStyleName);
            jObject.AddPropertyStringNullOrEmpty("Group", this.Group);
            jObject.AddPropertyBool("CrossFiltering", this.CrossFiltering, true);

            jObject.AddPropertyInt("ColumnCount", this.ColumnCount);

            jObject.AddPropertyJObject("DataFilters", this.DataFilters.JObjectCollection(mode));
            jObject.AddPropertyCornerRadius("CornerRadius", this.CornerRadius);
            jObject.AddPropertyShadow("Shadow", this.Shadow);
            jObject.AddPropertyJObject("Cards", this.Cards.SaveToJsonObject(mode));
            jObject.AddPropertyArrayColor("SeriesColors", this.SeriesColors);
            jObject.AddPropertyBool("ShowBlanks", this.ShowBlanks);
            jObject.AddPropertyJObject("ClickEvent", this.ClickEvent.SaveToJsonObject(mode));

            return jObject;
        }

        // Reads the base properties, then walks every JSON property and assigns the ones this
        // switch lists; any other name is ignored here. The list cases append with AddRange to the
        // lists that already exist, so loading into a newly constructed element yields exactly the
        // saved rules and columns.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "DashboardInteraction":
                        // A stored interaction of any other type becomes null through the as-cast,
                        // which leaves DashboardInteraction null.
                        this.DashboardInteraction = StiDashboardInteractionLoader.LoadInteractionFromJsonObject((JObject)property.Value) as StiCardsDashboardInteraction;
                        break;

                    case "TransformActions":
                        TransformActions.AddRange(((JObject)property.Value).Properties().Select(p => StiDataActionRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "TransformFilters":
                        TransformFilters.AddRange(((JObject)property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "TransformSorts":
                        TransformSorts.AddRange(((JObject)property.Value).Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "Columns":
                        // Each entry is loaded as a generic meter. Anything that is not a cards
                        // column turns into null through the as-cast and is dropped by the Where
                        // filter, so the list holds no null entries from this path.
                        Columns.AddRange(((JObject)property.Value).Properties().Select(p => StiMeterLoader.LoadFromJson((JObject)p.Value) as StiCardsColumn).Where(c => c != null));
                        break;

                    case "Orientation":
                        this.Orientation = property.DeserializeEnum<StiItemOrientation>();
                        break;

                    case "Title":
                        this.Title = StiTitle.CreateFromJsonObject((JObject)property.Value);
                        break;

                    case "Layout":
                        // The layout is created with this element as its owner, the same way the
                        // constructor creates it.
                        this.Layout = StiElementLayout.CreateFromJsonObject((JObject)property.Value, this);
                        break;

                    case "Style":
                        this.Style = property.DeserializeEnum<StiElementStyleIdent>();
                        break;

                    case "CustomStyleName":
                        // A non-blank name also switches the style to Custom through the
                        // CustomStyleName setter.
                        this.CustomStyleName = property.DeserializeString();
                        break;

                    case "ColumnCount":
                        this.ColumnCount = property.DeserializeInt();
                        break;

                    case "DataFilters":
                        DataFilters.AddRange(((JObject)property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "Group":
                        this.Group = property.DeserializeString();
                        break;

                    case "CrossFiltering":
                        this.CrossFiltering = property.DeserializeBool();
                        break;

                    case "Shadow":
                        this.Shadow = property.DeserializeSimpleShadow();
                        break;

                    case "CornerRadius":
                        this.CornerRadius = property.DeserializeCornerRadius();
                        break;

                    case "Cards":
                        // Assigning through the Cards setter makes this element the Parent of the
                        // loaded item.
                        this.Cards = (StiCardsItem)StiCardsItem.CreateFromJsonObject((JObject)property.Value);
                        break;

                    case "SeriesColors":
                        this.SeriesColors = property.DeserializeArrayColor();
                        break;

                    case "ShowBlanks":
                        this.ShowBlanks = property.DeserializeBool();
                        break;
                }
            }
        }
        #endregion

        #region IStiCardsElement
        // Replaces this element's columns with the source element's column objects themselves, not
        // copies. Afterwards both elements hold the same column instances, so a change to a column
        // in one shows in the other.
        public void CreateMeters(IStiCardsElement source)
        {
            var sourceCards = source as StiCardsElement;

            this.Columns.Clear();

            foreach (var column in sourceCards.Columns)
                this.Columns.Add(column);
        }

        // Rebuilds the columns from a data source, one per data column and in the same order.
        // Numeric types become measure columns; all others, including columns with a null type,
        // become dimension columns. For example, a source with Name (string) and Amount (decimal)
        // yields a dimension column followed by a measure column.
        public void CreateMeters(StiDataSource dataSource)
        {
            this.Columns.Clear();

            foreach (StiDataColumn dataColumn in dataSource.Columns)
            {
                if (dataColumn?.Type != null && dataColumn?.Type.IsNumericType() == true)
                    this.Columns.Add((StiCardsColumn)StiMeterHelper.Cards.GetMeasure(dataColumn));
                else
                    this.Columns.Add((StiCardsColumn)StiMeterHelper.Cards.GetDimension(dataColumn));
            }
        }

        // Appends one column for a single data cell. The type comes from a data column or a
        // variable, and for any other kind of cell it stays null. Such cells become dimensions, as
        // do cells with non-numeric types.
        public void CreateMeter(IStiAppDataCell cell)
        {
            Type type = (cell as StiDataColumn)?.Type ?? (cell as StiVariable)?.Type;

            if (type != null && type.IsNumericType())
            {
                var meter = (StiCardsColumn)StiMeterHelper.Cards.GetMeasure(cell);
                this.Columns.Add(meter);
            }
            else
                this.Columns.Add((StiCardsColumn)StiMeterHelper.Cards.GetDimension(cell));
        }

        // Indexes at or past the end are ignored, so removing from an empty list does nothing.
        public void RemoveMeter(int index)
        {
            if (index < Columns.Count)
                Columns.RemoveAt(index);
        }

        public void RemoveAllMeters()
        {
            Columns.Clear();
        }

        // Only cards columns are accepted, and any other meter is ignored without notice. An index
        // inside the list inserts before the column already there; any other index appends. For
        // example, with three columns, index 1 inserts at the second position, while index 3 or -1
        // appends as the fourth.
        public void InsertMeter(int index, IStiMeter meter)
        {
            var cardsMeter = meter as StiCardsColumn;
            if (cardsMeter == null)
                return;

            if (index >= 0 && index < Columns.Count)
                this.Columns.Insert(index, cardsMeter);
            else
                this.Columns.Add(cardsMeter);
        }

        public void InsertNewDimension(int index)
        {
            // New dimensions are left-aligned, and new measures are right-aligned, the same
            // alignment ConvertFrom gives to measures.
            InsertMeter(index, new StiDimensionCardsColumn { HorAlignment = StiHorAlignment.Left });
        }

        public void InsertNewMeasure(int index)
        {
            // A new measure starts with the expression Sum() and no field inside it.
            InsertMeter(index, new StiMeasureCardsColumn { Expression = "Sum()", HorAlignment = StiHorAlignment.Right });
        }

        // These two only build a column for the cell through the helper; unlike CreateMeter, they
        // do not add it to Columns.
        public IStiMeter GetMeasure(IStiAppDataCell cell)
        {
            return StiMeterHelper.Cards.GetMeasure(cell);
        }

        public IStiMeter GetDimension(IStiAppDataCell cell)
        {
            return StiMeterHelper.Cards.GetDimension(cell);
        }
        #endregion

        #region IStiDataTransformationElement

        // True when any of the three transformation lists is null or holds at least one rule. For
        // example, a single sort rule makes the transformation non-default.
        private bool ShouldSerializeDataTransformation()
        {
            return this.TransformActions == null || this.TransformActions.Any() || this.TransformFilters == null || this.TransformFilters.Any()
                || this.TransformSorts == null || this.TransformSorts.Any();
        }

        // Default only when all three lists exist and are empty.
        public bool IsDefaultDataTransformation()
        {
            return !ShouldSerializeDataTransformation();
        }

        #endregion

        #region IStiCardsElement
        public IStiCardsItem GetCards()
        {
            return this.Cards;
        }
        #endregion

        #region IStiElement

        public override int ToolboxPosition => 302;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCards");

        public override string HelpUrl => StiHelpProvider.Dashboard.Cards;

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> DataFilters
        {
            get
            {
                return this.dataFilters;
            }
            set
            {
                // The setter compares list references, so a refresh fires only when a different
                // list is assigned. Adding rules to the current list in place, as
                // LoadFromJsonObject does, raises no refresh.
                if (this.dataFilters != value)
                {
                    this.dataFilters = value;
                    InvokeRefreshControl("DataFilters");
                }
            }
        }

        // Rebuilds the columns from another element's meters. Each meter is mapped to the cards
        // column of the matching kind, and its settings are copied by saving the meter to JSON in
        // report mode and loading that JSON into the new column. The checks run in order, so a
        // meter matching several interfaces takes the first match, and plain measures are tested
        // last, after the specialised kinds. Meters of any other kind are dropped.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();

            Columns.Clear();
            // A null meter list leaves the element with no columns, since Columns was cleared
            // above.
            if (meters != null)
            {
                meters.Cast<StiMeter>().ToList().ForEach(m =>
                {
                    StiCardsColumn column = null;
                    if (m is IStiDimensionMeter)
                        column = new StiDimensionCardsColumn();
                    else if (m is IStiSparklinesColumn)
                        column = new StiSparklinesCardsColumn();
                    else if (m is IStiDataBarsColumn)
                        column = new StiDataBarsCardsColumn();
                    else if (m is IStiIndicatorColumn)
                        column = new StiIndicatorCardsColumn();
                    else if (m is IStiColorScaleColumn)
                        column = new StiColorScaleCardsColumn();
                    else if (m is IStiBubbleColumn)
                        column = new StiBubbleCardsColumn();
                    else if (m is IStiMeasureMeter)
                    {
                        column = new StiMeasureCardsColumn();
                        column.HorAlignment = StiHorAlignment.Right;
                    }

                    if (column != null)
                    {
                        column.LoadFromJsonObject(m.SaveToJsonObject(StiJsonSaveMode.Report));
                        Columns.Add(column);
                    }
                });
            }

            // An element converted without an interaction receives a default cards interaction.
            if (DashboardInteraction == null)
                DashboardInteraction = new StiCardsDashboardInteraction();
        }

        // Both methods return a new list built from Columns, so adding or removing items in the
        // result does not change the element's columns.
        public override List<IStiMeter> FetchAllMeters()
        {
            return GetMeters();
        }

        public override List<IStiMeter> GetMeters()
        {
            return Columns.Cast<IStiMeter>().ToList();
        }

        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(Columns);
        }
        #endregion

        #region StiComponent override
        [Browsable(false)]
        public override bool IsDefined => this.Columns != null && this.Columns.Count > 0;
        #endregion

        #region IStiElementLayout
        [Browsable(false)]
        public StiElementLayout Layout { get; set; }
        #endregion

        #region IStiElementInteraction
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [Browsable(false)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; }

        // Serialized when the interaction is missing or differs from its default.
        private bool ShouldSerializeDashboardInteraction()
        {
            return this.DashboardInteraction == null || !((IStiDefault)this.DashboardInteraction).IsDefault;
        }
        #endregion

        #region IStiDashboardElementStyle
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Blue)]
        [StiCategory("Appearance", StiCategorySource.Local, -1)]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Description("Specifies the visual style used to draw this component.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiElementStyleIdent Style
        {
            get
            {
                return this.style;
            }
            set
            {
                // Choosing any style other than Custom clears CustomStyleName through its setter.
                // Because the cleared value is blank, that setter does not switch the style back.
                // For example, going from Custom with the name "Dark" to Blue leaves the style
                // Blue and the name empty.
                if (this.style != value)
                {
                    this.style = value;

                    if (value != StiElementStyleIdent.Custom)
                        this.CustomStyleName = string.Empty;

                    InvokeRefreshControl("Style");
                }
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName
        {
            get
            {
                return this.customStyleName;
            }
            set
            {
                // A non-blank name writes the style field straight to Custom, bypassing the Style
                // setter. That way no Style refresh fires and the name is not cleared again. A
                // blank name leaves the current style as it is.
                if (this.customStyleName != value)
                {
                    this.customStyleName = value;

                    if (!string.IsNullOrWhiteSpace(value))
                        this.style = StiElementStyleIdent.Custom;

                    InvokeRefreshControl("CustomStyleName");
                }
            }
        }
        #endregion

        #region IStiSimpleShadow, IStiCornerRadius

        [StiSerializable]
        [Description("Shadow settings of the component.")]
        [StiCategory("Appearance", StiCategorySource.Local, -1)]
        [StiOrder(269)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiSimpleShadow Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                // The refresh fires only when a different shadow object is assigned; changing
                // fields of the current shadow does not pass through this setter.
                if (this.shadow != value)
                {
                    this.shadow = value;
                    InvokeRefreshControl("Shadow");
                }
            }
        }

        private bool ShouldSerializeShadow()
        {
            // Serialized when the shadow is missing or has been changed from its defaults; the
            // corner radius below follows the same rule.
            return this.Shadow == null || !this.Shadow.IsDefault;
        }

        [StiSerializable]
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        [StiCategory("Appearance", StiCategorySource.Local, -1)]
        [StiOrder(150)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    InvokeRefreshControl("CornerRadius");
                }
            }
        }

        private bool ShouldSerializeCornerRadius()
        {
            return this.CornerRadius == null || !CornerRadius.IsDefault;
        }

        private bool ShouldSerializeSeriesColors()
        {
            // Returns false only for an existing empty array, which matches the initial value. A
            // null array or any set colors are serialized.
            return this.SeriesColors == null || this.SeriesColors.Length != 0;
        }
        #endregion

        #region IStiShowBlanks
        [StiSerializable]
        [StiCategory("Behavior", StiCategorySource.Local, -1)]
        [DefaultValue(false)]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiOrder(445)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool ShowBlanks { get; set; }
        #endregion

        #region IStiCardsElement

        private bool ShouldSerializeColumns()
        {
            // Columns are serialized unless the list exists and is empty.
            return this.Columns == null || this.Columns.Count > 0;
        }
        #endregion

        #region IStiColumnsCountProperty

        [StiSerializable]
        [StiCategory("Cards", StiCategorySource.Local, -1)]
        [StiOrder(101)]
        [DefaultValue(0)]
        [Description("Gets or sets amount of columns.")]
        [StiPropertyLevel(StiLevel.Standard)]
        public int ColumnCount { get; set; }

        private bool ShouldSerializeColumnCount()
        {
            // Zero, which is the default, and negative counts are not serialized.
            return this.ColumnCount > 0;
        }

        #endregion

        #region IStiCards
        // Written only by the Cards setter, which also sets the item's Parent.
        private StiCardsItem cards;

        [StiCategory("Cards", StiCategorySource.Local, -1)]
        [StiOrder(100)]
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiCardsItem Cards
        {
            get
            {
                return this.cards;
            }
            set
            {
                // There is no equality check or refresh here. Every assignment re-sets Parent,
                // even when the same item is assigned again, and assigning null leaves the
                // previous item's Parent unchanged.
                this.cards = value;
                if (value != null)
                    value.Parent = this;
            }
        }

        private bool ShouldSerializeCards()
        {
            return this.Cards == null || !this.Cards.IsDefault;
        }
        #endregion

        #region IStiInteractionProperty
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiOrder(205)]
        [Editor("Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [StiCategory("Behavior", StiCategorySource.Local, -1)]
        [Browsable(true)]
        public override StiInteraction Interaction
        {
            get
            {
                return base.Interaction;
            }
            set
            {
                base.Interaction = value;
            }
        }

        private bool ShouldSerializeInteraction()
        {
            return this.DashboardInteraction == null || !((IStiDefault)this.DashboardInteraction).IsDefault;
        }
        #endregion

        #region IStiComponentColor
        internal override List<object> GetFormatObjects()
        {
            // Formatting applies to the objects the selection helper reports as selected within
            // this element.
            return StiCardsElementSelection.GetSelectedObjects(this);
        }
        #endregion

        #region IStiContainerNesting
        // Collects the pages reachable by drill-down. The element's interaction and each column's
        // interaction count only when set to ShowDashboard with a valid page key, and that key is
        // matched against each report page's Guid. Keys with no matching page are skipped.
        // Duplicates are removed, and null rather than an empty list is returned when nothing is
        // found. For example, the element and two columns all targeting one page give three
        // entries, which are reduced to one.
        public override List<StiPage> GetNestedPages()
        {
            var pages = new List<StiPage>();

            var pageKey = "";

            if (this.DashboardInteraction != null && this.DashboardInteraction.OnClick == StiInteractionOnClick.ShowDashboard)
            {
                pageKey = this.DashboardInteraction?.DrillDownPageKey;

                if (StiKeyHelper.IsKey(pageKey))
                {
                    var page = this.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageKey);

                    if (page != null)
                        pages.Add(page);
                }
            }

            foreach (var column in this.Columns)
            {
                if (column?.DashboardInteraction != null && column.DashboardInteraction.OnClick == StiInteractionOnClick.ShowDashboard)
                {
                    pageKey = column?.DashboardInteraction?.DrillDownPageKey;
                    if (StiKeyHelper.IsKey(pageKey))
                    {
                        var page = this.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageKey);
                        if (page != null)
                            pages.Add(page);
                    }
                }
            }

            return pages.Count > 0 ? pages.Distinct().ToList() : null;
        }
        #endregion

        #region Properties

        [StiSerializable]
        [StiCategory("Cards", StiCategorySource.Local, -1)]
        [DefaultValue("")]
        [StiOrder(104)]
        [StiPropertyLevel(StiLevel.Standard)]
        public string Group { get; set; } = "";

        [StiSerializable]
        [StiCategory("Cards", StiCategorySource.Local, -1)]
        [DefaultValue(true)]
        [StiOrder(102)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool CrossFiltering { get; set; } = true;

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataActionRule> TransformActions { get; set; } = new List<StiDataActionRule>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> TransformFilters { get; set; } = new List<StiDataFilterRule>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataSortRule> TransformSorts { get; set; } = new List<StiDataSortRule>();

        [Editor("Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiDataTransformationConverter))]
        [StiCategory("Cards", StiCategorySource.Local, -1)]
        [StiPropertyLevel(StiLevel.Standard)]
        [StiOrder(103)]
        public object DataTransformation { get; set; } = new object();

        // Starts empty, so loaded filter rules can be appended without first creating a list.
        private List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Behavior", StiCategorySource.Local, -1)]
        [StiOrder(490)]
        [TypeConverter(typeof(StiTitleConverter))]
        public IStiTitle Title { get; set; } = new StiTitle();

        // The initial style and custom name match the defaults given to the JSON writer: Blue and
        // an empty name.
        private StiElementStyleIdent style = StiElementStyleIdent.Blue;

        private string customStyleName = "";

        private StiSimpleShadow shadow = new StiSimpleShadow();

        // Starts with zero radius on every corner, which gives square corners.
        private StiCornerRadius cornerRadius = new StiCornerRadius(0f);

        [StiSerializable]
        [StiCategory("Appearance", StiCategorySource.Local, -1)]
        [StiOrder(265)]
        [Description("Gets or sets a list of colors which will be used for drawing series.")]
        [TypeConverter(typeof(StiColorsConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiElementColorsCollectionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public Color[] SeriesColors { get; set; } = new Color[0];

        [StiSerializable]
        [StiCategory("Cards", StiCategorySource.Local, -1)]
        [StiOrder(105)]
        [DefaultValue(StiItemOrientation.Vertical)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiItemOrientation Orientation { get; set; } = StiItemOrientation.Vertical;

        // The ordered list that every meter method reads or changes; insert, convert and load all
        // keep the order in which columns are added.
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiMeterListConverter))]
        [Browsable(false)]
        public List<StiCardsColumn> Columns { get; set; } = new List<StiCardsColumn>();

        #endregion

        #region IStiGlobalizationProvider

        void IStiGlobalizationProvider.SetString(string propertyName, string value)
        {
            // Only Title.Text is localizable. Setting any other property name is ignored, but
            // getting one raises ArgumentException.
            if (propertyName == "Title.Text")
                Title.Text = value;
        }

        string IStiGlobalizationProvider.GetString(string propertyName)
        {
            if (propertyName == "Title.Text")
                return Title.Text;
            throw new ArgumentException("Property with name " + propertyName);
        }

        string[] IStiGlobalizationProvider.GetAllStrings()
        {
            return new string[] { "Title.Text" };
        }

        #endregion

        // The parameterless form starts with an empty rectangle.
        public StiCardsElement() : this(RectangleD.Empty)
        {
        }

        // The title text defaults to the element's localized name. A default cards interaction, a
        // layout owned by this element and a card item parented to it are created, so none of
        // these is null on a new element.
        public StiCardsElement(RectangleD rect) : base(rect)
        {
            Title.Text = this.LocalizedName;

            DashboardInteraction = new StiCardsDashboardInteraction();

            Layout = new StiElementLayout(this);

            this.Cards = new StiCardsItem();
        }
    }
}
