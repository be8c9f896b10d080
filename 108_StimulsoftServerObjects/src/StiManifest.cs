/*
 * Empty abstract base that ties the manifest types to StiKeyObject.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public abstract class StiManifest : StiKeyObject
    {
    }
}
