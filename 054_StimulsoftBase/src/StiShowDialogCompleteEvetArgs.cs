using System;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Carries the result of a dialog that an IStiFormRunner has shown.
    /// </summary>
    public class StiShowDialogCompleteEvetArgs : EventArgs
    {
        #region Properties
        public bool DialogResult { get; }
        #endregion

        #region Methods
        public StiShowDialogCompleteEvetArgs(bool dialogResult)
        {
            this.DialogResult = dialogResult;
        }
        #endregion
    }
}
