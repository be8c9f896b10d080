/*
 * Defines the child-row contract shared by column and relation rows in the dictionary trees: an
 * abstract name, icon and data type, a plain check flag, and a tree level fixed at 2. The sealed
 * StiSystemDataColumnItem reads all three abstract values from a DataColumn. It shows a
 * primary-key icon instead of the type icon when the column is flagged as a key.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Images;
using System.Windows.Controls;
using System.Data;

namespace ObtaFen.Dictionary
{
    public abstract class StiSystemDataColumnItemBase : INotifyPropertyChanged, IStiTreeViewItemLevel
    {
        #region Properties
        public abstract string Name
        {
            get;
        }

        public abstract Image Image
        {
            get;
        }

        /// <summary>
        /// Column rows return the DataColumn's DataType and relation rows return null, so callers
        /// must allow for null.
        /// </summary>
        public abstract Type DateType
        {
            get;
        }

        /// <summary>
        /// Setting this raises nothing; parents set it and then call InvokePropertyChanged, which
        /// always reports IsChecked as the changed property.
        /// </summary>
        public bool IsChecked { get; set; }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsChecked)));
        }
        #endregion

        #region IStiTreeViewItemLevel
        public int Level
        {
            get
            {
                return 2;
            }
        }
        #endregion
    }
}

namespace ObtaFen.Dictionary
{
    public sealed class StiSystemDataColumnItem : StiSystemDataColumnItemBase
    {
        #region Fields
        public readonly DataColumn Column;
        /// <summary>
        /// Fixed at construction; the owner decides it by testing the column against the table's
        /// PrimaryKey.
        /// </summary>
        public readonly bool IsPrimaryKey;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.Column.ColumnName;
            }
        }

        public override Image Image
        {
            get
            {
                if (!this.IsPrimaryKey)
                    return StiCloudDataBuilderEx.GetDataColumnImageFromType(this.Column.DataType);
                else
                    return StiControlsWpfImages.Dictionary.Primary().ToImage();
            }
        }

        public override Type DateType
        {
            get
            {
                return this.Column.DataType;
            }
        }
        #endregion

        #region Constructors
        public StiSystemDataColumnItem(DataColumn column, bool isPrimaryKey)
        {
            this.Column = column;
            this.IsPrimaryKey = isPrimaryKey;
        }
        #endregion
    }
}
