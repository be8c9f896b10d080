/*
 * A sealed class with no members, holding no state or behavior.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.SL.Helpers
{
	public sealed class StiPenHelper
	{
	}
}
