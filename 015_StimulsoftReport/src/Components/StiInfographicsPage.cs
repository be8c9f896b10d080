/*
 * Declares an infographics page type that adds nothing to the base page except its own component
 * identifier.
 */
namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Describes the Infographics page.
	/// </summary>
	public class StiInfographicsPage : StiPage
	{
        #region InvariantInfo
        /// <summary>
        /// Overrides the inherited identifier so this component reports itself as an infographics
        /// page.
        /// </summary>
        public override StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiInfographicsPage;
            }
        }
        #endregion

        #region Constructor methods
		public StiInfographicsPage() : this(null)
		{

		}

		public StiInfographicsPage(StiReport report) : base(report)
		{
			
		}
        #endregion
    }
}
