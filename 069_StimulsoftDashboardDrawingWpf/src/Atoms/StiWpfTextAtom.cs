using System;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    /// <summary>
    /// The text of a text element in WPF: 016's StiTextAtom renders it and draws it into a picture at twice
    /// the size, drawn over the location.
    /// </summary>
    public class StiWpfTextAtom : StiWpfElementAtom
    {
        #region Fields
        private StiTextAtom atom;
        #endregion

        #region Methods
        public override void Render()
        {
            atom = new StiTextAtom(Element, new RectangleD(0, 0, Location.Width, Location.Height), DataTable);
            atom.Render();
        }

        public override void Paint(DrawingContext dc)
        {
            if (atom == null) return;

            const float scale = 2f;
            var rect = Location.ToRectangleF();
            var width = (int)Math.Ceiling(rect.Width * scale);
            var height = (int)Math.Ceiling(rect.Height * scale);
            if (width < 1 || height < 1) return;

            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.ScaleTransform(scale, scale);
                    atom.Paint(g);
                }

                dc.DrawImage(StiWpfImageHelper.GetImageSource(bitmap), new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
            }
        }
        #endregion

        public StiWpfTextAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
