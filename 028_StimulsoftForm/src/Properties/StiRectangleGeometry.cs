/*
 * Describes a rectangle's position and size, with minimum and maximum size limits, as decimals.
 * CenterX, CenterY, BottomX and BottomY are cached fields recomputed by the X, Y, Width and Height
 * setters, so every write, including those in the constructor, in Load and in the With methods,
 * must go through those setters. Instances change through the With methods, which clone and set
 * one property, or through Load, and saving rounds each value to two decimals. Equality and
 * hashing cover the eight stored values, not the cached ones.
 */
using Stimulsoft.Form.Serialization;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Stimulsoft.Form.Properties
{
    [DebuggerDisplay("X = {" + nameof(X) + "}, Y = {" + nameof(Y) + "}, Width = {" + nameof(Width) + "}, Height = {" + nameof(Height) + "}, Min = ({" + nameof(MinWidth) + "}," + "{" + nameof(MinHeight) + "}), Max = ({" + nameof(MaxWidth) + "}," + "{" + nameof(MaxHeight) + "})")]
    public class StiRectangleGeometry : StiFormObject, IEquatable<StiRectangleGeometry>
    {
        /// <summary>
        /// Marked by a maximum width and height of -1 with every other field zero; it compares
        /// equal to any geometry that holds the same eight values.
        /// </summary>
        public static readonly StiRectangleGeometry Invalid = CreateInvalid();
        
        private decimal x;
        private decimal y;
        private decimal width;
        private decimal height;

        private decimal minWidth;
        private decimal minHeight;
        private decimal maxWidth;
        private decimal maxHeight;

        /// <summary>
        /// Derived caches: centerX = x + width / 2 and bottomX = x + width, so x 10 and width 30
        /// give centerX 25 and bottomX 40. Only the X and Width setters update them, and the Y pair
        /// follows y and height the same way.
        /// </summary>
        private decimal centerX;
        private decimal centerY;

        private decimal bottomX;
        private decimal bottomY;
        
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            objectToSaveInto.DeleteTypeId(StiFormObject.TypeIdPropertyName);

            // Values are rounded before writing, so a reloaded geometry can differ from the saved
            // one by up to half a hundredth in each field, and Equals, which compares exact
            // values, then reports the two as unequal.
            objectToSaveInto.WriteDecimal($"{nameof(X)}", Truncate(X));
            objectToSaveInto.WriteDecimal($"{nameof(Y)}", Truncate(Y));

            objectToSaveInto.WriteDecimal($"{nameof(Width)}", Truncate(Width));
            objectToSaveInto.WriteDecimal($"{nameof(Height)}", Truncate(Height));

            objectToSaveInto.WriteDecimal($"{nameof(MinWidth)}", Truncate(MinWidth));
            objectToSaveInto.WriteDecimal($"{nameof(MinHeight)}", Truncate(MinHeight));
            objectToSaveInto.WriteDecimal($"{nameof(MaxWidth)}", Truncate(MaxWidth));
            objectToSaveInto.WriteDecimal($"{nameof(MaxHeight)}", Truncate(MaxHeight));
        }

        /// <summary>
        /// Converts layout to an (almost) equal form that can be serialized.
        /// </summary>
        private static decimal Truncate(decimal number)
        {
            // Rounds to two places with midpoints going to even: 12.3456 gives 12.35, 1.005 gives
            // 1.00 and 1.015 gives 1.02. decimal.MaxValue, the default maximum, has no fraction
            // and passes through unchanged.
            return Math.Round(number, 2, MidpointRounding.ToEven);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Each value goes through its property setter, so the caches stay in sync whatever
            // order the names arrive in, negative sizes throw, and names that are missing keep the
            // current value.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case (nameof(X)):
                        X = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case (nameof(Y)):
                        Y = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case (nameof(Width)):
                        Width = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case (nameof(Height)):
                        Height = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;

                    case (nameof(MinWidth)):
                        MinWidth = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case (nameof(MinHeight)):
                        MinHeight = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case (nameof(MaxWidth)):
                        MaxWidth = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case (nameof(MaxHeight)):
                        MaxHeight = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone() => (StiRectangleGeometry)base.Clone();

        public bool Equals(StiRectangleGeometry other)
        {
            // Only the eight stored fields are compared; the cached center and bottom values
            // follow from them.
            return
                other != null &&
                x == other.x &&
                y == other.y &&
                width == other.width &&
                height == other.height &&
                minWidth == other.minWidth &&
                minHeight == other.minHeight &&
                maxWidth == other.maxWidth &&
                maxHeight == other.maxHeight;
        }

        public override bool Equals(object obj) => Equals(obj as StiRectangleGeometry);

        public override int GetHashCode()
        {
            return StiHashCode.Combine(x, y, width, height, minWidth, minHeight, maxWidth, maxHeight);
        }

        public decimal X
        {
            get => x;
            private set
            {
                x = value;
                // Uses the current width, so when X is set before Width, as the constructor does,
                // the cache is corrected once Width is set.
                bottomX = x + width;
                centerX = x + width / 2.0M;
            }
        }
        public decimal Y
        {
            get => y;
            private set
            {
                y = value;
                bottomY = y + height;
                centerY = y + height / 2.0M;
            }
        }

        public decimal Width
        {
            get => width;
            private set
            {
                // Zero is accepted; only a negative value throws, and it throws before any field
                // changes.
                CheckNonNegative(value);
                width = value;
                bottomX = x + width;
                centerX = x + width / 2.0M;
            }
        }
        public decimal Height
        {
            get => height;
            private set
            {
                CheckNonNegative(value);
                height = value;
                bottomY = y + height;
                centerY = y + height / 2.0M;
            }
        }
                
        public decimal MinWidth
        {
            get => minWidth;
            private set
            {
                CheckNonNegative(value);
                minWidth = value;
            }
        }
        public decimal MinHeight
        {
            get => minHeight;
            private set
            {
                CheckNonNegative(value);
                minHeight = value;
            }
        }
        public decimal MaxWidth
        {
            get => maxWidth;
            // Unlike the other size setters this one has no range check, so any value, negative
            // ones included, is stored.
            private set => maxWidth = value;
        }
        public decimal MaxHeight
        {
            get => maxHeight;
            private set => maxHeight = value;
        }

        public decimal CenterX => centerX;
        public decimal CenterY => centerY;

        public decimal BottomX => bottomX;
        public decimal BottomY => bottomY;

        /// <summary>
        /// Sets X on the object Clone returns and hands that back; each With method below follows
        /// the same pattern with its own property.
        /// </summary>
        public StiRectangleGeometry WithX(decimal newX)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.X = newX;
            return newRectangle;
        }
        
        public StiRectangleGeometry WithY(decimal newY)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.Y = newY;
            return newRectangle;
        }
        
        public StiRectangleGeometry WithWidth(decimal newWidth)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.Width = newWidth;
            return newRectangle;
        }
        
        public StiRectangleGeometry WithHeight(decimal newHeight)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.Height = newHeight;
            return newRectangle;
        }

        public StiRectangleGeometry WithMinWidth(decimal newMinWidth)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.MinWidth = newMinWidth;
            return newRectangle;
        }

        public StiRectangleGeometry WithMinHeight(decimal newMinHeight)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.MinHeight = newMinHeight;
            return newRectangle;
        }

        public StiRectangleGeometry WithMaxWidth(decimal newMaxWidth)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.MaxWidth = newMaxWidth;
            return newRectangle;
        }
        
        public StiRectangleGeometry WithMaxHeight(decimal newMaxHeight)
        {
            var newRectangle = (StiRectangleGeometry) this.Clone();
            newRectangle.MaxHeight = newMaxHeight;
            return newRectangle;
        }

        /// <summary>
        /// CallerMemberName fills in the property whose setter made the call, e.g. Width, so the
        /// exception names the offending property.
        /// </summary>
        private static void CheckNonNegative(decimal value, [CallerMemberName] string callerName = null)
        {
            if (value < 0.0M)
            {
                throw new ArgumentOutOfRangeException(nameof(value), $"{callerName} should be > 0.");
            }
        }

        private static StiRectangleGeometry CreateInvalid()
        {
            // Fields are assigned directly, bypassing the setters; the cached values stay zero,
            // which matches an x, y, width and height of zero.
            return new StiRectangleGeometry() { maxWidth = -1, maxHeight = -1 };
        }

        public override string ToString()
        {
            // Each value is printed in a column eight characters wide with three decimals.
            return $"{{ X = {X,8:F3}, Y = {Y,8:F3}, Width = {Width,8:F3}, Height = {Height,8:F3}, Min = ({MinWidth,8:F3},{MinHeight,8:F3}), Max = ({MaxWidth,8:F3},{MaxHeight,8:F3}) }}";
        }

        private StiRectangleGeometry(){}

        /// <summary>
        /// Position is set before size, and the Width and Height setters then refresh the caches.
        /// The limits default to zero and decimal.MaxValue, so the size is unbounded above.
        /// </summary>
        public StiRectangleGeometry(decimal x, decimal y, decimal width, decimal height)
        {
            X = x;
            Y = y;

            Width = width;
            Height = height;

            MinWidth = 0.0M;
            MinHeight = 0.0M;
            MaxWidth = decimal.MaxValue;
            MaxHeight = decimal.MaxValue;
        }
    }
}
