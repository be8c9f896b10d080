/*
 * A report page that parses expression text into a string, with an option to allow a null result.
 */
namespace Stimulsoft.Base;

public interface IStiReportPage : IStiReportComponent, IStiAppComponent, IStiAppCell
{
    string ParseExpression(string text, bool allowReturnNull = false);
}
