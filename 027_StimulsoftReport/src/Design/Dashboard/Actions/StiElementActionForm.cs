using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Dashboard.Chart;
using Stimulsoft.Report.Design.Dashboard.Menu;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dashboard.Actions
{
    /// <summary>
    /// The floating bar of action buttons beside the selected dashboard element (StiElementActionHelper shows, places
    /// and hides it): the sort menu of an element that keeps user sorts and the column selection of a table element,
    /// the actions that the designer's menus StiSortMenu and StiSelectColumnsMenu build. The sort button is marked
    /// while the element is sorted.
    /// </summary>
    internal class StiElementActionForm : Form
    {
        #region Methods
        /// <summary>
        /// Shows the buttons of the actions the current element offers, one beside the other, and returns the size of
        /// the bar that holds them.
        /// </summary>
        public Size RecalculateButtons()
        {
            var element = StiElementActionHelper.CurrentComponent as IStiElement;
            var userSorts = element as IStiUserSorts;

            buttonSort.Visible = userSorts != null;
            buttonSort.ShowMarker = userSorts?.UserSorts != null && userSorts.UserSorts.Count > 0;
            buttonSelectColumns.Visible = element is IStiTableElement;

            var size = StiScaleUI.I(ButtonSize);
            var pos = 0;
            foreach (var button in Controls.OfType<StiElementActionButton>().Where(b => b.Visible))
            {
                button.Bounds = new Rectangle(pos, 0, size, size);
                pos += size + StiScaleUI.I1;
            }

            return new Size(Math.Max(pos - StiScaleUI.I1, 1), size);
        }

        public void Localize()
        {
            buttonSort.ToolTip = Loc.GetMain("Sort");
            buttonSelectColumns.ToolTip = Loc.Get("Dashboard", "Columns");

            toolTip.SetToolTip(buttonSort, buttonSort.ToolTip);
            toolTip.SetToolTip(buttonSelectColumns, buttonSelectColumns.ToolTip);
        }

        private void ShowMenu(Control button, Action<StiContextMenu, IStiElement> createItems)
        {
            var element = StiElementActionHelper.CurrentComponent as IStiElement;
            if (element == null) return;

            menu.Items.Clear();
            createItems(menu, element);

            menu.Show(button, new Point(0, button.Height + StiScaleUI.I1));
        }

        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                // A tool window that takes no focus from the designer and stands in no task bar.
                const int WS_EX_TOOLWINDOW = 0x80;
                const int WS_EX_NOACTIVATE = 0x8000000;

                var cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TOOLWINDOW | WS_EX_NOACTIVATE;
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                menu.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        private const int ButtonSize = 24;

        private readonly StiElementActionButton buttonSort = new StiElementActionButton();
        private readonly StiElementActionButton buttonSelectColumns = new StiElementActionButton();
        private readonly StiContextMenu menu = new StiContextMenu();
        private readonly ToolTip toolTip = new ToolTip();
        #endregion

        public StiElementActionForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;

            buttonSort.Click += (sender, e) => ShowMenu(buttonSort,
                (m, element) => new StiSortMenu(m, buttonSort, element).CreateItems(element));

            buttonSelectColumns.Click += (sender, e) => ShowMenu(buttonSelectColumns,
                (m, element) => new StiSelectColumnsMenu(m, buttonSelectColumns, element).CreateItems(element));

            Controls.Add(buttonSort);
            Controls.Add(buttonSelectColumns);

            Localize();
        }
    }
}
