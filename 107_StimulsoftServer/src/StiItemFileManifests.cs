/*
 * Names the "Item-File-Manifests" table for StiFileManifest rows and exposes one reused instance
 * of it.
 */
namespace Stimulsoft.Server
{
    internal class StiItemFileManifests : StiTable<Objects.StiFileManifest>
    {
        #region Static

        private static StiItemFileManifests table;

        public static StiItemFileManifests Table => table ?? (table = new StiItemFileManifests());

        #endregion

        #region override

        public override string Name => "Item-File-Manifests";

        #endregion
    }
}
