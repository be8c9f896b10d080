/*
 * Defines the base for report wizards: each subclass supplies a help link, an image and
 * CreateReport, while the sealed category and service type group every wizard under this base
 * type.
 */
using System;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Design.Wizards
{
    [StiServiceCategoryBitmapAttribute(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiServiceBitmapAttribute(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiToolboxAttribute(true)]
    public abstract class StiWizardService : StiService
    {
        #region Properties
        public abstract string HelpUrl { get; }
        public abstract System.Drawing.Bitmap Image { get; }
        #endregion

        /// <summary>
        /// The standard wizard returns null when its dialog is not confirmed with OK.
        /// </summary>
        public abstract StiReport CreateReport(StiReport report);

        public sealed override string ServiceCategory => "Wizards";

        public sealed override Type ServiceType => typeof(StiWizardService);
    }
}
