using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Opening the report in the designer window. The designer lives in another assembly (Stimulsoft.Report.Design),
    /// so its window is found by the name of its type, as Show finds the viewer.
    /// </summary>
    public partial class StiReport
    {
        #region Consts
        private const string DesignerFormTypeName = "Stimulsoft.Report.Design.StiDesigner, Stimulsoft.Report.Design";
        private const string RibbonDesignerFormTypeName = "Stimulsoft.Report.Design.StiRibbonDesigner, Stimulsoft.Report.Design";
        #endregion

        #region Methods.Design
        /// <summary>
        /// Opens the report in the designer window and returns when the window is closed.
        /// </summary>
        public void Design()
        {
            Design(true);
        }

        /// <summary>
        /// Opens the report in the designer window, as a modal dialog when dialogWindow is true.
        /// </summary>
        public void Design(bool dialogWindow)
        {
            var typeName = StiOptions.Windows.IsRibbonGuiEnabled() ? RibbonDesignerFormTypeName : DesignerFormTypeName;
            var formType = StiTypeFinder.GetType(typeName);
            if (formType == null)
                throw new Exception($"Assembly '{typeName.Substring(typeName.IndexOf(',') + 1).Trim()}' is not found");

            var designer = (IStiDesigner)StiActivator.CreateObject(formType, this);
            if (dialogWindow)
                designer.ShowDialogDesigner();
            else
                designer.ShowDesigner();
        }
        #endregion
    }
}
