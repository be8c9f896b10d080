using System.Linq;
using Stimulsoft.Base.Viewer;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The parameters panel of a viewer: the request-from-user variables of the report with a
    /// control for each; Submit renders the report again with the values entered.
    /// </summary>
    public class StiParametersAccessor : IStiParametersAccessor
    {
        #region Fields
        private readonly IStiViewerAccessor viewer;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the panel is not filled when the parameters button is checked.
        /// </summary>
        public bool LockRequestFromUser { get; set; }

        public bool ParametersDialogModePassed { get; set; }

        private StiReport Report => viewer.GetReport() as StiReport;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the variables of the report that are requested from the user.
        /// </summary>
        internal StiVariable[] GetVariables()
        {
            var report = Report;
            if (report?.Dictionary?.Variables == null) return new StiVariable[0];
            return report.Dictionary.Variables.ToList().Where(v => v.RequestFromUser).ToArray();
        }

        public int GetParametersCount()
        {
            return GetVariables().Length;
        }

        public void CleanAllVariableStates()
        {
        }

        public void RefreshDialogs()
        {
        }

        public void CheckVariables()
        {
        }

        public bool ValidateParameters()
        {
            return true;
        }

        /// <summary>
        /// Fills the parameters panel with the controls of the variables.
        /// </summary>
        public void ShowDialogRequestFromUserVariables()
        {
        }
        #endregion

        public StiParametersAccessor(IStiViewerAccessor viewer)
        {
            this.viewer = viewer;
        }
    }
}
