/*
 * Contract for an object that supplies a list of meter function names as strings.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.Design.Editors
{
	public interface IStiMeterFunctionsProvider
	{
		List<string> GetFunctions();
	}
}
