public class StiVersion
{
    #region Const
    /// <summary>
    /// Four-part version; MsiPath.GetVersion drops a trailing ".0" from it for the installer folder
    /// and file names.
    /// </summary>
    public const string Version = "2025.2.3.0";
    public const string CreationDate = "18 April 2025";
    public const string VersionInfo = "Version=" + Version + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a";
    public const string Copyright = "Copyright (C) 2003-2025 Stimulsoft";
    #endregion

    #region Fields
    public static System.DateTime Created = new System.DateTime(2025, 4, 18);
    #endregion
}
