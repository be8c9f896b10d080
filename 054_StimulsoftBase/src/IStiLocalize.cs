/*
 * Exposes a parameterless Localize call for objects that can be localized.
 */
namespace Stimulsoft.Base;

public interface IStiLocalize
{
	void Localize();
}
