using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// Describes a cell of a table that shows a check box.
    /// </summary>
    public class StiTableCellCheckBox : StiCheckBox, IStiTableCell
    {
        #region IStiTableCell
        [Browsable(false)]
        public StiTablceCellType CellType
        {
            get
            {
                return StiTablceCellType.CheckBox;
            }
            set
            {
                StiTable.ChangeCellType(this, value);
            }
        }

        [StiSerializable]
        [DefaultValue(0)]
        [Browsable(false)]
        public int ID { get; set; }

        [StiSerializable]
        [DefaultValue(0)]
        [Browsable(false)]
        public int Column { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the cell keeps its width when the table fits its width.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool FixedWidth { get; set; }

        /// <summary>
        /// Gets or sets how the cell is docked in its row.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiDockStyle.None)]
        public StiDockStyle CellDockStyle { get; set; } = StiDockStyle.None;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Join { get; set; }

        [StiSerializable]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool Merged { get; set; }

        public StiComponent GetJoinComponentByIndex(int index)
        {
            return StiTable.GetJoinComponent(this, index);
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyInt(nameof(ID), ID);
            jObject.AddPropertyInt(nameof(Column), Column);
            jObject.AddPropertyBool(nameof(Join), Join);
            jObject.AddPropertyBool(nameof(Merged), Merged);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ID): ID = property.DeserializeInt(); break;
                    case nameof(Column): Column = property.DeserializeInt(); break;
                    case nameof(Join): Join = property.DeserializeBool(); break;
                    case nameof(Merged): Merged = property.DeserializeBool(); break;
                }
            }
        }
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiTableCellCheckBox();
        }

        public StiTableCellCheckBox() : this(RectangleD.Empty)
        {
        }

        public StiTableCellCheckBox(RectangleD rect) : base(rect)
        {
        }
    }
}
