/*
 * Describes a static text block. Its name, border, HTML text and horizontal alignment are
 * serialized, while Font, Text and TextString are internal accessors that the serialization
 * methods never write or read. The text values and the alignment all live in one
 * StiTextElementComponent, the border is a child item loaded in place, and the font lives in its
 * own component.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Serialization;
using System.Drawing;

namespace Stimulsoft.Form.Items.Elements
{
    public sealed class StiTextElement : StiFormElement
    {
        #region Properties.Serialization
        /// <summary>
        /// Writes the base data, then four entries. Font, Text and TextString are not saved, so
        /// after a load they keep their constructor values unless other code sets them.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteFormObject(nameof(Border), Border);
            objectToSaveInto.WriteString(nameof(HtmlTextString), HtmlTextString);
            objectToSaveInto.WriteEnum<StiTextHorAlignment>(nameof(TextHorizontalAlignment), TextHorizontalAlignment);
        }

        /// <summary>
        /// Matches stored names against the four saved properties and skips any other name. The
        /// base class reads the input last.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var property in objectToLoadFrom.PropertyNames)
            {
                switch (property)
                {
                    case nameof(Name):
                        Name = objectToLoadFrom.ReadAsString(property);
                        break;

                    case nameof(Border):
                        // Border has no setter, so the stored border is loaded into the child item
                        // registered in the constructor.
                        var border = objectToLoadFrom.ReadAsSerializedObject(property);
                        Border.LoadFromSerializedObject(border);
                        break;

                    case nameof(HtmlTextString):
                        HtmlTextString = objectToLoadFrom.ReadAsString(property);
                        break;

                    case nameof(TextHorizontalAlignment):
                        TextHorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiTextHorAlignment>(property);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return Component<StiNameComponent>().Name;
            }
            set
            {
                Component<StiNameComponent>().Name = value;
            }
        }

        public StiBorderItem Border
        {
            get
            {
                return Component<StiItemComponent<StiBorderItem>>().Child;
            }
        }

        /// <summary>
        /// HtmlTextString, TextHorizontalAlignment, Text and TextString all read and write the same
        /// StiTextElementComponent.
        /// </summary>
        public string HtmlTextString
        {
            get
            {
                return Component<StiTextElementComponent>().HtmlTextString;
            }
            set
            {
                Component<StiTextElementComponent>().HtmlTextString = value;
            }
        }

        public StiTextHorAlignment TextHorizontalAlignment
        {
            get
            {
                return Component<StiTextElementComponent>().Alignment;
            }
            set
            {
                Component<StiTextElementComponent>().Alignment = value;
            }
        }

        /// <summary>
        /// Internal and never serialized by this class; the font is kept in a StiFontComponent.
        /// </summary>
        internal Font Font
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

        internal string Text
        {
            get
            {
                return Component<StiTextElementComponent>().Text;
            }
            set
            {
                Component<StiTextElementComponent>().Text = value;
            }
        }

        internal string TextString
        {
            get
            {
                return Component<StiTextElementComponent>().String;
            }
            set
            {
                Component<StiTextElementComponent>().String = value;
            }
        }
        #endregion

        #region Ctor
        public StiTextElement() : base()
        {
            Register(new StiNameComponent("Text"));
            // The border defaults to light gray, width 1 and a solid pen, with
            // StiBorderSides.None, so no side is enabled.
            Register(new StiItemComponent<StiBorderItem>(this, new StiBorderItem(Color.LightGray, 1, StiPenStyle.Solid, StiBorderSides.None)));
            // The text component starts with three empty strings and left alignment. Which string
            // maps to which property is decided by that component's constructor.
            Register(new StiTextElementComponent(string.Empty, string.Empty, string.Empty, StiTextHorAlignment.Left));

            // The same Segoe UI 10-point default as the text box. The FontFamily constructor
            // throws ArgumentException if that family is not installed.
            var font = new Font(new FontFamily("Segoe UI"), 10, FontStyle.Regular, GraphicsUnit.Point);
            Register(new StiFontComponent(font));
        }
        #endregion
    }
}
