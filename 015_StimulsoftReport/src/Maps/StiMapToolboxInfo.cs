using System.Collections.Generic;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// An entry of the designers' map menu: either a map (its ID, the name of its icon or, for a
    /// custom map, the icon's bytes, and its caption) or a category holding its maps.
    /// </summary>
    public class StiMapToolboxInfo
    {
        #region Properties
        public string MapID { get; }

        /// <summary>The name of the map's icon among the designer's map images; null for a custom map.</summary>
        public string Icon { get; }

        /// <summary>The icon of a custom map (image bytes); null for a built-in map.</summary>
        public byte[] CustomIcon { get; }

        public string LocEnName { get; }

        public string LocRuName { get; }

        /// <summary>The category of a category entry; null for a map.</summary>
        public StiMapCategory? Category { get; }

        /// <summary>The maps of a category entry.</summary>
        public List<StiMapToolboxInfo> Infos { get; }

        /// <summary>The languages the map's region names come in; null: one only (the map loader reads one file per map).</summary>
        public string[] Language { get; }

        /// <summary>Whether the map can be shown in 3D; no painter here draws maps in 3D.</summary>
        public bool Allow3D { get; }
        #endregion

        #region Methods
        /// <summary>Returns the name of a language of the map in that language; the code itself, as no names are kept.</summary>
        public string GetLangOriginalName(string lang) => lang;
        #endregion

        #region Constructors
        /// <summary>A built-in map; its caption is its ID, as the map selection of the WinForms designer shows it.</summary>
        public StiMapToolboxInfo(StiMapID mapID)
        {
            this.MapID = mapID.ToString();
            this.Icon = this.MapID;
            this.LocEnName = this.MapID;
            this.LocRuName = this.MapID;
        }

        /// <summary>A custom map of the report, with its icon's bytes.</summary>
        public StiMapToolboxInfo(string key, byte[] iconData)
        {
            this.MapID = key;
            this.CustomIcon = iconData;
            this.LocEnName = key;
            this.LocRuName = key;
        }

        /// <summary>A category with its maps.</summary>
        public StiMapToolboxInfo(StiMapCategory category, List<StiMapToolboxInfo> infos)
        {
            this.Category = category;
            this.Infos = infos;
        }
        #endregion
    }
}
