/*
 * Event data carrying one public string field, SelectedLocalization, and no behaviour.
 */
using System;

namespace Stimulsoft.Report.WpfDesign
{
	public class CustomerLocalizationChangedEventArgs : EventArgs
    {
		public string SelectedLocalization;
    }
}
