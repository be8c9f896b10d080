/*
 * Declares a series contract whose only member exposes the owning StiComponent, read-only.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components
{
	public interface IStiSeries
	{
		StiComponent Parent { get; }
	}
}
