/*
 * Carries the four inputs a value painter needs: a type descriptor context, the value, a Graphics
 * surface and a target rectangle. The constructor fixes all four and the read-only properties
 * return them unchanged. Only the Graphics argument is checked; context and value may be null, and
 * bounds is a struct copied in.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.System.Drawing.Design
{
    public class PaintValueEventArgs : EventArgs
    {
        private ITypeDescriptorContext context;
        private object value;
        private Graphics graphics;
        private Rectangle bounds;

        public PaintValueEventArgs(ITypeDescriptorContext context, object value, Graphics graphics, Rectangle bounds)
        {
            // A null graphics fails here with ArgumentNullException naming "graphics", so the
            // Graphics property never hands a null surface to a handler.
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
            this.context = context;
            this.value = value;
            this.graphics = graphics;
            this.bounds = bounds;
        }

        public Rectangle Bounds
        {
            get
            {
                return bounds;
            }
        }
        public ITypeDescriptorContext Context
        {
            get
            {
                return context;
            }
        }
        public Graphics Graphics
        {
            get
            {
                return graphics;
            }
        }
        public object Value
        {
            get
            {
                return value;
            }
        }
    }
}
