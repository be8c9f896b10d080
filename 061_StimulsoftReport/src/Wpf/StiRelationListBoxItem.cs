/*
 * A ListBoxItem with one extra string dependency property, TextNumber, which templates and
 * bindings can read or set.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf
{
	[DesignTimeVisible(false)]
	public sealed class StiRelationListBoxItem : ListBoxItem
	{
		#region Fields
		/// <summary>
		/// Registered without metadata, so the default value is null and no change callback runs.
		/// </summary>
		public static readonly DependencyProperty TextNumberProperty = DependencyProperty.Register("TextNumber", typeof(string), typeof(StiRelationListBoxItem));
		public string TextNumber
		{
			get
			{
				return (string)GetValue(TextNumberProperty);
			}
			set
			{
				SetValue(TextNumberProperty, value);
			}
		}
		#endregion
	}
}
