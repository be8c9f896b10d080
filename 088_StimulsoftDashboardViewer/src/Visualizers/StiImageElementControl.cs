/*
 * Displays a dashboard image element, and when the atom's image data is GIF bytes it hands drawing
 * to a stretched PictureBox child instead of painting the atom. CreateChild detects the GIF and
 * creates the child. OnPaint then paints only progress. OnSizeChanged places the child at the
 * layout StiImageAtom computes from the element, the control size and the image size.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    internal class StiImageElementControl : StiSimpleAtomElementControl
    {
        #region Fields
        /// <summary>
        /// Set only in CreateChild; when true, OnSizeChanged assumes Child is a PictureBox holding
        /// an image.
        /// </summary>
        private bool isGif = false;
        #endregion

        #region Methods
        public override void CreateChild()
        {
            base.CreateChild();

            // Image objects that are not byte arrays, or not GIF bytes, keep the base child and
            // leave isGif false.
            var image = ((StiImageAtom)this.Atom).GetImageObject();
            var imageArr = image as byte[];
            if (imageArr != null && StiImageHelper.IsGif(imageArr))
            {
                this.isGif = true;
                // The stream stays open because Image.FromStream needs its stream for the lifetime
                // of the image.
                var ms = new MemoryStream(imageArr);

                var pBox = new PictureBox
                {
                    Image = Image.FromStream(ms),
                    SizeMode = PictureBoxSizeMode.StretchImage
                };

                this.Child = pBox;
                this.Controls.Add(this.Child);
            }
        }
        #endregion

        #region Handlers
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.isGif)
            {
                // The PictureBox child draws the GIF, so the base atom painting is skipped.
                this.PaintProgress(e.Graphics);
                return;
            }
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (this.isGif)
            {
                var pBox = this.Child as PictureBox;
                var img = this.Element as StiImageElement;
                var rect = new RectangleD(0, 0, this.Width, this.Height);
                // The PictureBox takes this rectangle's position and size, and StretchImage fills
                // it.
                var layout = StiImageAtom.GetLayout(img, rect, pBox.Image.Size).ToRectangle();
                pBox.Location = new Point(layout.X, layout.Y);
                pBox.Width = layout.Width;
                pBox.Height = layout.Height;
            }
        }
        #endregion

        public StiImageElementControl(IStiElement element) : base(element)
        {
        }
    }
}
