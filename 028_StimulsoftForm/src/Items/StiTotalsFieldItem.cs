/*
 * A single computed value in a totals row: a header label plus a number whose expression, prefix,
 * suffix, decimal digits and thousand separator are kept in registered components. Most properties
 * are thin views onto components created in the constructor, and HeaderColor alone is a plain
 * auto-property. Save writes eleven keyed values after the base fields and drops the type id
 * entry; load reads them back by name before the base load runs. The computed Value and
 * EvaluationOrder are exposed read-only from the calculated-number component and are not written
 * on save.
 */
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public sealed class StiTotalsFieldItem : StiFormItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            // The type id entry named by TypeIdPropertyName is removed after the base save and
            // before this item's keys are written.
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);

            objectToSaveInto.WriteString("Header", Header);
            objectToSaveInto.WriteEnum("HeaderAlignment", HeaderAlignment);
            objectToSaveInto.WriteEnum("ValueAlignment", ValueAlignment);
            // TextColor and HeaderColor are separate keys: TextColor comes from the foreground
            // color component, while HeaderColor comes from the auto-property.
            objectToSaveInto.WriteColor("TextColor", TextColor);
            objectToSaveInto.WriteColor("HeaderColor", HeaderColor);
            objectToSaveInto.WriteString("Expression", Expression);
            objectToSaveInto.WriteString("Prefix", Prefix);
            objectToSaveInto.WriteString("Suffix", Suffix);
            // DecimalDigits is written as an int, and the item itself puts no range on it.
            objectToSaveInto.WriteInt("DecimalDigits", DecimalDigits);
            objectToSaveInto.WriteEnum("ThousandSeparator", ThousandSeparator);
            objectToSaveInto.WriteString("Name", Name);
    }

    
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Each key present sets one property, and keys this switch does not list are ignored.
            // A key absent from the object keeps its constructor default; for example,
            // DecimalDigits stays 2 and ThousandSeparator stays Dot.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Header":
                        Header = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "HeaderAlignment":
                        HeaderAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;

                    case "ValueAlignment":
                        ValueAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;

                    case "TextColor":
                        TextColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case "HeaderColor":
                        HeaderColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case "Expression":
                        Expression = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "Prefix":
                        Prefix = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "Suffix":
                        Suffix = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "DecimalDigits":
                        DecimalDigits = objectToLoadFrom.ReadAsInt(propertyName);
                        break;

                    case "ThousandSeparator":
                        ThousandSeparator = objectToLoadFrom.ReadAsEnum<StiThousandSeparator>(propertyName);
                        break;

                    case "Name":
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                }
            }
            // The base load comes after this item's own keys have been applied.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #region Properties

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(11)]
        [StiLabel("Label.Text")]
        [StiPropertyEditor(StiFormPropertyEditorType.MultilineTextWithErrors)]
        public string Header
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(12)]
        [StiLabel("Label.HeaderAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiHorizontalAlignment HeaderAlignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(13)]
        [StiLabel("Label.ValueAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiHorizontalAlignment ValueAlignment
        {
            // ValueAlignment reads StiValueHorizontalAlignmentComponent, which is a different
            // component type from the one HeaderAlignment uses, so the two alignments are stored
            // apart.
            get => Component<StiValueHorizontalAlignmentComponent>().Value;
            set => Component<StiValueHorizontalAlignmentComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(10)]
        [StiLabel("Label.TextColor")]
        public Color TextColor
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(11)]
        [StiLabel("Label.HeaderColor")]
        public Color HeaderColor
        {
            // HeaderColor is the only serialized property here that no component backs; it lives
            // on the item itself and starts as black.
            get; set;
        } = Color.Black;

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(03)]
        [StiLabel("Label.Expression")]
        [StiPropertyEditor(StiFormPropertyEditorType.MultilineTextEditor)]
        public string Expression
        {
            get => Component<StiCalculatedNumberComponent>().Expression;
            set => Component<StiCalculatedNumberComponent>().Expression = value;
        }

        /// <summary>
        /// EvaluationOrder has no setter and is not saved; its value comes from the
        /// calculated-number component.
        /// </summary>
        public int EvaluationOrder => Component<StiCalculatedNumberComponent>().EvaluationOrder;

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(04)]
        [StiLabel("Label.Prefix")]
        public string Prefix
        {
            get => Component<StiPrefixComponent>().Text;
            set => Component<StiPrefixComponent>().Text = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(05)]
        [StiLabel("Label.Suffix")]
        public string Suffix
        {
            get => Component<StiSuffixComponent>().Text;
            set => Component<StiSuffixComponent>().Text = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(06)]
        [StiLabel("Label.DecimalDigits")]
        public int DecimalDigits
        {
            get => Component<StiIntValueComponent>().Value;
            set => Component<StiIntValueComponent>().Value = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(07)]
        [StiLabel("Label.ThousandSeparatorVisible")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiThousandSeparator ThousandSeparator
        {
            get => Component<StiThousandSeparatorComponent>().Value;
            set => Component<StiThousandSeparatorComponent>().Value = value;
        }

        /// <summary>
        /// Value is nullable and read-only, returning whatever the calculated-number component
        /// currently holds. Save does not write it, so load does not restore it.
        /// </summary>
        public decimal? Value => Component<StiCalculatedNumberComponent>().Value;

        [StiSerializable]
        [StiCategory("Design")]
        [StiOrder(10)]
        [StiLabel("Label.Name")]
        [StiNameEditor(StiNameTypes.TotalsField)]
        public string Name
        {
            // New items start with the name TotalsField, and the name editor attribute ties this
            // property to TotalsField names.
            get => Component<StiNameComponent>().Name;
            set => Component<StiNameComponent>().Name = value;
        }
        #endregion

        /// <summary>
        /// This constructor is public, so a field can be created outside the assembly and added to
        /// a totals row's Fields list.
        /// </summary>
        public StiTotalsFieldItem()
        {
            Register(new StiTextComponent(string.Empty));
            // Both the header and the value default to right alignment.
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Right));
            Register(new StiValueHorizontalAlignmentComponent(StiHorizontalAlignment.Right));
            Register(new StiForegroundColorComponent(Color.Black));
            // The calculated-number component is built with no arguments, so Expression,
            // EvaluationOrder and Value start at whatever that component sets itself.
            Register(new StiCalculatedNumberComponent());
            Register(new StiNameComponent("TotalsField"));
            Register(new StiParentComponent());
            Register(new StiPrefixComponent(string.Empty));
            Register(new StiSuffixComponent(string.Empty));
            // The int value component backs DecimalDigits, so a new field starts with 2 decimal
            // digits and the StiThousandSeparator.Dot separator.
            Register(new StiIntValueComponent(2));
            Register(new StiThousandSeparatorComponent(StiThousandSeparator.Dot));
        }
    }
}
