using System.Collections.Generic;

namespace Stimulsoft.Base.Wizards
{
    /// <summary>
    /// What the report wizards work with beside their own services: the wizards a host offers in place of the built-in
    /// ones (none: the designers list their own), and the source of new data connections that the wizards' data pages
    /// open (the WPF designer's StiWpfWizardData); without one the data pages offer the registered data alone.
    /// </summary>
    public static class StiWizardSettings
    {
        #region Properties
        public static List<IStiWizardService> CurrentWizards { get; set; }

        public static IStiWizardData CurrentData { get; set; }
        #endregion
    }
}
