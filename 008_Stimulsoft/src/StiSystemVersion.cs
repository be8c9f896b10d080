using System;

/// <summary>
/// Класс, объявляющий версию используемых библиотек.
/// </summary>
public class StiSystemVersion
{
    #region Consts
    /// <summary>
    /// Const values are copied into every assembly that reads them at compile time, so callers keep
    /// the old text until they are rebuilt. The four-part form parses with System.Version.
    /// </summary>
    public const string Version = "2026.3.3.0";
    public const string Copyright = "Copyright (C) 2003-2026 Stimulsoft";
    #endregion
    #region Constructors
    public StiSystemVersion()
    {
    }
    #endregion
}
