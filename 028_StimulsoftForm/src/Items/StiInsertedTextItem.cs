/*
 * A standalone text item with its own text, font, foreground color and horizontal alignment. Each
 * value is held in a component that the constructor registers and is read or written through a
 * property. Save writes the four values after the base fields and removes the type id entry. Load
 * reads them back by key and then hands the same object to the base load.
 */
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using Stimulsoft.Form.Fonts;

namespace Stimulsoft.Form.Items
{
    public class StiInsertedTextItem : StiFormItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            // The type id entry named by TypeIdPropertyName is dropped from the saved object after
            // the base save has run, so it does not stay in this item's output.
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);

            objectToSaveInto.WriteString("Value", Value);
            objectToSaveInto.WriteFont("Font", Font);
            objectToSaveInto.WriteColor("Color", Color);
            objectToSaveInto.WriteEnum("HorizontalAlignment", HorizontalAlignment);
    }

    
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Keys are matched by exact name, and the switch skips any key it does not list. A
            // missing key leaves the constructor default in place; for example, Color stays black.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case "Value":
                        Value = objectToLoadFrom.ReadAsString(propertyName);
                        break;

                    case "Font":
                        Font = objectToLoadFrom.ReadAsFont(propertyName);
                        break;

                    case "Color":
                        Color = objectToLoadFrom.ReadAsColor(propertyName);
                        break;

                    case "HorizontalAlignment":
                        HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propertyName);
                        break;
                }
            }
            // The base load runs only after this item's own keys have been applied.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        #region Properties

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(01)]
        [StiLabel("Label.Text")]
        [StiPropertyEditor(StiFormPropertyEditorType.MultilineTextEditor)]
        public string Value
        {
            get => Component<StiTextComponent>().Text;
            set => Component<StiTextComponent>().Text = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(01)]
        [StiLabel("Label.Font")]
        public Font Font
        {
            get => Component<StiFontComponent>().Font;
            set => Component<StiFontComponent>().Font = value;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(02)]
        [StiLabel("Label.Color")]
        public Color Color
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        [StiSerializable]
        [StiCategory("Common")]
        [StiOrder(10)]
        [StiLabel("Label.HorizontalAlignment")]
        [StiPropertyEditor(StiFormPropertyEditorType.EnumComboBox)]
        public StiHorizontalAlignment HorizontalAlignment
        {
            get => Component<StiHorizontalAlignmentComponent>().Value;
            set => Component<StiHorizontalAlignmentComponent>().Value = value;
        }
        #endregion

        internal StiInsertedTextItem(string defaultText, Font defaultFont, StiHorizontalAlignment defaultHorizontalAlignment)
        {
            Register(new StiTextComponent(defaultText));
            Register(new StiFontComponent(defaultFont));
            // Color is not a constructor argument, so every new item starts with black text.
            Register(new StiForegroundColorComponent(Color.Black));
            // The parent component is registered here but has no property in this class.
            Register(new StiParentComponent());
            Register(new StiHorizontalAlignmentComponent(defaultHorizontalAlignment));
        }
    }
}
