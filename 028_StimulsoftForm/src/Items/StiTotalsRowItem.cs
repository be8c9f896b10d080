/*
 * A totals row for a table that holds visibility, a header with its alignments and color, two
 * width settings and a list of StiTotalsFieldItem values. Each of these is kept in a component
 * that the constructor registers. The properties only forward to those components, and the class
 * has no save or load code of its own. The Fields list component receives the row itself and the
 * name Fields when it is built.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    public sealed class StiTotalsRowItem : StiFormItem
    {
        #region Properties

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(1)]
        [StiLabel("Label.Visible")]
        public bool Visible
        {
            get => Component<StiVisibilityComponent>().Value;
            set => Component<StiVisibilityComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(10)]
        [StiLabel("Label.Header")]
        [StiPropertyEditor(StiFormPropertyEditorType.MultilineTextWithErrors)]
        public string Header
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(11)]
        [StiLabel("Label.HeaderHorizontalAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiHorizontalAlignment HeaderHorizontalAlignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(12)]
        [StiLabel("Label.ValueHorizontalAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiHorizontalAlignment ValueHorizontalAlignment
        {
            get => Component<StiValueHorizontalAlignmentComponent>().Value;
            set => Component<StiValueHorizontalAlignmentComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(13)]
        [StiLabel("Label.HeaderVerticalAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiVerticalAlignment HeaderVerticalAlignment
        {
            get => Component<StiVerticalAlignmentComponent>().Value;
            set => Component<StiVerticalAlignmentComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(10)]
        [StiLabel("Label.Color")]
        public Color HeaderColor
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(13)]
        [StiLabel("Label.TotalsValuesWidth")]
        public decimal TotalsValuesWidth
        {
            // TotalsValuesWidth is held in the generic StiClampedValueComponent<decimal>, while
            // TotalsHeadersWidth uses its own StiTotalsHeadersWidthComponent type. The two widths
            // are therefore looked up separately, even though both are built from the same
            // arguments.
            get => Component<StiClampedValueComponent<decimal>>().Value;
            set => Component<StiClampedValueComponent<decimal>>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(14)]
        [StiLabel("Label.TotalsHeadersWidth")]
        public decimal TotalsHeadersWidth
        {
            get => Component<StiTotalsHeadersWidthComponent>().Value;
            set => Component<StiTotalsHeadersWidthComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(20)]
        [StiLabel("Label.Fields")]
        [StiPropertyEditor(StiFormPropertyEditorType.ItemList)]
        [StiSeparator]
        public IList<StiTotalsFieldItem> Fields => Component<StiItemListComponent<StiTotalsFieldItem>>();
        #endregion
        
        internal StiTotalsRowItem()
        {
            // A new row starts visible, with empty header text, left header and value alignment,
            // top vertical alignment and a black header color.
            Register(new StiVisibilityComponent(true));
            Register(new StiTextComponent(string.Empty));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiValueHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiVerticalAlignmentComponent(StiVerticalAlignment.Top));
            Register(new StiForegroundColorComponent(Color.Black));
            // Both width components are built from 40, 200 and 100, and how these numbers bound
            // the value is decided inside each component type.
            Register(new StiClampedValueComponent<decimal>(40, 200, 100));
            Register(new StiTotalsHeadersWidthComponent(40, 200, 100));
            // Passing this gives the list component a reference to its owning row, along with the
            // string Fields, which is the name of the property that exposes the list.
            Register(new StiItemListComponent<StiTotalsFieldItem>(this, "Fields"));
            Register(new StiParentComponent());
        }
    }
}
