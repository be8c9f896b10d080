/*
 * Exposes one flag telling whether an object is in its default state.
 */
namespace Stimulsoft.Base.Design;

public interface IStiDefault
{
    bool IsDefault { get; }
}
