namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Reads a build's version ("year.release.build", as StiVersion.Version and the cloud's builds write it).
    /// </summary>
    public static class StiBuildHelper
    {
        /// <summary>
        /// Gives the year, the release of that year and the build; false (and zeros) when the version has fewer
        /// than three parts or a part that is not a number. Parts after the third are not read.
        /// </summary>
        public static bool DecodeVersion(string version, out int year, out int release, out int build)
        {
            year = release = build = 0;

            var parts = version?.Split('.');
            if (parts == null || parts.Length < 3)
                return false;

            if (int.TryParse(parts[0], out year) && int.TryParse(parts[1], out release) && int.TryParse(parts[2], out build))
                return true;

            year = release = build = 0;
            return false;
        }
    }
}
