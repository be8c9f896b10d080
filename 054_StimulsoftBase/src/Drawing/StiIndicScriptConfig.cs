/*
 * Maps the OpenType script tags of nine Indic scripts to the reordering settings that
 * StiIndicShaper.Shape reads. GetConfig fills a static dictionary on its first call, registering
 * each script under two tags that share one settings object. It then looks the tag up, and
 * unlisted scripts get null.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing;

/// <summary>
/// Per-script Indic reordering configuration.
/// Each Indic script has different rules for where the reph moves
/// and whether halants are moved after the consonants.
/// </summary>
internal class StiIndicScriptConfig
{
    /// <summary>
    /// Filled once by GetConfig and reused afterwards; keys come from ParseTag, and two keys can
    /// share a value.
    /// </summary>
    private static Dictionary<uint, StiIndicScriptConfig> configs;

    /// <summary>
    /// Only Implicit lets Shape run the reph pass; Explicit and LogicalRepha skip it.
    /// </summary>
    public StiIndicRephMode RephMode { get; set; }
    /// <summary>
    /// Shape only tests for AfterPost, which lets the reph move past following matras; any other
    /// value puts it right after the consonant cluster.
    /// </summary>
    public StiIndicRephPosition RephPosition { get; set; }
    public bool OldSpecMoveHalants { get; set; }
    /// <summary>
    /// When set, a virama stays in place if the cluster it would move past is already followed by a
    /// virama.
    /// </summary>
    public bool DisallowDoubleHalants { get; set; }

    /// <summary>
    /// Each char keeps only its low byte, and a string shorter than four chars throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static uint ParseTag(string st)
    {
        // e.g. st="ABCD" => tag 0x41424344
        return ((uint)(byte)st[0] << 24) | ((uint)(byte)st[1] << 16) | ((uint)(byte)st[2] << 8) | ((uint)(byte)st[3]);
    }

    /// <summary>
    /// Both tags point at the same instance, so a script's two tags always get identical settings;
    /// a repeated tag would overwrite silently.
    /// </summary>
    private static void AddConfig(string tag2, string tag1, StiIndicScriptConfig config)
    {
        configs[ParseTag(tag2)] = config;
        configs[ParseTag(tag1)] = config;
    }

    /// <summary>
    /// Returns the configuration for the given OpenType script tag, or null if the script
    /// has no special Indic reordering rules.
    /// </summary>
    public static StiIndicScriptConfig GetConfig(uint scriptTag)
    {
        if (configs == null)
        {
            configs = new Dictionary<uint, StiIndicScriptConfig>();

            AddConfig("dev2", "deva", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.AfterPost
            });

            AddConfig("bng2", "beng", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.AfterSub
            });

            AddConfig("gur2", "guru", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.BeforeSub
            });

            AddConfig("gjr2", "gujr", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.BeforePost
            });

            AddConfig("ory2", "orya", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.AfterMain
            });

            AddConfig("tml2", "taml", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.AfterPost
            });

            AddConfig("mlm2", "mlym", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.LogicalRepha,
                RephPosition = StiIndicRephPosition.AfterMain
            });

            AddConfig("tel2", "telu", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Explicit,
                RephPosition = StiIndicRephPosition.AfterPost,
                OldSpecMoveHalants = true
            });

            AddConfig("knd2", "knda", new StiIndicScriptConfig
            {
                RephMode = StiIndicRephMode.Implicit,
                RephPosition = StiIndicRephPosition.AfterPost,
                OldSpecMoveHalants = true,
                DisallowDoubleHalants = true
            });
        }

        // TryGetValue leaves config null for an unknown tag, and that null is returned.
        configs.TryGetValue(scriptTag, out var config);
        return config;
    }
}
