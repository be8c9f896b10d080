/*
 * Supplies the rich-text component designer, whose Design override is empty, so requesting design
 * of a rich-text component opens no editor and changes nothing.
 */
namespace Stimulsoft.Report.SLDesign
{
	using System.Windows.Browser;
	using Stimulsoft.Base.Drawing;

	using Stimulsoft.Base;
	using Stimulsoft.Base.Helpers;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Components.Design;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Units;

    public class StiSLRichTextDesigner : StiComponentDesigner
    {
        #region Methods
		/// <summary>
		/// Replaces the base Design with a no-op and ignores the component argument.
		/// </summary>
		public override void Design(StiComponent component)
		{
		}
        #endregion

        #region ctor
		/// <summary>
		/// Only passes the designer host to StiComponentDesigner.
		/// </summary>
		public StiSLRichTextDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
        #endregion
    }
}
