/*
 * Represents a piece of label text whose content is an expression held in
 * StiCalculatedStringComponent, together with font, foreground and background colors, and
 * horizontal and vertical alignment. Value returns the evaluated result once one exists and falls
 * back to the raw expression otherwise. Save and load store the expression under the key "Value",
 * so a round trip keeps the source expression rather than any evaluated result.
 */
using System.Drawing;
using Stimulsoft.Form.Serialization;

using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    public sealed class StiLabelElementTextItem : StiFormItem
    {
        #region Properties
        public string Expression
        {
            get
            {
                return Component<StiCalculatedStringComponent>().Expression;
            }
            set
            {
                Component<StiCalculatedStringComponent>().Expression = value;
            }
        }

        /// <summary>
        /// Read-only and never serialized here; it comes straight from the calculated-string
        /// component.
        /// </summary>
        public int EvaluationOrder
        {
            get
            {
                return Component<StiCalculatedStringComponent>().EvaluationOrder;
            }
        }

        /// <summary>
        /// Falls back to the raw text until the component reports a value. For example, with
        /// Expression "Total" and HasValue false, this returns "Total"; once HasValue is true, it
        /// returns the component's Value instead.
        /// </summary>
        public string Value
        {
            get
            {
                var calc = Component<StiCalculatedStringComponent>();
                if (!calc.HasValue) return calc.Expression;
                return calc.Value;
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

        public Color BackgroundColor
        {
            get
            {
                return Component<StiBackgroundColorComponent>().Color;
            }
            set
            {
                Component<StiBackgroundColorComponent>().Color = value;
            }
        }

        public StiHorizontalAlignment HorizontalAlignment
        {
            get
            {
                return Component<StiHorizontalAlignmentComponent>().Value;
            }
            set
            {
                Component<StiHorizontalAlignmentComponent>().Value = value;
            }
        }

        public StiVerticalAlignment VerticalAlignment
        {
            get
            {
                return Component<StiVerticalAlignmentComponent>().Value;
            }
            set
            {
                Component<StiVerticalAlignmentComponent>().Value = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The key is nameof(Value), but the stored content is Expression. The evaluated result is
        /// therefore never persisted, and it must be produced again after loading.
        /// </summary>
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            objectToSaveInto.WriteString(nameof(Value), Expression);
            objectToSaveInto.WriteFont(nameof(Font), Font);
            objectToSaveInto.WriteColor(nameof(Color), Color);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WriteEnum(nameof(HorizontalAlignment), HorizontalAlignment);
            objectToSaveInto.WriteEnum(nameof(VerticalAlignment), VerticalAlignment);
        }

        /// <summary>
        /// The "Value" key is read back into Expression, which mirrors Save. Assigning it to Value
        /// would not compile because Value has no setter. The item's own keys are applied before
        /// the base loader runs on the same object.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propName in objectToLoadFrom.PropertyNames)
            {
                switch (propName)
                {
                    case nameof(Value):
                        Expression = objectToLoadFrom.ReadAsString(propName);
                        break;
                    case nameof(Font):
                        Font = objectToLoadFrom.ReadAsFont(propName);
                        break;
                    case nameof(Color):
                        Color = objectToLoadFrom.ReadAsColor(propName);
                        break;
                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propName);
                        break;
                    case nameof(HorizontalAlignment):
                        HorizontalAlignment = objectToLoadFrom.ReadAsEnum<StiHorizontalAlignment>(propName);
                        break;
                    case nameof(VerticalAlignment):
                        VerticalAlignment = objectToLoadFrom.ReadAsEnum<StiVerticalAlignment>(propName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Callers pick the font and background color. The expression component starts with no
        /// arguments, the foreground is black, and the alignment is left and top.
        /// </summary>
        internal StiLabelElementTextItem(Font defaultFont, Color defaultBackgroundColor)
        {
            Register(new StiCalculatedStringComponent());
            Register(new StiFontComponent(defaultFont));
            Register(new StiForegroundColorComponent(Color.Black));
            Register(new StiBackgroundColorComponent(defaultBackgroundColor));
            Register(new StiHorizontalAlignmentComponent(StiHorizontalAlignment.Left));
            Register(new StiVerticalAlignmentComponent(StiVerticalAlignment.Top));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
