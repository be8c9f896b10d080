/*
 * Bundles an image, an invoke handler and a tooltip for one UI item attached to a property value.
 * The constructor rejects a null image or handler, so Image and InvokeHandler are non-null unless
 * a subclass overrides them. Every getter and Reset is virtual and may be overridden.
 */
using System;
using System.Drawing;

namespace Stimulsoft.System.Drawing.Design
{
    public class PropertyValueUIItem
    {
        private Image uiItemImage;
        private PropertyValueUIItemInvokeHandler handler;
        private string tooltip;

        public PropertyValueUIItem(Image uiItemImage, PropertyValueUIItemInvokeHandler handler, string tooltip)
        {
            if (uiItemImage == null)
            {
                throw new ArgumentNullException("uiItemImage");
            }
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            this.uiItemImage = uiItemImage;
            this.handler = handler;
            // Unlike the image and handler, tooltip is not checked, so ToolTip may return null.
            this.tooltip = tooltip;
        }

        public virtual Image Image
        {
            get
            {
                return uiItemImage;
            }
        }
        public virtual PropertyValueUIItemInvokeHandler InvokeHandler
        {
            get
            {
                return handler;
            }
        }
        public virtual string ToolTip
        {
            get
            {
                return tooltip;
            }
        }

        /// <summary>
        /// Reset has an empty body in this class; any reset behaviour comes from an override.
        /// </summary>
        public virtual void Reset()
        {
        }
    }
}
