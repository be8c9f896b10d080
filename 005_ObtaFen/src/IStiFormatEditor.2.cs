/*
 * Contract that pairs an UpdateSample event and an InvokeUpdateSample method with a SaveSettings
 * call.
 */
using Stimulsoft.Base.Drawing;
using System;

namespace ObtaFen
{
    public interface IStiFormatEditor
    {
        #region Events
        event EventHandler UpdateSample;
        #endregion

        #region Methods
        void InvokeUpdateSample();
        void SaveSettings();
        #endregion
    }
}
