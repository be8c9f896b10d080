/*
 * Holds a pen's color, dash style and width as an immutable value: setters are private, and each
 * With method sets one property on the object Clone returns and hands that back. Saving writes the
 * base data, calls DeleteTypeId with StiFormObject.TypeIdPropertyName, then writes the three
 * properties under their names. Loading reads them back by name before passing the same serialized
 * object to the base class. Equality and hashing use all three properties.
 */
using Stimulsoft.Form.Serialization;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Stimulsoft.Form.Properties
{
    /// <summary>
    /// Represents pen (color, style (solid, dashed...), width).
    /// </summary>
    [DebuggerDisplay("{" + nameof(Color) + "}, {" + nameof(Style) + "}, {" + nameof(Width) + "}")]
    public class StiPen : StiFormObject, IEquatable<StiPen>
    {
        private decimal width;

        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);

            objectToSaveInto.WriteColor($"{nameof(Color)}", Color);
            objectToSaveInto.WriteEnum($"{nameof(Style)}", Style);
            objectToSaveInto.WriteDecimal($"{nameof(Width)}", Width);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Names other than the three are ignored, and a missing name leaves that property as
            // it was; Width still passes through its setter here.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case (nameof(Color)):
                        Color = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case (nameof(Style)):
                        Style = objectToLoadFrom.ReadAsEnum<StiPenStyle>(propertyName);
                        break;
                    case (nameof(Width)):
                        Width = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone() => (StiPen)base.Clone();

        public bool Equals(StiPen other)
        {
            // StiPen declares no == operator, so this null test compares references.
            return
                other != null &&
                Color == other.Color &&
                Style == other.Style &&
                Width == other.Width;
        }

        public override bool Equals(object obj) => Equals(obj as StiPen);

        public override int GetHashCode()
        {
            return StiHashCode.Combine(Color, Style, Width);
        }

        public static readonly StiPen DimGraySolid = new StiPen(Color.DimGray, StiPenStyle.Solid, 1.0M);

        public Color Color { get; private set; }
        public StiPenStyle Style { get; private set; }
        public decimal Width
        {
            get => width;
            // Width goes through Clamp with a lower bound of zero, and this applies equally to the
            // constructor, WithWidth and Load.
            private set => width = value.Clamp(0.0M, decimal.MaxValue);
        }

        /// <summary>
        /// Sets the color on the object Clone returns rather than on this pen; the private setter
        /// is reachable because this code is inside the class.
        /// </summary>
        public StiPen WithColor(Color newColor)
        {
            var newPen = (StiPen) Clone();
            newPen.Color = newColor;

            return newPen;
        }
        
        public StiPen WithStyle(StiPenStyle newStyle)
        {
            var newPen = (StiPen) Clone();
            newPen.Style = newStyle;

            return newPen;
        }
        
        public StiPen WithWidth(decimal newWidth)
        {
            var newPen = (StiPen) Clone();
            newPen.Width = newWidth;

            return newPen;
        }

        public StiPen(Color color, StiPenStyle style, decimal width)
        {
            Color = color;
            Style = style;
            Width = width;
        }

        private StiPen(){}
    }
}
