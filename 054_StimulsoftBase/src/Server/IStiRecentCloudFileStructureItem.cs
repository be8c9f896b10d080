/*
 * One entry within a level, either a file or a folder by IsFolder, with name, item and folder
 * keys, content type and modification time.
 */
using System;

namespace Stimulsoft.Base.Server
{
    public interface IStiRecentCloudFileStructureItem
    {
        string Name { get; set; }

        string ItemKey { get; set; }

        string FolderKey { get; set; }

        StiRecentItemContentType ContentType { get; set; }

        DateTime DateModified { get; set; }

        bool IsFolder { get; set; }
    }
}
