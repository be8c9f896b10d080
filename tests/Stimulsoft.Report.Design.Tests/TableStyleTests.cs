using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design.Ribbon;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    using StiTableStyle = Stimulsoft.Report.Components.Table.StiTableStyle;

    public class TableStyleTests
    {
        private static StiTable NewTable(StiReport report)
        {
            var table = new StiTable(new RectangleD(0, 0, 8, 4)) { Name = "Table1", ColumnCount = 2, RowCount = 3, HeaderRowsCount = 1 };
            report.Pages[0].Components.Add(table);
            table.CreateCell();
            return table;
        }

        private static Color Back(StiComponent cell) => ((StiSolidBrush)((IStiBrush)cell).Brush).Color;

        /// <summary>
        /// A style of the table ribbon's gallery (the style its button carries, as the table tab applies it) colors the
        /// header and data cells; the .mrt keeps the style and the cells' colors; None takes the colors away.
        /// </summary>
        [Fact]
        public void AGalleryStyleColorsTheTableAndTheMrtKeepsIt()
        {
            var report = new StiReport();
            var table = NewTable(report);

            using (var ribbon = new StiTableRibbonUserControl())
                table.TableStyle = (StiTableStyle)ribbon.biButton3_2.Tag;

            Assert.Equal(StiTableStyle.Style32, table.TableStyle);
            var header = Back(table.Components[0]);
            var data = Back(table.Components[2]);
            Assert.Equal(Color.FromArgb(68, 114, 196).ToArgb(), header.ToArgb());
            Assert.NotEqual(header.ToArgb(), data.ToArgb());

            var loaded = new StiReport();
            loaded.LoadFromString(report.SaveToString());
            var loadedTable = (StiTable)loaded.GetComponentByName("Table1");
            Assert.Equal(StiTableStyle.Style32, loadedTable.TableStyle);
            Assert.Equal(data.ToArgb(), Back(loadedTable.Components[2]).ToArgb());

            table.TableStyle = StiTableStyle.None;
            table.ApplyStyleNone();
            Assert.All(table.Components.Cast<StiComponent>(), c => Assert.IsType<StiEmptyBrush>(((IStiBrush)c).Brush));
        }

        /// <summary>
        /// A cell converted to another kind (the table tool's "convert to") is replaced in its place, with its name and
        /// number.
        /// </summary>
        [Fact]
        public void ACellConvertedToAnImageKeepsItsPlaceAndName()
        {
            var table = NewTable(new StiReport());
            var cell = (IStiTableCell)table.Components[3];
            var name = table.Components[3].Name;

            cell.CellType = StiTablceCellType.Image;

            var image = Assert.IsType<StiTableCellImage>(table.Components[3]);
            Assert.Equal(name, image.Name);
            Assert.Equal(3, image.ID);
            Assert.Equal(6, table.Components.Count);
        }
    }
}
