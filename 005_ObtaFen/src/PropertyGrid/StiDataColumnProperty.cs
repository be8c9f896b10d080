/*
 * Presents a string property of the selected objects as a drop-down button whose popup is a tree
 * of data columns, and writes the double-clicked column back through reflection. The controls are
 * created only once the control is loaded, and the tree is built on the first popup open, then
 * kept as the drop-down content. For a hierarchical band whose data source or business object is
 * set, the tree is a flat list of that source's non-calculated columns headed by a "none" entry.
 * Otherwise a data builder fills the tree from the designer's current report. Picking the first
 * entry clears the value to an empty string; picking any other column sets either its bare name or
 * a path built from its tree node.
 */
using System.Linq;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDataColumnProperty : ObtaFen.PropertyGrid.StiProperty
    {
        #region Fields
        /// <summary>
        /// Drop-down whose Header shows the current column text; its Opened handler fills the popup
        /// the first time it opens.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton button;
        /// <summary>
        /// Null until the first open, then reused as the popup content on every later open.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView treeView;
        /// <summary>
        /// Stored from the constructor argument, which defaults to true.
        /// </summary>
        private bool isReturnFullPath;
        #endregion

        #region override
        /// <summary>
        /// Writes the value to the named property of each selected object through reflection, skips
        /// objects that lack it, then raises a single change notification. With several objects,
        /// oldValue ends up as the value read from the last object that had the property, and it
        /// stays null if none had it.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in this.Objs)
            {
                var property = obj.GetType().GetProperty(this.PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, value, null);
                }
            }

            this.InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// A value is shown only when exactly one object is selected. With several objects, or a
        /// value that is not a string, the header falls back to an empty string, so a mixed
        /// selection shows blank.
        /// </summary>
        private string CheckValue()
        {
            string val = null;
            if (this.Objs.Length == 1)
            {
                var property = this.Objs[0].GetType().GetProperty(this.PropertyName);
                val = property.GetValue(this.Objs[0], null) as string;
            }

            return val ?? string.Empty;
        }

        /// <summary>
        /// Gets a grid from the base class and puts the button and an icon into the same column 1.
        /// The button's 24-unit left padding leaves room for the icon in that cell.
        /// </summary>
        private void Initialize()
        {
            var grid = this.CreateGrid(null, 32);

            this.button = new Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton
            {
                Padding = new System.Windows.Thickness(24, 0, 0, 0), 
                Header = this.CheckValue()
            };
            this.button.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);
            this.button.Opened += this.OnDropDownOpened;

            var imageButton = PropertyGridV2Helper.PrepareAddImage(
                Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.VariableString()));
            imageButton.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);

            grid.Children.Add(this.button);
            grid.Children.Add(imageButton);
        }

        private void OnDropDownOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribe first, so later opens reuse this tree instead of building it again.
            this.button.Opened -= this.OnDropDownOpened;

            var comp = this.Objs[0] as Stimulsoft.Report.Components.StiComponent;
            var databindings = this.Objs[0] as Stimulsoft.Base.Design.StiDataBindingsCollection;
            var dataSeriesParent = this.Objs[0] as Stimulsoft.Report.Components.IStiSeriesParent;
            // Only this cast chooses which branch below builds the tree.
            var hierarchical = this.Objs[0] as Stimulsoft.Report.Components.StiHierarchicalBand;

            treeView = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView
            {
                BorderThickness = new System.Windows.Thickness(0),
                MinWidth = 400,
                Height = 400
            };
            treeView.MouseDoubleClick += this.OnTreeViewMouseDoubleClick;

            // A data source takes precedence; the business object is used only when the data
            // source is empty.
            if (hierarchical != null && !hierarchical.IsDataSourceEmpty)
            {
                // The first item has no Tag and is the "none" entry; the double-click handler
                // recognises it by its index 0 and clears the value.
                var item1 = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                {
                    Header = ObtaFen.Dictionary.StiWpfDataBuilderEx.GetNodeContent(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"),
                        Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close()))
                };
                this.treeView.Items.Add(item1);
                
                foreach (var dataColumn in hierarchical.DataSource.Columns.OfType<Stimulsoft.Report.Dictionary.StiDataColumn>())
                {
                    // Calculated columns are left out, so they cannot be picked here.
                    if (dataColumn is Stimulsoft.Report.Dictionary.StiCalcDataColumn)
                        continue;

                    // Tag keeps the column object so the double-click handler can read its name
                    // back.
                    var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                    {
                        Header = ObtaFen.Dictionary.StiWpfDataBuilderEx.GetNodeContent(dataColumn.Name,
                            ObtaFen.Dictionary.StiWpfDataBuilderEx.GetDataColumnImageFromType(dataColumn.Type)), Tag = dataColumn
                    };
                    this.treeView.Items.Add(item);
                }
            }
            else if (hierarchical != null && !hierarchical.IsBusinessObjectEmpty)
            {
                var item1 = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                {
                    Header = ObtaFen.Dictionary.StiWpfDataBuilderEx.GetNodeContent(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"),
                        Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close()))
                };
                this.treeView.Items.Add(item1);
                
                foreach (var dataColumn in hierarchical.BusinessObject.Columns.OfType<Stimulsoft.Report.Dictionary.StiDataColumn>())
                {
                    if (dataColumn is Stimulsoft.Report.Dictionary.StiCalcDataColumn)
                        continue;

                    var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                    {
                        Header = ObtaFen.Dictionary.StiWpfDataBuilderEx.GetNodeContent(dataColumn.Name,
                            ObtaFen.Dictionary.StiWpfDataBuilderEx.GetDataColumnImageFromType(dataColumn.Type)), Tag = dataColumn
                    };
                    this.treeView.Items.Add(item);
                }
            }
            else
            {
                // Reached when the object is not a hierarchical band or both of its sources are
                // empty.
                var dataBuilder = new ObtaFen.Dictionary.StiWpfDataBuilderEx();
                dataBuilder.BuildTreeView(Shell.designerControl.Report, this.treeView, null);
            }

            // Assigned last, so the popup receives a fully filled tree.
            this.button.DropDownContent = this.treeView;
        }

        private void OnTreeViewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Reads the current selection rather than the clicked element, so the double-click
            // acts on whichever item is selected at that moment.
            var item = this.treeView.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            var hierarchical = this.Objs[0] as Stimulsoft.Report.Components.StiHierarchicalBand;

            // Index 0 is the "none" entry in the band lists; choosing it clears both the header
            // and the property to an empty string.
            if (item != null && item == this.treeView.Items[0])
            {
                this.button.Header = string.Empty;
                this.SetNewValue(string.Empty);
            }
            else if (item != null)
            {
                var dataColumn = item.Tag as Stimulsoft.Report.Dictionary.StiDataColumn;
                // Items whose Tag is not a data column change nothing, but the popup still closes.
                if (dataColumn != null)
                {
                    // Band columns are stored by bare name; columns from the report tree get a
                    // path built from their tree node.
                    var columnName = hierarchical != null ? dataColumn.Name : ObtaFen.Dictionary.StiWpfDataBuilderEx.GetColumnPathFromNode(item, true);
                    this.button.Header = columnName;
                    this.SetNewValue(columnName);
                }
            }

            // Closes the popup on every double-click, including one that changed nothing.
            this.button.ClosePopup();
        }

        /// <summary>
        /// Detaching here stops a second Loaded event, as WPF raises after the control is reloaded,
        /// from adding the controls again.
        /// </summary>
        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.Initialize();
        }
        #endregion

        /// <summary>
        /// Only subscribes to Loaded; no child controls exist until the first load.
        /// </summary>
        public StiDataColumnProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool returnFullPath = true) :
            base(propertyGrid, objs, propertyName)
        {
            this.isReturnFullPath = returnFullPath;

            this.Loaded += this.This_Loaded;
        }
    }
}
