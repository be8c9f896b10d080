/*
 * An upload dialog exposing file bytes, name, extension and size; its ShowDialog returns a plain
 * bool, not a nullable one.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiUploadGoogleDriveWindow
    {
        byte[] FileContent { get; }

        string FileName { get; }

        string FileExtension { get; }

        long FileSize { get; }

        bool ShowDialog(IntPtr owner);
    }
}
