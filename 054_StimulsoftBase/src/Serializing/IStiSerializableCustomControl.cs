/*
 * Exposes a settable Control, typed only as object, for serialization.
 */
namespace Stimulsoft.Base.Serializing
{
    public interface IStiSerializableCustomControl
    {
        object Control { get; set; }
    }
}
