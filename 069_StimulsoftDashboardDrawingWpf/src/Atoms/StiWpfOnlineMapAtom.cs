/*
 * Paints an online map element as a bitmap. MapData is computed lazily from the data table and the
 * element and then cached, and assigning a different data table clears that cache so the next
 * Paint recomputes it. Paint passes the size, map data, element key and a resize flag to
 * StiOnlineMapProvider, decodes the returned bytes into a BitmapImage and draws it over the atom's
 * location. Any exception during this is drawn as red message text instead. Render does nothing,
 * so all the work happens in Paint.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Helpers;
using System.Collections;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using System;
using System.Windows.Media.Imaging;
using System.IO;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    public class StiWpfOnlineMapAtom : StiWpfElementAtom
    {
        #region Fields
        /// <summary>
        /// Cached map data; null means it must be recalculated on the next read of MapData.
        /// </summary>
        private Hashtable mapData;
        #endregion

        #region Properties
        protected StiOnlineMapElement OnlineMapElement
        {
            get
            {
                return Element as StiOnlineMapElement;
            }
        }

        /// <summary>
        /// Pixel size of the atom's location, passed to the map provider when requesting the image.
        /// </summary>
        public System.Drawing.Size Size
        {
            get
            {
                return Location.Size.ToSize();
            }
        }

        internal Hashtable MapData
        {
            get
            {
                if (this.mapData == null)
                    this.mapData = StiOnlineMapHelper.CalculateMapData(this.DataTable, this.OnlineMapElement);

                return this.mapData;
            }
        }

        public override StiDataTable DataTable
        {
            get
            {
                return base.DataTable;
            }
            set
            {
                // Only a change of table clears the cache; assigning the same table keeps the
                // computed map data.
                if (DataTable != value)
                {
                    base.DataTable = value;
                    this.mapData = null;
                }
            }
        }
        #endregion

        #region Methods
        public override void Paint(DrawingContext dc)
        {
            // When the thumbnail helper returns true for the element's page, the map is not drawn
            // at all.
            if (StiDbsThumbnaiModelHelper.AllowPage(this.Element.Page))
                return;

            try
            {
                // The provider returns encoded image bytes; a null result draws nothing.
                var mapImage = StiOnlineMapProvider.GetImage(this.Element, Size, MapData, Element.Key, IsResizing());

                if (mapImage != null)
                {
                    var bitmapImage = new BitmapImage();
                    // StreamSource must be set between BeginInit and EndInit; EndInit performs the
                    // decoding.
                    bitmapImage.BeginInit();
                    bitmapImage.StreamSource = new MemoryStream(mapImage);
                    bitmapImage.EndInit();

                    dc.DrawImage(bitmapImage, this.Location.ToRectangle().ToRect());
                }
            }
            catch (Exception e)
            {
                // Errors from the provider or from decoding are shown as text in place of the map,
                // so Paint does not throw.
                this.PaintInError(dc, e);
            }
        }

        public override void Render()
        {
        }

        private void PaintInError(DrawingContext dc, Exception e)
        {
            // The font is scaled by the element's zoom and is disposed in the finally block even
            // if building the text throws.
            var font = StiElementConsts.DragDrop.Font.GetGdiFont(this.Element.Zoom);

            try
            {
                var formattedText = new FormattedText(e.Message, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(font.Name), font.Size, Brushes.Red, StiScale.Factor)
                {
                    TextAlignment = System.Windows.TextAlignment.Center
                };
                dc.DrawText(formattedText, new System.Windows.Point(this.Location.X, this.Location.Y));
            }
            finally
            {
                font?.Dispose();
            }
        }

        private bool IsResizing()
        {
            // A resize is reported only in the designer, and only while the current page's offset
            // rectangle is not empty.
            if (this.OnlineMapElement.IsDesigning)
                return !this.OnlineMapElement.Report.GetCurrentPage().OffsetRectangle.IsEmpty;

            return false;
        }
        #endregion

        public StiWpfOnlineMapAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
