/*
 * Folder entry in cloud storage, adding nothing to StiCloudStorageObject.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiFolderCloudStorageObject : StiCloudStorageObject
    {
    }
}
