/*
 * Wraps a report dictionary data column as a checkable tree row. Name and Image are read from the
 * wrapped column on each access, and Level always reports a depth of 2. An owner that sets
 * IsChecked directly calls InvokePropertyChanged so that bound views refresh.
 */
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using System.Windows.Controls;

namespace ObtaFen.Dictionary
{
    public sealed class StiDataColumnItem : INotifyPropertyChanged, IStiTreeViewItemLevel
    {
        #region Fields
        public readonly StiDataColumn column;
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return this.column.Name;
            }
        }

        public Image Image
        {
            get
            {
                return StiCloudDataBuilderEx.GetDataColumnImageFromType(this.column.Type);
            }
        }

        /// <summary>
        /// A plain auto-property raises no change event itself, so callers that set it follow with
        /// InvokePropertyChanged, as the query item does.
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

        #region Constructors
        public StiDataColumnItem(StiDataColumn column)
        {
            this.column = column;
        }
        #endregion
    }
}
