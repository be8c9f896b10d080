/*
 * Groups the settings for row labels and row coloring: whether labels show, the label strings, a
 * child border item, width, alignment and label colors, plus a switch and two color pairs for
 * alternating rows. Every property forwards to a component registered in the internal constructor.
 * Labels returns the value-list component itself typed as IList<string>, so edits through it
 * change the stored list directly.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Items
{
    public sealed class StiRowsCollectionItem : StiFormItem
    {
        public bool ShowLabels
        {
            get => Component<StiVisibilityComponent>().Value;
            set => Component<StiVisibilityComponent>().Value = value;
        }
        
        public IList<string> Labels => LabelsInternal;

        internal StiValueListComponent<string> LabelsInternal => Component<StiValueListComponent<string>>();

        /// <summary>
        /// The border is a child item created once in the constructor; the property has no setter,
        /// so callers change its settings rather than replace it.
        /// </summary>
        public StiBorderItem LabelsBorder => Component<StiItemComponent<StiBorderItem>>().Child;

        public decimal Width
        {
            get => Component<StiDecimalValueComponent>().Value;
            set => Component<StiDecimalValueComponent>().Value = value;
        }

        public StiHorizontalAlignment Alignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }

        public Color LabelsBackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        public Color LabelsColor
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }


        /// <summary>
        /// Only the flag is stored here, off by default; the even and odd colors are held
        /// regardless of its value.
        /// </summary>
        public bool  AlternateColors
        {
            get => Component<StiBoolValueComponent>().Value;
            set => Component<StiBoolValueComponent>().Value = value;
        }

        /// <summary>
        /// The even colors map to the component's second pair and the odd colors to its first pair.
        /// </summary>
        public Color EvenBackgroundColor
        {
            get => Component<StiAlternatingColorsComponent>().SecondBackColor;
            set => Component<StiAlternatingColorsComponent>().SecondBackColor = value;
        }

        public Color EvenColor
        {
            get => Component<StiAlternatingColorsComponent>().SecondForeColor;
            set => Component<StiAlternatingColorsComponent>().SecondForeColor = value;
        }

        public Color OddBackgroundColor
        {
            get => Component<StiAlternatingColorsComponent>().FirstBackColor;
            set => Component<StiAlternatingColorsComponent>().FirstBackColor = value;
        }

        public Color OddColor
        {
            get => Component<StiAlternatingColorsComponent>().FirstForeColor;
            set => Component<StiAlternatingColorsComponent>().FirstForeColor = value;
        }

        internal StiRowsCollectionItem()
        {
            Register(new StiVisibilityComponent(true));
            Register(new StiValueListComponent<string>(nameof(Labels)));
            // The item passes itself as owner of its border child, which starts DimGray, width 1
            // and solid, on the top and right sides only.
            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(Color.DimGray, 1, StiPenStyle.Solid, StiBorderSides.Top | StiBorderSides.Right)));
            Register(new StiDecimalValueComponent(100));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiBackgroundColorComponent(Color.Transparent));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiBoolValueComponent(false));
            
            // Two opaque light greys that differ only in shade, handed to the alternating-colors
            // component together with black text for both pairs.
            var evenBackgroundColor = Color.FromArgb(255, 243, 243, 243);
            var oddBackgroundColor  = Color.FromArgb(255, 249, 249, 249);
            
            Register(new StiAlternatingColorsComponent(evenBackgroundColor, Color.Black, oddBackgroundColor, Color.Black));
            Register(new StiParentComponent());
        }
    }
}
