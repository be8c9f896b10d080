/*
 * Abstract manifest base for items, holding two source state keys.
 */
namespace Stimulsoft.Server.Objects
{
    public abstract class StiItemManifest : StiManifest
    {
        public string SourceStateKey { get; set; }

        public string SourceStateKey2 { get; set; }
    }
}
