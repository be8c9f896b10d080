/*
 * Holds the appearance settings shared by the cards of a cards element: corner radius, per-card
 * coloring, and margin and padding that default to 12 on every side. Values come in through the
 * property setters, the universal constructor or LoadFromJsonObject, and go out through
 * SaveToJsonObject. IsDefault and the ShouldSerialize methods compare against the same defaults,
 * so unchanged settings can be recognized. Setting CornerRadius or Margin to a different value
 * forwards a refresh request to Parent, and those requests only take effect once Parent is
 * assigned.
 */
using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Cards.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Dashboard.Components.Cards
{
    [TypeConverter(typeof(StiCardsItemConverter))]
    public class StiCardsItem : ICloneable, IStiDefault, IStiCardsItem
    {
        #region JSON
        /// <summary>
        /// Margin and Padding are each written as nested objects, with 12 passed for every side as
        /// the default they are measured against; a null Margin or Padding is left out of the
        /// output.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyCornerRadius(nameof(CornerRadius), CornerRadius);
            jObject.AddPropertyBool(nameof(ColorEach), ColorEach);

            if (Margin != null)
                jObject.AddPropertyJObject(nameof(Margin), Margin.SaveToJsonObject(mode, 12d, 12d, 12d, 12d));

            if (Padding != null)
                jObject.AddPropertyJObject(nameof(Padding), Padding.SaveToJsonObject(mode, 12d, 12d, 12d, 12d));

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Keys are matched by property name and unknown keys are skipped. Any property absent
            // from the JSON keeps its current value.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Margin):
                        // The values are loaded into the existing Margin object rather than a new
                        // one, and the setter is bypassed, so no refresh request is sent.
                        this.Margin.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(Padding):
                        this.Padding.LoadFromJsonObject((JObject)property.Value);
                        break;

                    case nameof(CornerRadius):
                        this.CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
                        break;

                    case nameof(ColorEach):
                        this.ColorEach = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }

        /// <summary>
        /// Starts from a new instance, so keys missing from the JSON keep the constructor defaults:
        /// margin and padding 12, corner radius 0, ColorEach false.
        /// </summary>
        internal static StiCardsItem CreateFromJsonObject(JObject jObject)
        {
            var cardsItem = new StiCardsItem();
            cardsItem.LoadFromJsonObject(jObject);

            return cardsItem;
        }
        #endregion JSON

        #region ICloneable
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the Margin, Padding,
        /// CornerRadius and Parent references with this item until they are reassigned.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion ICloneable

        #region IStiDefault
        /// <summary>
        /// True only when all four settings match their defaults; for example, a margin of
        /// 12,12,12,10 makes IsDefaultMargin false and therefore IsDefault false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault =>
            this.CornerRadius.IsDefault &&
            this.IsDefaultMargin() &&
            this.IsDefaultPadding() &&
            !this.ColorEach;
        #endregion IStiDefault

        #region Properties
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                // The refresh is raised only on an actual change, so assigning the current value
                // again sends no request.
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    InvokeRefreshControl(nameof(CornerRadius));
                }
            }
        }
        private StiCornerRadius cornerRadius = new StiCornerRadius(0f);

        /// <summary>
        /// A null radius counts as worth serializing, not as the default.
        /// </summary>
        private bool ShouldSerializeCornerRadius()
        {
            return CornerRadius == null || !CornerRadius.IsDefault;
        }

        [StiSerializable]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiOrder(280)]
        [Description("Gets or sets card margin.")]
        [DefaultValue(typeof(StiMargin), "12,12,12,12")]
        public StiMargin Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                if (this.margin != value)
                {
                    this.margin = value;
                    InvokeRefreshControl(nameof(Margin));
                }
            }
        }
        private StiMargin margin = new StiMargin(12d);

        /// <summary>
        /// Uses the same 12-per-side test as IsDefault, so Margin is written only when at least one
        /// side differs.
        /// </summary>
        private bool ShouldSerializeMargin()
        {
            return !this.IsDefaultMargin();
        }

        /// <summary>
        /// Each side is compared exactly with 12, and Margin is dereferenced directly here.
        /// </summary>
        private bool IsDefaultMargin()
        {
            return Margin.Left == 12d &&
                   Margin.Top == 12d &&
                   Margin.Right == 12d &&
                   Margin.Bottom == 12d;
        }

        /// <summary>
        /// Unlike CornerRadius and Margin, Padding is an auto-property, so assigning it sends no
        /// refresh request to Parent.
        /// </summary>
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiOrder(300)]
        [Description("Specifies the interior spacing of the component.")]
        [DefaultValue(typeof(StiPadding), "12,12,12,12")]
        public StiPadding Padding { get; set; } = new StiPadding(12d);

        private bool ShouldSerializePadding()
        {
            return !this.IsDefaultPadding();
        }

        private bool IsDefaultPadding()
        {
            return Padding.Left == 12d &&
                   Padding.Top == 12d &&
                   Padding.Right == 12d &&
                   Padding.Bottom == 12d;
        }

        /// <summary>
        /// The default of false is also the value IsDefault expects.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public bool ColorEach { get; set; } = false;
        #endregion Properties

        #region Methods.Update
        /// <summary>
        /// The element that receives refresh requests; while it is null, InvokeRefreshControl does
        /// nothing.
        /// </summary>
        [Browsable(false)]
        internal StiElement Parent { get; set; }

        protected void InvokeRefreshControl(string name)
        {
            this.Parent?.InvokeRefreshControl(name);
        }
        #endregion Methods.Update

        public StiCardsItem()
        {

        }

        /// <summary>
        /// Assigns through the property setters; since Parent is still null at this point, none of
        /// them sends a refresh request.
        /// </summary>
        [StiUniversalConstructor("CardsItem")]
        public StiCardsItem(bool colorEach, StiMargin margin, StiPadding padding, StiCornerRadius cornerRadius)
        {
            this.ColorEach = colorEach;
            this.Margin = margin;
            this.Padding = padding;
            this.CornerRadius = cornerRadius;
        }
    }
}
