namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// A level (folder) of a local file structure, as the search box of the open menu keeps it.
    /// </summary>
    public interface IStiRecentFileStructureLevel
    {
        string Name { get; set; }

        string Path { get; set; }
    }
}
