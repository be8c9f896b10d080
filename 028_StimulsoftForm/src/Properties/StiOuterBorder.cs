/*
 * Holds an outer border's pen and four per-side draw flags as a value that outside code cannot
 * change, because every setter is private. Each With method clones the receiver, changes one or
 * more fields on the clone and returns it, leaving the receiver as it was. Saving writes the pen
 * and all four flags unconditionally and then deletes the type id entry. Loading walks whatever
 * property names the serialized object holds, assigns the ones it recognises and ignores the rest,
 * then calls the base loader. Equality and hashing both cover the pen and all four flags.
 */
using System;
using Stimulsoft.Form.Elements.Base;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Properties
{
    [Serializable]
    public class StiOuterBorder : StiFormObject, IEquatable<StiOuterBorder>
    {
        #region Methods.Serialize Overrides
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            // The type id is deleted only after the base save has run, so any type id entry that
            // the base call adds is removed; keep this order.
            objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);
            objectToSaveInto.WriteFormObject(nameof(Pen), Pen);
            objectToSaveInto.WriteBool(nameof(DrawLeft), DrawLeft);
            objectToSaveInto.WriteBool(nameof(DrawTop), DrawTop);
            objectToSaveInto.WriteBool(nameof(DrawRight), DrawRight);
            objectToSaveInto.WriteBool(nameof(DrawBottom), DrawBottom);
        }

        /// <summary>
        /// A property missing from the input keeps its current value. For an instance made by the
        /// private constructor, that is a null Pen and false for each flag. Unrecognised names fall
        /// through the switch without effect.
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
                    case nameof(DrawLeft):
                        DrawLeft = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(DrawTop):
                        DrawTop = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(DrawRight):
                        DrawRight = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(DrawBottom):
                        DrawBottom = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }
        #endregion

        #region Methods.Clone Overrides
        public override object Clone()
        {
            // The With methods assign private setters on the result, so they rely on this
            // returning a StiOuterBorder instance separate from the receiver.
            return (StiOuterBorder) base.Clone();
        }
        #endregion

        #region Methods.Equality Members
        public bool Equals(StiOuterBorder other)
        {
            // Pen's own Equals is called directly, so this instance's Pen must be non-null. The
            // four flags are compared one by one, and a null other gives false.
            return other != null && 
                Pen.Equals(other.Pen) && 
                DrawLeft == other.DrawLeft && 
                DrawTop == other.DrawTop && 
                DrawRight == other.DrawRight && 
                DrawBottom == other.DrawBottom;
        }

        public override bool Equals(object obj)
        {
            // An object that isn't a StiOuterBorder becomes null through the as cast and therefore
            // compares unequal.
            return Equals(obj as StiOuterBorder);
        }

        public override int GetHashCode()
        {
            // Combines the same five values that Equals compares. Equal borders hash alike as long
            // as StiPen's hash agrees with its Equals.
            return StiHashCode.Combine(Pen, DrawLeft, DrawTop, DrawRight, DrawBottom);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Only the constructor, loading and the With methods assign these properties.
        /// </summary>
        public StiPen Pen { get; private set; }

        public bool DrawLeft { get; private set; }

        public bool DrawTop { get; private set; }

        public bool DrawRight { get; private set; }

        public bool DrawBottom { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// The pen reference is stored on the clone as given, not copied.
        /// </summary>
        public StiOuterBorder WithPen(StiPen newPen)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.Pen = newPen;
            return mutatedPropertyValue;
        }

        public StiOuterBorder WithDrawLeft(bool newDrawLeft)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.DrawLeft = newDrawLeft;
            return mutatedPropertyValue;
        }

        public StiOuterBorder WithDrawTop(bool newDrawTop)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.DrawTop = newDrawTop;
            return mutatedPropertyValue;
        }

        public StiOuterBorder WithDrawRight(bool newDrawRight)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.DrawRight = newDrawRight;
            return mutatedPropertyValue;
        }

        public StiOuterBorder WithDrawBottom(bool newDrawBottom)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.DrawBottom = newDrawBottom;
            return mutatedPropertyValue;
        }

        /// <summary>
        /// Chained assignment gives all four flags the same value. For example,
        /// WithDrawAllBorders(false) on a border that draws only the top yields a border that draws
        /// no side, with the pen unchanged.
        /// </summary>
        public StiOuterBorder WithDrawAllBorders(bool newDrawAll)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.DrawRight = mutatedPropertyValue.DrawBottom = mutatedPropertyValue.DrawTop = mutatedPropertyValue.DrawLeft = newDrawAll;
            return mutatedPropertyValue;
        }

        /// <summary>
        /// Sets all four flags on a single clone instead of four chained clones. The arguments go
        /// in the order left, top, right, bottom.
        /// </summary>
        public StiOuterBorder WithDrawEach(bool newDrawLeft, bool newDrawTop, bool newDrawRight, bool newDrawBottom)
        {
            var mutatedPropertyValue = (StiOuterBorder) Clone();
            mutatedPropertyValue.DrawLeft = newDrawLeft;
            mutatedPropertyValue.DrawTop = newDrawTop;
            mutatedPropertyValue.DrawRight = newDrawRight;
            mutatedPropertyValue.DrawBottom = newDrawBottom;
            return mutatedPropertyValue;
        }
        #endregion

        #region Constructor(s)
        public StiOuterBorder(StiPen pen, bool drawLeft, bool drawTop, bool drawRight, bool drawBottom)
        {
            Pen = pen;
            DrawLeft = drawLeft;
            DrawTop = drawTop;
            DrawRight = drawRight;
            DrawBottom = drawBottom;
        }

        /// <summary>
        /// Leaves Pen null and every flag false until loading assigns them.
        /// </summary>
        private StiOuterBorder() { }
        #endregion
    }
}
