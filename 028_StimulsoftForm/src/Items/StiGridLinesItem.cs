/*
 * Describes table grid lines as a pen (color, width, style) plus a StiGridLines flags value that
 * selects which directions to draw, each kept in a registered component. On save, the type id
 * entry written by the base is removed, the three pen settings are grouped into one StiPen stored
 * under "Pen", and the two directions are written as booleans. On load, those values are collected
 * first and applied only after the base loader has run. DrawHorizontal and DrawVertical are
 * read-only views of Lines.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;
using System.Drawing;

namespace Stimulsoft.Form.Items
{
    public sealed class StiGridLinesItem : StiFormItem
    {
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            // Deletes the type id entry that the base save just wrote, so the stored object has no
            // entry under TypeIdPropertyName.
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);
            var pen =  new StiPen(PenColor, PenStyle, PenWidth);
            
            objectToSaveInto.WriteFormObject("Pen", pen);
            objectToSaveInto.WriteBool  (nameof(DrawHorizontal),         DrawHorizontal);
            objectToSaveInto.WriteBool  (nameof(DrawVertical),           DrawVertical);
        }

        /// <summary>
        /// Nullable flags distinguish a key that is absent from one stored as false, so only
        /// directions actually present change Lines.
        /// </summary>
        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            StiPen pen = null;
            bool? horizontal = null;
            bool? vertical   = null;

            foreach (var key in objectToLoadFrom.PropertyNames)
            {
                switch (key)
                {
                    case "Pen":
                        pen = objectToLoadFrom.ReadAsSpecificFormObject<StiPen>(key);
                        break;
                    
                    case nameof(DrawHorizontal):
                        horizontal = objectToLoadFrom.ReadAsBool(key);
                        break;
                    
                    case nameof(DrawVertical):
                        vertical = objectToLoadFrom.ReadAsBool(key);
                        break;
                }
            }
            
            base.LoadFromSerializedObject(objectToLoadFrom);

            // With no "Pen" entry, all three pen settings keep their current values.
            if (pen != null)
            {
                PenColor = pen.Color;
                PenStyle = pen.Style;
                PenWidth = pen.Width;
            }

            // Each flag changes only its own bit: with Lines = Horizontal | Vertical and a stored
            // DrawHorizontal of false, Lines becomes Vertical.
            if (horizontal.HasValue)
            {
                SetLineFlag(StiGridLines.Horizontal, horizontal.Value);
            }

            if (vertical.HasValue)
                SetLineFlag(StiGridLines.Vertical, vertical.Value);
        }

        /// <summary>
        /// OR sets the bit and AND with its complement clears it, leaving every other flag in Lines
        /// as it was.
        /// </summary>
        private void SetLineFlag(StiGridLines line, bool value)
        {
            Lines = value
                ? Lines | line
                : Lines & ~line;
        }
        
        public Color  PenColor
        {
            get => Component<StiForegroundColorComponent>().Color;
            set => Component<StiForegroundColorComponent>().Color = value;
        }

        public decimal PenWidth
        {
            get => Component<StiClampedValueComponent<decimal>>().Value;
            set => Component<StiClampedValueComponent<decimal>>().Value = value;
        }
      
        public StiPenStyle PenStyle
        {
            get => Component<StiPenStyleComponent>().Value;
            set => Component<StiPenStyleComponent>().Value = value;
        }

        public StiGridLines Lines
        {
            get => Component<StiGridLinesComponent>().Value;
            set => Component<StiGridLinesComponent>().Value = value;
        }

        /// <summary>
        /// There is no setter; change the drawn directions through Lines.
        /// </summary>
        public bool DrawHorizontal
        {
            get => Lines.HasFlag(StiGridLines.Horizontal);
        }

        public bool DrawVertical
        {
            get => Lines.HasFlag(StiGridLines.Vertical);
        }

        internal StiGridLinesItem(Color defaultPenColor, decimal defaultPenWidth, StiPenStyle defaultPenStyle, StiGridLines defaultLines)
        {
            decimal minPenWidth = 0;
            // All 96 integer bits set with scale 0 give decimal.MaxValue, so in practice only the
            // lower bound of 0 limits the width.
            decimal maxPenWidth = new decimal(-1, -1, -1, false, 0);
            
            Register(new StiForegroundColorComponent(defaultPenColor));
            Register(new StiClampedValueComponent<decimal>(minPenWidth, maxPenWidth, defaultPenWidth));
            Register(new StiPenStyleComponent(defaultPenStyle));
            Register(new StiGridLinesComponent(defaultLines));
            Register(new StiParentComponent());
        }
    }
}
