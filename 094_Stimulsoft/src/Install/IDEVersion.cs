/*
 * Identifies the Visual Studio releases whose automation objects the installer looks up.
 */
namespace Stimulsoft.Install
{
    internal enum IDEVersion
    {
        VS2002 = 0,
        VS2003 = 71,
        VS2005 = 80,
        VS2008 = 90,
        VS2010 = 100,
        VS2011 = 110,
    }
}
