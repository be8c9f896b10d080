/*
 * Kind of compiled output: a class library, a console application or a Windows application.
 */
namespace Stimulsoft.Base;

public enum StiOutputType
{
    ClassLibrary,
    ConsoleApplication,
    WindowsApplication
}
