/*
 * Shows a dashboard image element. It applies the element's style when the style name changes, and
 * hands animated GIF data to a PictureBox instead of painting it. CreateChild detects the GIF case
 * and sets a flag that OnPaint and OnSizeChanged both read. Painting then draws only progress, and
 * resizing places the PictureBox using the image atom's layout.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Elements.Image
{
    internal class StiImageElementControl : StiSimpleAtomElementControl
    {
        #region Fields

        private bool isGif;

        #endregion

        #region Methods.SimpleAtom

        /// <summary>
        /// Holds the last style name applied, so CreateChild restyles only when the parsed name
        /// differs; blank names are never applied.
        /// </summary>
        private string oldStyleName;

        public override void CreateChild()
        {
            base.CreateChild();

            var styleName = GetStyleName();
            if (!string.IsNullOrWhiteSpace(styleName) && oldStyleName != styleName)
            {
                RefreshStyle(styleName);
                oldStyleName = styleName;
            }

            var image = ((StiImageAtom)Atom).GetImageObject();

            if (image is byte[] data && StiImageHelper.IsGif(data))
            {
                isGif = true;

                // The stream stays open because Image.FromStream needs it for as long as the image
                // is in use.
                var memoryStream = new MemoryStream(data);

                Child = new PictureBox
                {
                    Image = System.Drawing.Image.FromStream(memoryStream),
                    SizeMode = PictureBoxSizeMode.StretchImage
                };

                Controls.Add(Child);
            }
        }

        private void RefreshStyle(string styleName)
        {
            // Nothing is applied when the element has no report or the report has no style with
            // that name.
            if ((Element as StiComponent).Report != null)
            {
                var style = (Element as StiComponent).Report.Styles[styleName];
                if (style != null)
                    style.SetStyleToComponent(Element as StiComponent);
            }
        }

        private string GetStyleName()
        {
            var component = Element as StiComponent;
            // The Style expression is parsed against the component, with ComponentStyle as the
            // fallback value.
            return StiAppParser.ParseStringExpressionOrDefault(component, "Style", component.ComponentStyle, true);
        }

        #endregion

        #region Events

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            try
            {
                (Element as StiComponent).InvokeClick(Element, e);
            }
            catch
            {
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (isGif)
            {
                // In the GIF case the PictureBox draws the image, so only progress is painted and
                // base painting is skipped.
                PaintProgress(e.Graphics);
                return;
            }

            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (isGif)
            {
                var pictureBox = Child as PictureBox;
                var element = Element as StiImageElement;
                var size = new RectangleD(0, 0, Width, Height);

                // The layout is computed from the control's full size and the GIF's own size, then
                // applied to the PictureBox.
                var bounds = StiImageAtom
                    .GetLayout(element, size, pictureBox.Image.Size)
                    .ToRectangle();

                pictureBox.Location = new Point(bounds.X, bounds.Y);
                pictureBox.Width = bounds.Width;
                pictureBox.Height = bounds.Height;
            }
        }

        #endregion

        #region Methods

        public StiImageElementControl(IStiElement element) : base(element)
        {
        }

        #endregion
    }
}
