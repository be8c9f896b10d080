/*
 * A second Google Drive open control, which also exposes only SelectedFile.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiOpenGoogleDriveV2UserControl
    {
        event EventHandler SelectedFile;
    }
}
