/*
 * Wraps single data columns as check-box rows for a WPF tree view. Each row has a name, an icon
 * chosen from the column's type, a settable check flag, and a fixed level of 2. StiDataColumnItem
 * wraps a report dictionary StiDataColumn. The abstract StiSystemDataColumnItemBase adds DateType
 * and is filled either from an ADO.NET DataColumn or from the name and type of a
 * PriviVelBuildHelper.TableInfoField. Setting IsChecked raises no event by itself, so the owner
 * sets the flag and then calls InvokePropertyChanged to let the bound check box refresh.
 */
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.WCFService;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiDataColumnItem : System.ComponentModel.INotifyPropertyChanged, Stimulsoft.Controls.Wpf.ControlsV3.IStiTreeViewItemLevel
    {
        #region Fields
        /// <summary>
        /// The wrapped column; Name and Image read from it on every access, so changes to the
        /// column show up after the next refresh.
        /// </summary>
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

        public System.Windows.Controls.Image Image
        {
            get
            {
                // The icon follows the column's Type, so columns of the same type share one
                // picture; ToImage is called on each read and nothing is cached here.
                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(this.column.Type));
            }
        }

        /// <summary>
        /// A plain auto-property: assigning it notifies nobody until InvokePropertyChanged runs.
        /// </summary>
        public bool IsChecked { get; set; }
        #endregion

        #region Methods
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Always names IsChecked as the changed property, whatever was actually changed, and does
        /// nothing when no handler is attached.
        /// </summary>
        public void InvokePropertyChanged()
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsChecked"));
        }
        #endregion
        #region IStiTreeViewItemLevel
        /// <summary>
        /// Fixed depth reported to the tree view through IStiTreeViewItemLevel.
        /// </summary>
        public int Level => 2;
        #endregion
        public StiDataColumnItem(StiDataColumn column)
        {
            this.column = column;
        }
    }

    public abstract class StiSystemDataColumnItemBase : System.ComponentModel.INotifyPropertyChanged, Stimulsoft.Controls.Wpf.ControlsV3.IStiTreeViewItemLevel
    {
        #region Properties
        public abstract string Name { get; }

        public abstract System.Windows.Controls.Image Image { get; }

        /// <summary>
        /// The column's .NET type; each subclass returns the same type it passes to the icon
        /// lookup.
        /// </summary>
        public abstract System.Type DateType { get; }

        public bool IsChecked { get; set; }
        #endregion

        #region Methods
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged()
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsChecked"));
        }
        #endregion
        #region IStiTreeViewItemLevel
        public int Level => 2;
        #endregion
    }

    public sealed class StiSystemDataColumnItem : StiSystemDataColumnItemBase
    {
        #region Fields
        public readonly System.Data.DataColumn column;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.column.ColumnName;
            }
        }

        public override System.Windows.Controls.Image Image
        {
            get
            {
                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(this.column.DataType));
            }
        }

        public override System.Type DateType { get { return this.column.DataType; } }
        #endregion

        public StiSystemDataColumnItem(System.Data.DataColumn column)
        {
            this.column = column;
        }
    }

    public sealed class StiWcfSystemDataColumnItem : StiSystemDataColumnItemBase
    {
        #region Fields
        private readonly string name;
        private readonly System.Type type;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.name;
            }
        }

        public override System.Windows.Controls.Image Image
        {
            get
            {
                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(this.type));
            }
        }

        public override System.Type DateType { get { return this.type; } }
        #endregion

        /// <summary>
        /// Name and type are copied into fields here, so reassigning them on fi afterwards is not
        /// seen by this item.
        /// </summary>
        public StiWcfSystemDataColumnItem(PriviVelBuildHelper.TableInfoField fi)
        {
            this.name = fi.name;
            this.type = fi.type;
        }
    }
}
