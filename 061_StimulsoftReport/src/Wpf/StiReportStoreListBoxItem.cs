/*
 * A ListBoxItem that finds a pin button in its template and turns that button's single PinClick
 * into either a PinClick or an UnpinClick event on the item, chosen by the button's IsPinned state
 * when the handler runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
	[DesignTimeVisible(false)]
	public sealed class StiReportStoreListBoxItem : ListBoxItem
	{
		#region Events
		public event EventHandler PinClick;

		public event EventHandler UnpinClick;
		#endregion

		#region Methods.Controls
		RibbonPinButton2016 ribbonPinButton;
		#endregion
		
		#region Methods.Styles
		public StiReportStoreListBoxItem()
		{
            this.HorizontalContentAlignment = HorizontalAlignment.Center;
			this.VerticalContentAlignment = VerticalAlignment.Center;
            this.HorizontalAlignment = HorizontalAlignment.Left;
			this.VerticalAlignment = VerticalAlignment.Top;
		}
		#endregion

        #region Methods.Events
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The part is looked up by name once the template is applied; if the template has no
            // RibbonPinButton2016 named this way, no handler is attached and neither event is ever
            // raised.
            ribbonPinButton = this.GetTemplateChild("ribbonPinButton") as RibbonPinButton2016;
            if (ribbonPinButton != null)
            {
                ribbonPinButton.PinClick += new EventHandler(RibbonPinButton_PinClick);
            }
        }

        private void RibbonPinButton_PinClick(object sender, EventArgs e)
        {
            var pinButton = sender as RibbonPinButton2016;

            // IsPinned decides the event: true raises PinClick and false raises UnpinClick, with
            // this item as sender rather than the button.
            if (pinButton.IsPinned)
            {
                if (this.PinClick != null)
                {
                    this.PinClick(this, new EventArgs());
                }
            }
            else
            {
                if (this.UnpinClick != null)
                {
                    this.UnpinClick(this, new EventArgs());
                }
            }
        }
        #endregion
    }
}
