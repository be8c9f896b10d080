/*
 * A structure of recent cloud files: CreateLevel makes levels, SetNewLevels takes a list of them,
 * and RootLevel is the top.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.Server
{
    public interface IStiRecentCloudFileStructure
    {
        IStiRecentCloudFileStructureLevel CreateLevel();

        void SetNewLevels(List<IStiRecentCloudFileStructureLevel> levels);

        IStiRecentCloudFileStructureLevel RootLevel { get; }
    }
}
