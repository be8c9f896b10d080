/*
 * Parameterless delegate that returns an IStiRecentCloudFileStructureItem on each call.
 */
namespace Stimulsoft.Base.Server
{
    public delegate IStiRecentCloudFileStructureItem CreateRecentCloudFileStructureItem();
}
