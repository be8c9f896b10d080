/*
 * Declares one method that maps a resource name to a returned string.
 */
namespace Stimulsoft.Base.Maps
{
	public interface IStiMapLoader
	{
		string LoadResource(string resourceName);
	}
}
