/*
 * One level of the recent-files structure, with a name, key and folder key; AddFolder and AddFile
 * each return a new item.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiRecentCloudFileStructureLevel
    {
        string Name { get; set; }

        string Key { get; set; }
        string FolderKey { get; set; }

        void InitDefault();

        IStiRecentCloudFileStructureItem AddFolder();

        IStiRecentCloudFileStructureItem AddFile();
    }
}
