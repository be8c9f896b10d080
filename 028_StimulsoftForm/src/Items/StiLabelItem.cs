/*
 * Adds label placement to a text item: alignment, vertical alignment and a decimal width, all kept
 * in one StiLabelPositionComponent. It also reports its font and text to a font collector. Save
 * and load wrap the StiTextItem versions: saving lets the base write text, font and color first,
 * and loading applies the placement keys before passing the object on to the base.
 */
using Stimulsoft.Form.Components;
using System.Drawing;
using Stimulsoft.Form.Serialization;
using Stimulsoft.Form.Fonts;

namespace Stimulsoft.Form.Items
{
    public sealed class StiLabelItem : StiTextItem, IStiUsedFonts
    {
        #region Properties
        public StiLabelAlignment Alignment
        {
            get
            {
                return Component<StiLabelPositionComponent>().Alignment;
            }
            set
            {
                Component<StiLabelPositionComponent>().Alignment = value;
            }
        }

        public StiVerticalAlignment VerticalAlignment
        {
            get
            {
                return Component<StiLabelPositionComponent>().VerticalAlignment;
            }
            set
            {
                Component<StiLabelPositionComponent>().VerticalAlignment = value;
            }
        }

        public decimal Width
        {
            get
            {
                return Component<StiLabelPositionComponent>().Width;
            }
            set
            {
                Component<StiLabelPositionComponent>().Width = value;
            }
        }
        #endregion

        #region IStiUsedFonts
        /// <summary>
        /// Passes the label's font together with its current text, which is the Value inherited
        /// from StiTextItem, so the collector receives the exact string drawn in that font.
        /// </summary>
        public void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            fontCollector.AddStaticFont(Font, Value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base save runs first and already removes the type-id entry, so only the three
        /// placement keys are added here.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.WriteEnum(nameof(Alignment), Alignment);
            objectToSaveInto.WriteEnum(nameof(VerticalAlignment), VerticalAlignment);
            objectToSaveInto.WriteDecimal(nameof(Width), Width);
        }

        /// <summary>
        /// Only the placement keys are matched here. Value, Font and Color fall through to
        /// base.LoadFromSerializedObject, which walks the same key list again.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propName in objectToLoadFrom.PropertyNames)
            {
                switch (propName)
                {
                    case nameof(Alignment):
                        Alignment = objectToLoadFrom.ReadAsEnum<StiLabelAlignment>(propName);
                        break;
                    case nameof(VerticalAlignment):
                        VerticalAlignment = objectToLoadFrom.ReadAsEnum<StiVerticalAlignment>(propName);
                        break;
                    case nameof(Width):
                        Width = objectToLoadFrom.ReadAsDecimal(propName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The base constructor registers text, font, color and parent components first, using 12
        /// pt bold Segoe UI, and the position component is added after them. The constructor is
        /// internal, so code outside the assembly cannot create labels directly.
        /// </summary>
        internal StiLabelItem(string defaultText) : base(defaultText, new Font(new FontFamily("Segoe UI"), 12f, FontStyle.Bold, GraphicsUnit.Point))
        {
            Register(new StiLabelPositionComponent(StiLabelAlignment.Top, StiVerticalAlignment.Center, 150));
        }
        #endregion
    }
}
