#region Using directives
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// A table style of the report: the backs of the header, data and footer rows of a table and the color
    /// of its grid.
    /// </summary>
    public class StiTableStyle : StiBaseStyle
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyColor("HeaderColor", HeaderColor);
            jObject.AddPropertyColor("FooterColor", FooterColor);
            jObject.AddPropertyColor("DataColor", DataColor);
            jObject.AddPropertyColor("GridColor", GridColor);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "HeaderColor":
                        this.HeaderColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "FooterColor":
                        this.FooterColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "DataColor":
                        this.DataColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "GridColor":
                        this.GridColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        [StiSerializable]
        public Color HeaderColor { get; set; } = Color.FromArgb(68, 114, 196);

        [StiSerializable]
        public Color FooterColor { get; set; } = Color.FromArgb(68, 114, 196);

        [StiSerializable]
        public Color DataColor { get; set; } = Color.White;

        [StiSerializable]
        public Color GridColor { get; set; } = Color.FromArgb(142, 169, 219);
        #endregion

        #region Methods
        /// <summary>
        /// Takes the backs of the table's first header row, first data row and last footer row and the color
        /// of its cells' borders.
        /// </summary>
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
            var table = component as StiTable;
            if (table == null) return;

            var rows = GetRows(table);
            if (rows.Length == 0) return;

            if ((styleElements & StiStyleElements.Brush) > 0)
            {
                if (table.HeaderRowsCount > 0)
                    this.HeaderColor = StiBrush.ToColor(rows[0][0].Brush);

                if (table.FooterRowsCount > 0)
                    this.FooterColor = StiBrush.ToColor(rows[rows.Length - 1][0].Brush);

                if (table.HeaderRowsCount < rows.Length - table.FooterRowsCount)
                    this.DataColor = StiBrush.ToColor(rows[table.HeaderRowsCount][0].Brush);
            }

            if ((styleElements & StiStyleElements.Border) > 0 && rows[0][0].Border != null)
                this.GridColor = rows[0][0].Border.Color;
        }

        /// <summary>
        /// Gives the cells of the table's header rows, data rows and footer rows their backs and the cells'
        /// borders the grid color.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var table = component as StiTable;
            if (table == null) return;

            var rows = GetRows(table);
            for (var index = 0; index < rows.Length; index++)
            {
                var color = index < table.HeaderRowsCount
                    ? HeaderColor
                    : index >= rows.Length - table.FooterRowsCount ? FooterColor : DataColor;

                foreach (var cell in rows[index])
                {
                    cell.Brush = new StiSolidBrush(color);
                    if (cell.Border != null)
                    {
                        cell.Border = (StiBorder)cell.Border.Clone();
                        cell.Border.Color = GridColor;
                    }
                }
            }
        }

        /// <summary>
        /// The cells of the table, row by row from the top.
        /// </summary>
        private static StiTableCell[][] GetRows(StiTable table)
        {
            var cells = table.Components.Cast<StiComponent>().OfType<StiTableCell>().ToList();
            return table.GetRowTops()
                .Select(top => cells.Where(c => c.Top == top).OrderBy(c => c.Left).ToArray())
                .Where(row => row.Length > 0)
                .ToArray();
        }

        /// <summary>
        /// Draws a preview of the style: a header, data and footer band in its colors.
        /// </summary>
        /// <summary>
        /// Draws the tile of the style in a gallery: a header row, three data rows and a footer row of a grid of four
        /// columns in its colors.
        /// </summary>
        public void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var rowHeight = System.Math.Max(1, rect.Height / 5);
            var columnWidth = System.Math.Max(1, rect.Width / 4);
            using (var brush = new SolidBrush(DataColor))
                g.FillRectangle(brush, rect);

            using (var brush = new SolidBrush(HeaderColor))
                g.FillRectangle(brush, rect.X, rect.Y, rect.Width, rowHeight);

            using (var brush = new SolidBrush(FooterColor))
                g.FillRectangle(brush, rect.X, rect.Y + 4 * rowHeight, rect.Width, rect.Height - 4 * rowHeight);

            using (var pen = new Pen(GridColor))
            {
                for (var row = 1; row < 5; row++)
                    g.DrawLine(pen, rect.X, rect.Y + row * rowHeight, rect.Right, rect.Y + row * rowHeight);

                for (var column = 1; column < 4; column++)
                    g.DrawLine(pen, rect.X + column * columnWidth, rect.Y, rect.X + column * columnWidth, rect.Bottom);

                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }

        public override void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            var height = rect.Height / 4;
            using (var brush = new SolidBrush(DataColor))
                g.FillRectangle(brush, rect);

            using (var brush = new SolidBrush(HeaderColor))
                g.FillRectangle(brush, rect.X, rect.Y, rect.Width, height);

            using (var brush = new SolidBrush(FooterColor))
                g.FillRectangle(brush, rect.X, rect.Bottom - height, rect.Width, height);

            using (var pen = new Pen(GridColor))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, Brushes.Black, rect, format);
            }
        }
        #endregion

        #region this
        public StiTableStyle() : this(string.Empty)
        {
        }

        public StiTableStyle(string name) : base(name)
        {
        }
        #endregion
    }
}
