/*
 * Base item for plain text, holding the string, its font and its foreground color in components
 * that the constructor registers and that the properties reach by type. Save writes the base
 * state, removes the type-id entry and then writes the three values. Load applies them and then
 * calls the base loader. StiLabelItem builds on this class and extends both paths.
 */
using Stimulsoft.Form.Components;
using System.Drawing;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public class StiTextItem : StiFormItem
    {
        #region Properties
        public string Value
        {
            get
            {
                return Component<StiTextComponent>().Text;
            }
            set
            {
                Component<StiTextComponent>().Text = value;
            }
        }

        public Font Font
        {
            get
            {
                return Component<StiFontComponent>().Font;
            }
            set
            {
                Component<StiFontComponent>().Font = value;
            }
        }

        public Color Color
        {
            get
            {
                return Component<StiForegroundColorComponent>().Color;
            }
            set
            {
                Component<StiForegroundColorComponent>().Color = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Subclasses such as StiLabelItem call this first and inherit the removal of the type-id
        /// entry, so they do not repeat DeleteTypeId.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            objectToSaveInto.WriteString(nameof(Value), Value);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(Color), Color);
        }

        /// <summary>
        /// Any key other than Value, Font or Color is ignored here, which lets subclasses handle
        /// their own keys on the same object. A missing key keeps the current value.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propName in objectToLoadFrom.PropertyNames)
            {
                switch (propName)
                {
                    case nameof(Value):
                        Value = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propName);
                        break;
                    case nameof(Color):
                        Color = objectToLoadFrom.ReadAsColor(propName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Callers supply the text and font, and the color always starts as black. The constructor
        /// is internal, so derived types and instances outside the assembly cannot be created
        /// through it.
        /// </summary>
        internal StiTextItem(string defaultText, Font defaultFont)
        {
            Register(new StiTextComponent(defaultText));
            Register(new StiFontComponent(defaultFont));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
