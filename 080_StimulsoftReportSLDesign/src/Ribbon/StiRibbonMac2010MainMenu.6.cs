/*
 * Handles part of the Mac-style ribbon main menu for the report designer: the dock-style toggle
 * buttons, the color pickers' current-color requests, and the constructor that wires the control
 * up. The constructor stores the designer control, and every handler here reads it to reach either
 * StiActions or the report. The dock handlers keep the six dock buttons mutually exclusive, then
 * forward the choice to StiActions.DockStyle. The color callbacks read the current page's brush or
 * border and let StiActions state helpers turn it into the color the picker shows.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Resources;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Controls.SL;
using Stimulsoft.Controls.SL.Mac;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.SLDesign.Images;


namespace Stimulsoft.Report.SLDesign.Ribbon
{
	public partial class StiRibbonMac2010MainMenu : UserControl, IStiSLDesignerMenu
	{
		#region Methods.Events
		/// <summary>
		/// Each of the six dock handlers sets its own button checked and clears the other five, so
		/// only one dock button is checked after any click. It then passes the stored designer to
		/// the matching StiActions.DockStyle method.
		/// </summary>
		private void biDockStyleFill_Click(object sender, RoutedEventArgs e)
		{
			this.biDockStyleFill.IsChecked = true;
			this.biDockStyleNone.IsChecked = false;
			this.biDockStyleTop.IsChecked = false;
			this.biDockStyleLeft.IsChecked = false;
			this.biDockStyleBottom.IsChecked = false;
			this.biDockStyleRight.IsChecked = false;
			StiActions.DockStyle.InvokeDockStyleFill(this.designer);
		}

		private void biDockStyleLeft_Click(object sender, RoutedEventArgs e)
		{
			this.biDockStyleFill.IsChecked = false;
			this.biDockStyleNone.IsChecked = false;
			this.biDockStyleTop.IsChecked = false;
			this.biDockStyleLeft.IsChecked = true;
			this.biDockStyleBottom.IsChecked = false;
			this.biDockStyleRight.IsChecked = false;
			StiActions.DockStyle.InvokeDockStyleLeft(this.designer);
		}

		private void biDockStyleRight_Click(object sender, RoutedEventArgs e)
		{
			this.biDockStyleFill.IsChecked = false;
			this.biDockStyleNone.IsChecked = false;
			this.biDockStyleTop.IsChecked = false;
			this.biDockStyleLeft.IsChecked = false;
			this.biDockStyleBottom.IsChecked = false;
			this.biDockStyleRight.IsChecked = true;
			StiActions.DockStyle.InvokeDockStyleRight(this.designer);
		}

		private void biDockStyleNone_Click(object sender, RoutedEventArgs e)
		{
			this.biDockStyleFill.IsChecked = false;
			this.biDockStyleNone.IsChecked = true;
			this.biDockStyleTop.IsChecked = false;
			this.biDockStyleLeft.IsChecked = false;
			this.biDockStyleBottom.IsChecked = false;
			this.biDockStyleRight.IsChecked = false;
			StiActions.DockStyle.InvokeDockStyleNone(this.designer);
		}

		private void biDockStyleTop_Click(object sender, RoutedEventArgs e)
		{
			this.biDockStyleFill.IsChecked = false;
			this.biDockStyleNone.IsChecked = false;
			this.biDockStyleTop.IsChecked = true;
			this.biDockStyleLeft.IsChecked = false;
			this.biDockStyleBottom.IsChecked = false;
			this.biDockStyleRight.IsChecked = false;
			StiActions.DockStyle.InvokeDockStyleTop(this.designer);
		}

		private void biDockStyleBottom_Click(object sender, RoutedEventArgs e)
		{
			this.biDockStyleFill.IsChecked = false;
			this.biDockStyleNone.IsChecked = false;
			this.biDockStyleTop.IsChecked = false;
			this.biDockStyleLeft.IsChecked = false;
			this.biDockStyleBottom.IsChecked = true;
			this.biDockStyleRight.IsChecked = false;
			StiActions.DockStyle.InvokeDockStyleBottom(this.designer);
		}

		private void biTextSelectBrush_GetCurrentColor(object sender, StiGetCurrentColorEventArgs e)
		{
			// With no report loaded, null is passed to the state helper instead of a page brush.
			// The 'as' cast also yields null when the page's text brush is not an StiBrush.
			var textBrush = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetTextBrush() as StiBrush : null;
			e.Color = StiActions.Font.States.GetTextBrush(designer, textBrush);
		}

		private void biSelectFillBrush_GetCurrentColor(object sender, StiGetCurrentColorEventArgs e)
		{
			// Follows the same null rules as the text brush: null when there is no report or when
			// the page brush is not an StiBrush.
			var brush = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetBrush() as StiBrush : null;
			e.Color = StiActions.Borders.States.GetFillBrushColor(designer, brush);
		}

		private void biSelectBorderColor_GetCurrentColor(object sender, StiGetCurrentColorEventArgs e)
		{
			// The border is passed through without a cast; it is null only when no report is
			// loaded.
			var border = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetBorder() : null;
			e.Color = StiActions.Borders.States.GetBordersColor(designer, border);
		}
		#endregion

        public StiRibbonMac2010MainMenu(StiSLDesignerControl designer)
		{
			// InitializeComponent creates the named elements, so it must run before any of the bi*
			// buttons or ribbonMainTabControl are touched below.
			InitializeComponent();
            // Hides the lock button when the designer option turns it off.
            if (!StiOptions.Designer.MainMenu.ShowLockButton) this.biLock.Visibility = System.Windows.Visibility.Collapsed;
            // Every event handler in this class reads this field.
            this.designer = designer;
            this.biMainButton.designerControl = designer;
            // Sets the border style button's starting pen style to Solid.
            this.biBorderStyle.Tag = StiPenStyle.Solid;
            this.ribbonMainTabControl.SelectionChanged += new SelectionChangedEventHandler(ribbonMainTabControl_SelectionChanged);
            this.ribbonMainTabControl.ApplyControlTemplate += new EventHandler(ribbonMainTabControl_ApplyTemplate);
            // Disables the watermark image button when the designer option denies watermark
            // editing.
            if (StiOptions.Designer.DenyEditingWatermarkInDesigner) this.ribbonBarWatermarkImage.IsEnabled = false;

			this.Loaded += (d, e) =>
			{
                // Registers the ribbon's tab header panel as an extra area of movement for the
                // base window, but only when a base window exists.
                if (designer.BaseWindow != null) designer.BaseWindow.AdditionalAreaOfMovement = this.ribbonMainTabControl.headerPanel;
			    this.OnButtonLanguageAssigned();
			};
		}

	}
}
