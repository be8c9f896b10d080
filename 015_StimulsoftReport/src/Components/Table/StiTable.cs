using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// Describes the table component: a data band whose components are the cells of a grid; its first rows are its
    /// header, its last rows its footer, and the rows between them are printed for each row of its data.
    /// </summary>
    public class StiTable : StiDataBand, IStiTableComponent
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(5)]
        public int ColumnCount { get; set; } = 5;

        [StiSerializable]
        [DefaultValue(5)]
        public int RowCount { get; set; } = 5;

        /// <summary>
        /// Gets or sets the number of the first rows that are the header of the table.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int HeaderRowsCount { get; set; }

        /// <summary>
        /// Gets or sets the number of the last rows that are the footer of the table.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int FooterRowsCount { get; set; }

        /// <summary>
        /// Gets or sets whether the table stands in its container as a band (docked, across its width);
        /// a table that is not dockable keeps its own place and size.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool DockableTable { get; set; } = true;

        public override StiComponentId ComponentId => StiComponentId.StiTable;

        public override string LocalizedName => StiLocalization.Get("Components", "StiTable");
        #endregion

        #region Methods
        /// <summary>
        /// Fills the table with text cells: ColumnCount columns and RowCount rows of even sizes.
        /// </summary>
        public void CreateCell()
        {
            Components.Clear();
            var width = Width / ColumnCount;
            var height = Height / RowCount;
            for (var row = 0; row < RowCount; row++)
            {
                for (var col = 0; col < ColumnCount; col++)
                {
                    Components.Add(new StiTableCell(new RectangleD(col * width, row * height, width, height))
                    {
                        Name = $"{Name}_Cell{row * ColumnCount + col + 1}",
                        ID = row * ColumnCount + col,
                        Column = col,
                        Border = new StiBorder(StiBorderSides.All, System.Drawing.Color.Black, 1, StiPenStyle.Solid)
                    });
                }
            }
        }

        /// <summary>
        /// Returns the tops of the rows of cells, from the top.
        /// </summary>
        internal double[] GetRowTops()
        {
            return Components.Cast<StiComponent>().Where(c => c is IStiTableCell && !((IStiTableCell)c).Merged)
                .Select(c => c.Top).Distinct().OrderBy(t => t).ToArray();
        }

        public override StiComponent CreateNew()
        {
            return new StiTable();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyInt(nameof(ColumnCount), ColumnCount, 5);
            jObject.AddPropertyInt(nameof(RowCount), RowCount, 5);
            jObject.AddPropertyInt(nameof(HeaderRowsCount), HeaderRowsCount);
            jObject.AddPropertyInt(nameof(FooterRowsCount), FooterRowsCount);
            jObject.AddPropertyBool(nameof(DockableTable), DockableTable, true);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ColumnCount): ColumnCount = property.DeserializeInt(); break;
                    case nameof(RowCount): RowCount = property.DeserializeInt(); break;
                    case nameof(HeaderRowsCount): HeaderRowsCount = property.DeserializeInt(); break;
                    case nameof(FooterRowsCount): FooterRowsCount = property.DeserializeInt(); break;
                    case nameof(DockableTable): DockableTable = property.DeserializeBool(); break;
                }
            }
        }
        #endregion

        public StiTable() : this(RectangleD.Empty)
        {
        }

        public StiTable(RectangleD rect) : base(rect)
        {
        }
    }
}
