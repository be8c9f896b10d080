using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Components;

#if !STIMULSOFT_2006
using System.Windows.Media;
#else
using System.Drawing;
#endif

using Stimulsoft.Base;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.SLDesign
{
    public abstract class StiSLPanelService : StiSLDesignerInitService
    {
        #region Properties
        internal static StiSLPanelService ActiveService = null;

        protected Stimulsoft.Controls.SL.PanelsTabItemControl DockingItem;
        #endregion

        #region Methods.Abstract
        public abstract System.Windows.Controls.Image GetImageHeader();
        public abstract void UpdateEnabledState();
        #endregion

        #region Methods
        public virtual void Activate()
        {
        }

        public override void Localize()
        {
            if (this.DockingItem != null) this.DockingItem.Header = GetDockingTitle();
        }

        protected object GetDockingTitle()
        {
            StackPanel panel = new StackPanel();
            panel.IsHitTestVisible = false;
            panel.Orientation = System.Windows.Controls.Orientation.Horizontal;

            TextBlock text = new TextBlock()
            {
                Foreground = System.Windows.Media.Brushes.Black,
                VerticalAlignment = VerticalAlignment.Center,
                Text = ServiceName,
                Margin = new Thickness(4, 0, 0, 0)
            };

            panel.Children.Add(GetImageHeader());
            panel.Children.Add(text);

            return panel;
        }

        public void PanelSelect()
        {
            this.DockingItem.IsSelected = true;
        }
        #endregion

        #region Override methods
        public override void Init(StiSLDesignerControl desControl)
        {
            base.Init(desControl);

            DockingItem = new PanelsTabItemControl { Tag = this, Header = GetDockingTitle() };
            desControl.tabControlPanels.Items.Add(DockingItem);
        }

        public override void Dispose()
        {
            base.Dispose();
            this.DockingItem = null;
        }
        #endregion
    }
}
