/*
 * A Google Drive open control whose only member is the SelectedFile event.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiOpenGoogleDriveUserControl
    {
        event EventHandler SelectedFile;
    }
}
