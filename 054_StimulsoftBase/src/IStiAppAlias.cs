/*
 * Exposes a single method that returns an alias string for the object.
 */
namespace Stimulsoft.Base;

public interface IStiAppAlias
{
	string GetAlias();
}
