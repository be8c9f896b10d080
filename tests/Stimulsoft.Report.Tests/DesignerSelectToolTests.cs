using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    /// <summary>
    /// The rules the V2 designer's select tool rests on: the selection frame, and the move or resize that ends a drag.
    /// </summary>
    public class DesignerSelectToolTests
    {
        private static StiPage PageWithBandAndText(out StiDataBand band, out StiText inBand, out StiText alone)
        {
            var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            var page = report.Pages[0];
            band = new StiDataBand(new RectangleD(0, 0, 500, 100)) { Name = "DataBand1" };
            inBand = new StiText(new RectangleD(10, 10, 50, 20)) { Name = "InBand" };
            band.Components.Add(inBand);
            alone = new StiText(new RectangleD(300, 200, 50, 20)) { Name = "Alone" };
            page.Components.Add(band);
            page.Components.Add(alone);
            return page;
        }

        [Fact]
        public void SelectionFrameTakesABandOnlyWhenItHoldsItWholly()
        {
            var page = PageWithBandAndText(out var band, out var inBand, out var alone);

            // Without Shift: a frame over a part of the band selects its component, not the band.
            page.SelectInRectangleCheckBands(new RectangleD(0, 0, 100, 50));
            Assert.Equal(new[] { "InBand" }, page.GetSelectedComponents().Cast<StiComponent>().Select(c => c.Name).ToArray());

            // With Shift: the band that the frame meets is selected too.
            page.ResetSelection();
            page.SelectInRectangle(new RectangleD(0, 0, 100, 50));
            Assert.True(band.IsSelected && inBand.IsSelected && !alone.IsSelected);

            // A frame round the whole band selects it in either way.
            page.ResetSelection();
            page.SelectInRectangleCheckBands(new RectangleD(-5, -5, 510, 110));
            Assert.True(band.IsSelected && !alone.IsSelected);
        }

        [Fact]
        public void DragEndMovesAndSizesTheSelectionOnceAndLeavesLockedComponents()
        {
            var page = PageWithBandAndText(out var band, out var inBand, out var alone);
            band.Select();
            inBand.Select();
            alone.Select();
            alone.Locked = true;

            page.ChangePosition(new RectangleD(20, 30, 5, -10));

            Assert.Equal(new RectangleD(20, 30, 505, 90), band.ClientRectangle);
            // The child moves with its selected band: its own rectangle in the band stays.
            Assert.Equal(new RectangleD(10, 10, 50, 20), inBand.ClientRectangle);
            Assert.Equal(new RectangleD(300, 200, 50, 20), alone.ClientRectangle);
        }

        [Fact]
        public void PlacedTableFitsItsCellsToItsSizeKeepingTheirShares()
        {
            var table = new StiTable(new RectangleD(0, 0, 40, 20)) { ColumnCount = 2, RowCount = 2 };
            table.CreateCell();
            table.Components[0].Width = table.Components[2].Width = 10;
            table.Components[1].Width = table.Components[3].Width = 30;

            // The table takes the width of its container, as a docked band does.
            table.Width = 400;
            table.Height = 60;
            table.AutoSizeCells();

            Assert.Equal(new[] { 0d, 100d, 0d, 100d }, table.Components.Cast<StiComponent>().Select(c => c.Left).ToArray());
            Assert.Equal(new[] { 100d, 300d, 100d, 300d }, table.Components.Cast<StiComponent>().Select(c => c.Width).ToArray());
            Assert.Equal(new[] { 0d, 0d, 30d, 30d }, table.Components.Cast<StiComponent>().Select(c => c.Top).ToArray());
        }
    }
}
