/*
 * A WPF panel whose left and right buttons let the user choose to move a component into free space
 * on that side. Hovering a button raises PreChangeDockState with the matching style, and leaving
 * it raises None, so a listener can preview the move and then clear the preview. A click stores
 * the choice in DockStyle and raises DockStateChanged, and handlers then read DockStyle from the
 * control. The constructor builds the XAML, then sets localized captions and button images.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [DesignTimeVisible(false)]
    public partial class StiPlacementComponentControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Inside this class only the click handler writes this field, so it holds the last clicked
        /// move direction until code in the same assembly sets it.
        /// </summary>
        private StiPlacementComponentDockStyle dockStyle;

        public StiPlacementComponentDockStyle DockStyle
        {
            get
            {
                return dockStyle;
            }
            internal set
            {
                dockStyle = value;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.btLeft.ToolTip = StiLocalization.Get("PlacementComponent", "MoveLeftFreeSpace");
            this.btRight.ToolTip = StiLocalization.Get("PlacementComponent", "MoveRightFreeSpace");
            this.btClose.Content = StiLocalization.Get("Buttons", "Close");
        }

        private void DoScaling()
        {
            this.btLeft.Content = StiDesignerWpfImages.Wizards.PlacementLeft().ToImage();
            this.btRight.Content = StiDesignerWpfImages.Wizards.PlacementRight().ToImage();
        }

        #endregion

        #region Handlers
        /// <summary>
        /// Any sender other than btLeft or btRight leaves dockStyle unchanged but still raises
        /// DockStateChanged, so a handler must read DockStyle rather than assume it changed.
        /// </summary>
        private void buttonsButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.btLeft) this.dockStyle = StiPlacementComponentDockStyle.MoveLeftFreeSpace;
            else if (sender == this.btRight) this.dockStyle = StiPlacementComponentDockStyle.MoveRightFreeSpace;

            InvokeDockStateChanged();
        }

        private void buttonsMove_MouseEnter(object sender, MouseEventArgs e)
        {
            if (sender == this.btLeft) InvokePreChangeDockState(StiPlacementComponentDockStyle.MoveLeftFreeSpace);
            else if (sender == this.btRight) InvokePreChangeDockState(StiPlacementComponentDockStyle.MoveRightFreeSpace);
        }

        /// <summary>
        /// Both move buttons report None on leave, which cancels whatever the matching MouseEnter
        /// previewed.
        /// </summary>
        private void buttonsMove_MouseLeave(object sender, MouseEventArgs e)
        {
            InvokePreChangeDockState(StiPlacementComponentDockStyle.None);
        }
        #endregion

        #region DockStyleChanged event
        public event EventHandler DockStateChanged;
        private void InvokeDockStateChanged()
        {
            if (this.DockStateChanged != null)
                this.DockStateChanged(this, EventArgs.Empty);
        }
        #endregion

        #region PreChangeDockState event
        public event StiPreChangePlacementComponentStateEventHandler PreChangeDockState;
        private void InvokePreChangeDockState(StiPlacementComponentDockStyle dockStyle)
        {
            if (this.PreChangeDockState != null)
                this.PreChangeDockState(this, new StiPreChangePlacementComponentStateEventArgs(dockStyle));
        }
        #endregion

        /// <summary>
        /// Localize and DoScaling must follow InitializeComponent, because the named buttons they
        /// write to are only created there.
        /// </summary>
        public StiPlacementComponentControl()
        {
            InitializeComponent();
            Localize();
            DoScaling();
        }
    }

    /// <summary>
    /// Holds the style being previewed on hover; it is set only in the constructor, so a handler
    /// cannot change it.
    /// </summary>
    public class StiPreChangePlacementComponentStateEventArgs : EventArgs
    {
        #region Properties
        private StiPlacementComponentDockStyle dockStyle;
        public StiPlacementComponentDockStyle DockStyle
        {
            get
            {
                return this.dockStyle;
            }
        }
        #endregion

        public StiPreChangePlacementComponentStateEventArgs(StiPlacementComponentDockStyle dockStyle)
        {
            this.dockStyle = dockStyle;
        }
    }

}
