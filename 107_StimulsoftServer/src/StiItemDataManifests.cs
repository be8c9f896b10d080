/*
 * Stores item data manifests in the "Item-Data-Manifests" table, reached through the lazily
 * created Table instance, with all other behaviour inherited from StiTable.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiItemDataManifests : StiTable<StiDataManifest>
    {
        static StiItemDataManifests table;
        public static StiItemDataManifests Table
        {
            get
            {
                return table ?? (table = new StiItemDataManifests());
            }
        }

        public override string Name {
            get {
                return "Item-Data-Manifests";
            }
        }
    }
}
