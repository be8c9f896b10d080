using System;

namespace Stimulsoft.Base.Wizards
{
    /// <summary>
    /// Creates the wizard controls, which live in the Stimulsoft.Wizard.Wpf assembly and are found
    /// by name; without that assembly there are none.
    /// </summary>
    public static class StiWizardsCreater
    {
        #region Consts
        private const string StartScreenControlTypeName = "Stimulsoft.Wizard.Wpf.Wizards.StiWizardStartScreenControl, Stimulsoft.Wizard.Wpf";

        private const string NewReportWizardControlTypeName = "Stimulsoft.Wizard.Wpf.Wizards.StiNewReportWizardControl, Stimulsoft.Wizard.Wpf";
        #endregion

        #region Methods
        private static object CreateObject(string typeName, params object[] args)
        {
            var type = Type.GetType(typeName, false);
            return type != null ? Activator.CreateInstance(type, args) : null;
        }

        /// <summary>
        /// Null when the wizard assembly cannot be found.
        /// </summary>
        public static IStiWizardStartScreenControl GetWizardStartScreenControl(bool isWinFormsMode, object designer)
        {
            return CreateObject(StartScreenControlTypeName, isWinFormsMode, designer) as IStiWizardStartScreenControl;
        }

        /// <summary>
        /// Null when the wizard assembly cannot be found.
        /// </summary>
        public static IStiNewReportWizardControl GetNewReportWizardControl(bool isWinFormsMode, object designer, IStiReport baseReport)
        {
            return CreateObject(NewReportWizardControlTypeName, isWinFormsMode, designer, baseReport) as IStiNewReportWizardControl;
        }

        /// <summary>
        /// Creating app tables with AI needs the AI service, which the program does not reach, so
        /// the window is never offered.
        /// </summary>
        public static bool AllowCreateTablesWithAIWindow()
        {
            return false;
        }

        /// <summary>
        /// No AI window ships (see AllowCreateTablesWithAIWindow), so there is none to create.
        /// </summary>
        public static IStiCreateAppDatabaseAIForm GetCreateTablesWithAIWindow()
        {
            return null;
        }
        #endregion
    }
}
