/*
 * A table header cell whose text, height, alignment, text color and background color each live in
 * a component registered by the constructor. The class adds no save or load code of its own, so
 * persistence goes through StiFormItem. The properties only read and write the components.
 */
using Stimulsoft.Form.Components;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Form.Items
{
    public sealed class StiTableHeaderItem : StiFormItem
    {
        #region Properties

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(01)]
        [StiLabel("Label.Text")]
        [StiPropertyEditor(StiFormPropertyEditorType.MultilineTextWithErrors)]
        public string Text
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(02)]
        [StiLabel("Label.HeaderHeight")]
        public decimal HeaderHeight
        {
            // HeaderHeight is a plain decimal stored in a StiDecimalValueComponent, and the setter
            // applies no bounds of its own.
            get => Component<StiDecimalValueComponent>().Value;
            set => Component<StiDecimalValueComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(10)]
        [StiLabel("Label.HorizontalAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiHorizontalAlignment Alignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(10)]
        [StiLabel("Label.Color")]
        public Color Color
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(20)]
        [StiLabel("Label.BackgroundColor")]
        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }
        #endregion
        
        /// <summary>
        /// A new header starts with empty text, a height of 20, left alignment, a transparent
        /// background and black text.
        /// </summary>
        internal StiTableHeaderItem()
        {
            // Each property getter looks up its component by type, so every registration here must
            // stay for its matching property to work.
            Register(new StiTextComponent(string.Empty));
            Register(new StiDecimalValueComponent(20m));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiBackgroundColorComponent(Color.Transparent));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiParentComponent());
        }
    }
}
