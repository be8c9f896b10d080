/*
 * Describes an inner border as a pen plus flags for drawing horizontal and vertical inner lines.
 * Setters are private, so a change goes through a With method: it clones via the base Clone and
 * sets one member on the copy, leaving the source untouched. Saving delegates to the base, removes
 * the type id the base wrote, and then writes the three members. Loading reads only the three
 * known names, skips any others, and then calls the base load. Equality and hashing both use
 * exactly the pen and the two flags.
 */
using System;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties
{
    public class StiInnerBorder : StiFormObject, IEquatable<StiInnerBorder>
    {
        #region Properties
        public StiPen Pen { get; private set; }
        public bool DrawHorizontal { get; private set; }
        public bool DrawVertical { get; private set; }
        #endregion

        #region IStiSerializable
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);

            // The base writes a type id, which is removed here. A reader therefore has to name the
            // type itself, as ReadAsSpecificFormObject<StiPen> does for Pen below.
            objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
            objectToSaveInto.WriteFormObject(nameof(Pen), Pen);
            objectToSaveInto.WriteBool(nameof(DrawHorizontal), DrawHorizontal);
            objectToSaveInto.WriteBool(nameof(DrawVertical), DrawVertical);
        }

        /// <summary>
        /// A member whose name is missing from the input keeps its current value. For an instance
        /// from the private constructor, that means a null Pen and false flags.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Pen):
                        Pen = objectToLoadFrom.ReadAsSpecificFormObject<StiPen>(propertyName);
                        break;
                    case nameof(DrawHorizontal):
                        DrawHorizontal = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(DrawVertical):
                        DrawVertical = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }

            // The base load runs after this class's own properties are read.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Each With method depends on this to get a separate instance before changing a member.
        /// </summary>
        public override object Clone()
        {
            return (StiInnerBorder) base.Clone();
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// A null other gives false; otherwise the pen and both flags must all match.
        /// </summary>
        public bool Equals(StiInnerBorder other)
        {
            return other != null &&
                   Pen.Equals(other.Pen) &&
                   DrawHorizontal == other.DrawHorizontal &&
                   DrawVertical == other.DrawVertical;

        }

        /// <summary>
        /// Any object that is not a StiInnerBorder becomes null through the as cast, so the result
        /// is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as StiInnerBorder);
        }

        public override int GetHashCode()
        {
            return StiHashCode.Combine(Pen, DrawHorizontal, DrawVertical);
        }
        #endregion

        #region .with methods
        public StiInnerBorder WithPen(StiPen newPen)
        {
            var result = (StiInnerBorder) Clone();
            result.Pen = newPen;
            return result;
        }

        public StiInnerBorder WithDrawHorizontal(bool newDrawHorizontal)
        {
            var result = (StiInnerBorder)Clone();
            result.DrawHorizontal = newDrawHorizontal;
            return result;
        }

        public StiInnerBorder WithDrawVertical(bool newDrawVertical)
        {
            var result = (StiInnerBorder)Clone();
            result.DrawVertical = newDrawVertical;
            return result;
        }

        /// <summary>
        /// Sets both flags to the same value. For example, WithDrawAllBorders(true) on (pen, false,
        /// true) yields (pen, true, true).
        /// </summary>
        public StiInnerBorder WithDrawAllBorders(bool newAllBordersState)
        {
            var result = (StiInnerBorder)Clone();
            result.DrawHorizontal = result.DrawVertical = newAllBordersState;
            return result;
        }
        #endregion

        public StiInnerBorder(StiPen pen, bool drawHorizontal, bool drawVertical)
        {
            Pen = pen;
            DrawHorizontal = drawHorizontal;
            DrawVertical = drawVertical;
        }

        /// <summary>
        /// Leaves Pen null and both flags false; only code inside this class can call it.
        /// </summary>
        private StiInnerBorder()
        {
        }
    }
}
