/*
 * Base for report commands; each subclass requires CommandProcessing permission unless it
 * overrides Permissions again.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Reports.Objects
{
	#region StiReportCommand
	public abstract class StiReportCommand : StiCommand
    {
        #region Properties
        public override StiCommandPermissions Permissions
        {
            get
            {
                return StiCommandPermissions.CommandProcessing;
            }
        }
        #endregion

        protected StiReportCommand()
		{
		}
    }
    #endregion
}
