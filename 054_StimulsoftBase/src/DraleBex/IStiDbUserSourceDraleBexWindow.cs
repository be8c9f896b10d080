/*
 * Declares one operation that takes an apps table plus a list of object arrays.
 */
namespace Stimulsoft.Base.DraleBex
{
    public interface IStiDbUserSourceDraleBexWindow
    {
        void CreateTable(Stimulsoft.Base.AppsDatabase.StiAppsTable table, System.Collections.Generic.List<object[]> dataExample);
    }
}
