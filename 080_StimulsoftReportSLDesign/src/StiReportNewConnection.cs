/*
 * Holds a static factory, CreateNewConnection, which ignores the designer it is given and returns
 * null without creating a connection.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SLDesign.ImageCache;

namespace Stimulsoft.Report.SLDesign
{
    public sealed class StiReportNewConnection
    {
        #region Methods
        public static PriviVel CreateNewConnection(StiSLDesignerControl designer)
        {

            return null;
        }
        #endregion
    }
}
