/*
 * Carries one property-grid edit: the property name, its value, an optional font, brush or byte
 * buffer, and a delegate to call once the edit is applied. Each constructor fills the name, value
 * and delegate plus at most one payload, and the other payloads stay null.
 */
using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace ObtaFen.PropertyGrid
{
    public sealed class PropertyGridV2Details
    {
        public String PropName
        {
            get; set;
        }

        public Object Value
        {
            get; set;
        }

        public Font FontValue
        {
            get; set;
        }

        public StiBrush Brush
        {
            get; set;
        }

        public Byte[] BufferValue
        {
            get; set;
        }

        public PropertyGridV2UpdateDelegate Method { get; set; }

        /// <summary>
        /// Does nothing when no delegate was given.
        /// </summary>
        public void InvokeUpdate()
        {
            this.Method?.Invoke();
        }
        
        public PropertyGridV2Details(PropertyGridV2UpdateDelegate method, Object value, String propName)
        {
            this.Value = value;
            this.PropName = propName;
            this.Method = method;
            this.FontValue = null;
            this.Brush = null;
        }

        /// <summary>
        /// FontValue and Brush are not set here, but as unset auto-properties they are still null.
        /// </summary>
        public PropertyGridV2Details(PropertyGridV2UpdateDelegate method, Object value, String propName, Byte[] buffer)
        {
            this.Value = value;
            this.PropName = propName;
            this.BufferValue = buffer;
            this.Method = method;
        }

        public PropertyGridV2Details(PropertyGridV2UpdateDelegate method, Object value, String propName, Font font)
        {
            this.Value = value;
            this.PropName = propName;
            this.FontValue = font;
            this.Method = method;
            this.Brush = null;
        }

        public PropertyGridV2Details(PropertyGridV2UpdateDelegate method, Object value, String propName, StiBrush brush)
        {
            this.Value = value;
            this.PropName = propName;
            this.Brush = brush;
            this.Method = method;
            this.FontValue = null;
        }
    }
}
