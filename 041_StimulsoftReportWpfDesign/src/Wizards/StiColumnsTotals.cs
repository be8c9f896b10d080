/*
 * Lets the user pick an aggregate function for each selected column in the columns wizard. Each
 * row is a combo box in spFunction paired with a label in spColumn, both added by AddItem, so rows
 * line up by index. Setting SelectedColumns or SelectedColumn builds the rows from a tree view's
 * items. GetItemsChanges then reads back, in row order, the chosen function service or null for
 * each row. The constructor must create the function list before any rows are added, because every
 * combo box shares it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using WpfColor = System.Windows.Media.Color;
using WpfBrush = System.Windows.Media.Brush;
using WpfPen = System.Windows.Media.Pen;
using WpfColors = System.Windows.Media.Colors;
using WpfColorConverter = System.Windows.Media.ColorConverter;
using GdiPen = System.Drawing.Pen;
using GdiBrush = System.Drawing.Brush;
using GdiGraphics = System.Drawing.Graphics;
using GdiGraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
using GdiFillMode = System.Drawing.Drawing2D.FillMode;
using GdiSolidBrush = System.Drawing.SolidBrush;
using GdiBitmap = System.Drawing.Bitmap;
using GdiPointF = System.Drawing.PointF;
using GdiRectangle = System.Drawing.RectangleF;
using GdiColorConverter = System.Drawing.ColorConverter;
using System.Linq;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
	/// <summary>
	/// Interaction logic for StiColumnsTotals.xaml
	/// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsTotals : UserControl
    {
		#region Fields
		/// <summary>
		/// Localized "no function" text. It is the first list entry and the default selection, and
		/// GetItemsChanges compares each combo's Text against it to mean "no aggregate".
		/// </summary>
		private string noFunction;
		#endregion

		#region Properties
        private StiTreeView selectedColumns;
        /// <summary>
        /// Setting a non-null tree view immediately adds one row per item. Rows are added after any
        /// existing ones; none are removed.
        /// </summary>
        public StiTreeView SelectedColumns
        {
            get
            {
                return selectedColumns;
            }
            set
            {
                selectedColumns = value;
                if (value != null) Build();
            }
        }

        private StiTreeView selectedColumn;
        /// <summary>
        /// Setting it adds rows only for items whose text starts with DataSourceName, so
        /// DataSourceName must be set to a non-null value first, or StartsWith throws.
        /// </summary>
        public StiTreeView SelectedColumn
        {
            get
            {
                return selectedColumn;
            }
            set
            {
                selectedColumn = value;
                if (value != null) MultiBuild();
            }
        }

        private string dataSourceName;
        public string DataSourceName
        {
            get
            {
                return dataSourceName;
            }
            set
            {
                dataSourceName = value;
            }
        }

        private StiDataSource dataSource;
        public StiDataSource DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
            }
        }

        private List<string> aggregateFunctions;
        public List<string> AggregateFunctions
        {
            get
            {
                return aggregateFunctions;
            }
        }

        private Hashtable aggregateFunctionsHash;
        public Hashtable AggregateFunctionsHash
        {
            get
            {
                return aggregateFunctionsHash;
            }
        }

        #endregion

        #region Methods
		/// <summary>
		/// The placeholder maps to null in the hash. Enabled aggregate services are added by
		/// ServiceName, and when two services share a name only the first one found is kept.
		/// </summary>
		private void CreateListAggregateFunctions()
		{
			aggregateFunctions = new List<string>();
			aggregateFunctionsHash = new Hashtable();

			noFunction = StiLocalization.Get("Wizards", "NoFunction");
			this.aggregateFunctions.Add(noFunction);
			this.aggregateFunctionsHash.Add(noFunction, null);
			
			foreach (StiAggregateFunctionService func in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
			{
				if (aggregateFunctionsHash[func.ServiceName] == null)
				{
					aggregateFunctionsHash[func.ServiceName] = func;
					aggregateFunctions.Add(func.ServiceName);
				}
			}
		}
        /// <summary>
        /// The label copies the combo's height so each label sits level with its combo box. All
        /// combos reference the same aggregateFunctions list.
        /// </summary>
        private void AddItem(string text, int margin, int bottom)
        {
            StiComboBox comboBox = new StiComboBox();
            comboBox.ItemsSource = this.aggregateFunctions;
            comboBox.SelectedItem = this.noFunction;
            comboBox.Margin = new Thickness(margin);
            this.spFunction.Children.Add(comboBox);

            TextBlock block = new TextBlock();
            block.Height = comboBox.Height;
            block.Text = text;
            block.Margin = new Thickness(4, 6, 4, bottom);
            this.spColumn.Children.Add(block);
        }
        /// <summary>
        /// Node items get their text from the tree view helper. Other items use the header's
        /// TextBlock, which may yield an empty label.
        /// </summary>
        private void Build()
        {
            foreach (StiTreeViewItem item in SelectedColumns.Items)
            {
                NodeTreeViewItem nodeItem = item as NodeTreeViewItem;
                if (nodeItem != null)
                {
                    this.AddItem(StiTreeViewHelper.GetTextFromNode(nodeItem), 4, 2);
                }
                else
                {
                    this.AddItem(GetTextTreeViewItem(item), 4, 2);
                }
            }
        }
        private void MultiBuild()
        {
            foreach (StiTreeViewItem item in SelectedColumn.Items)
            {
                string text = GetTextTreeViewItem(item);
                if (text.StartsWith(dataSourceName))
                {
                    this.AddItem(text, 2, 4);
                }
            }
        }

        /// <summary>
        /// Returns one entry per combo box in panel order: the StiAggregateFunctionService looked
        /// up by the combo's text, or null when the placeholder is shown.
        /// </summary>
        internal ArrayList GetItemsChanges()
        {
            ArrayList list = new ArrayList();

            for (int index = 0; index < this.spFunction.Children.Count; index++)
            {
                StiComboBox colu = this.spFunction.Children[index] as StiComboBox;

                if (((StiComboBox)this.spFunction.Children[index]).Text != this.noFunction)
                {
                    list.Add(this.aggregateFunctionsHash[colu.Text]);
                }
                else
                {
                    list.Add(null);
                }
            }

            return list;
        }
        /// <summary>
        /// Same lookup as the parameterless overload, but appends to the caller's list and returns
        /// that same list, so the rows follow any entries it already holds.
        /// </summary>
        internal ArrayList GetItemsChanges(ref ArrayList table)
        {
            for (int index = 0; index < this.spFunction.Children.Count; index++)
            {
                StiComboBox colu = this.spFunction.Children[index] as StiComboBox;

                if (((StiComboBox)this.spFunction.Children[index]).Text != this.noFunction)
                {
                    table.Add(this.aggregateFunctionsHash[colu.Text]);
                }
                else
                {
                    table.Add(null);
                }
            }

            return table;
        }

        /// <summary>
        /// Expects a header StackPanel with exactly two children, the second being a TextBlock. Any
        /// other shape, or a null item, gives an empty string.
        /// </summary>
        private string GetTextTreeViewItem(StiTreeViewItem item)
        {
            if (item != null)
            {
                StackPanel panel = item.Header as StackPanel;
                if (panel != null)
                {
                    if (panel.Children.Count == 2 && panel.Children[1] is TextBlock)
                    {
                        return ((TextBlock)panel.Children[1]).Text;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            return string.Empty;
        }

        #endregion

        #region Localization
        private void Localize()
        {
            this.lbColumn.Text = StiLocalization.Get("PropertyMain", "Column") + ":";
            this.lbFunction.Text = StiLocalization.Get("PropertyMain", "Function") + ":";
        }
        #endregion

        #region Constructors
        public StiColumnsTotals()
        {
            InitializeComponent();

            this.Localize();
            this.CreateListAggregateFunctions();
        }
        #endregion
    }
}
