/*
 * A keyed app cell with a name; both columns and variables build on it.
 */
namespace Stimulsoft.Base;

public interface IStiAppDataCell : IStiAppCell
{
	string GetName();
}
