using System;
using Stimulsoft.Base;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Gives the engine's work the parts of a user interface that an interface assembly supplies,
    /// found by name so that the engine does not reference it.
    /// </summary>
    public static class StiGuiOptions
    {
        #region Methods
        public static IStiProgressInformation GetProgressInformation(StiGuiMode guiMode)
        {
            return GetProgressInformation(null, guiMode);
        }

        /// <summary>
        /// Returns the progress window of WinForms, owned by the window given.
        /// </summary>
        public static IStiProgressInformation GetProgressInformation(System.Windows.Forms.Form owner)
        {
            return new StiProgressInformation(owner);
        }

        /// <summary>
        /// Returns the progress window of the user interface, owned by the window given; null when
        /// that interface's assembly is not at hand.
        /// </summary>
        public static IStiProgressInformation GetProgressInformation(object owner, StiGuiMode guiMode)
        {
            if (guiMode != StiGuiMode.Wpf)
                return null;

            var type = Type.GetType("Stimulsoft.Report.Wpf.StiProgressInformation, Stimulsoft.Report.Wpf");
            return type != null ? Activator.CreateInstance(type, owner) as IStiProgressInformation : null;
        }
        #endregion
    }
}
