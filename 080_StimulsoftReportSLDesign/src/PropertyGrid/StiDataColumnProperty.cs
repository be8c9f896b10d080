/*
 * Provides a property-grid editor that lets the user pick a data column from the report's data
 * tree and writes its name into a string property of every selected object. The row shows a
 * read-only text box, an icon and a drop-down button. The tree is built only the first time the
 * popup opens, from the designer's report or, when there is no designer, from a report held in the
 * grid's Tag. Double-clicking a tree node closes the popup and writes the column name, optionally
 * qualified with its source, back through reflection.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media.Animation;
	using Stimulsoft.Controls.SL;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report.Dictionary;
	using System.Reflection;
	using Stimulsoft.Report.SL.PropertyGrid;

	public class StiDataColumnProperty : StiProperty
	{
		#region class Fields
		bool isReturnFullPath = false;
		PropertyGridTextBox textBox;
		StiTopMenuItemEx topMenuItemEx;
		StiTreeView treeView;
		PropertyGridDropDownButton btn;
		StiSLDataBuilder dataBuilderEx;
		#endregion 

		#region EventHandlers
		/// <summary>
		/// Unsubscribes itself before building, so the tree and data builder are created once, on
		/// the first open, and reused on later opens.
		/// </summary>
		private void btn_OpenPopup(object sender, EventArgs e)
		{
			this.btn.PopupOpened -= new EventHandler(btn_OpenPopup);
			this.btn.DropDownContent = this.CreateDropDownContent(this.btn);
		}

		/// <summary>
		/// A node whose Tag is not a column still writes a value: the text box is cleared and the
		/// empty string is stored.
		/// </summary>
		private void treeView_MouseDoubleClick(object sender, StiTreeViewDoubleClickEventArgs e)
		{
			this.btn.ClosePopup();
			StiDataColumn dataColumn = e.Item.Tag as StiDataColumn;
			if (dataColumn == null)
			{
                this.textBox.Text = string.Empty;
			}
			else if (this.isReturnFullPath)
			{
				System.Text.StringBuilder path = new System.Text.StringBuilder();
				path.Append(dataColumn.Name);
				if (dataColumn.BusinessObject != null)
				{
                    // Each parent is inserted at position 0, so the outermost object ends up
                    // first: column Name under Orders under Customers gives Orders.Name, then
                    // Customers.Orders.Name.
                    for (StiBusinessObject item = dataColumn.BusinessObject; item != null; item = item.ParentBusinessObject)
					{
						path.Insert(0, item.Name + ".");
					}
				}
				else if (dataColumn.DataSource is StiDataTableSource)
				{
                    path.Insert(0, dataColumn.DataSource.Name + ".");
				}
				this.textBox.Text = path.ToString();
			}
			else
			{
                this.textBox.Text = dataColumn.Name;
			}
			// The text box is the single source of the stored value, so it must be set before this
			// call.
			this.SetNewValue(this.textBox.Text);
		}
		#endregion

		/// <summary>
		/// The expand and collapse handlers are attached before BuildTreeView fills the tree. The
		/// data builder is also created here, before it is filled, because TreeView_Expanded uses
		/// it.
		/// </summary>
		public StiTopMenuItemEx CreateDropDownContent(PropertyGridDropDownButton btn)
		{
			this.topMenuItemEx = new StiTopMenuItemEx();
			this.treeView = new StiTreeView();
			this.treeView.Expanded += new StiTreeViewHandler(TreeView_Expanded);
			this.treeView.Collapsed += new StiTreeViewHandler(TreeView_Collapsed);
			this.treeView.Width = 200;
			this.treeView.Height = 250;
			this.treeView.BorderBrush = null;
			this.dataBuilderEx = new StiSLDataBuilder();

			StiReport report = null;
			if (this.propertyGrid.DesignerControl != null)
			{
				report = this.propertyGrid.DesignerControl.Report;
			}
			else
			{
				report = this.propertyGrid.Tag as StiReport;
			}
			// The current text is passed along with the double-click handler, which is the only
			// path by which a selection reaches the property.
			StiSLDataBuilder.BuildTreeView(report, this.treeView, this.textBox.Text, new StiMouseDoubleClickDelegate(this.treeView_MouseDoubleClick));
			this.topMenuItemEx.Items.Add(this.treeView);
            this.topMenuItemEx.DropDownButton = btn;

			return this.topMenuItemEx;
		}

		/// <summary>
		/// Every selected object must expose a writable string property of this name; the value is
		/// cast to string before it is written.
		/// </summary>
		protected override void SetNewValue(object value)
		{
			for (int index = 0; index < this.objs.Length; index++)
			{
				Type t = this.objs[index].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				pi.SetValue(this.objs[index], (string)value, null);
			}
		}

		/// <summary>
		/// With several objects selected, or a null value, this yields the empty string, so the box
		/// starts blank rather than showing one object's value.
		/// </summary>
		private string CheckValue()
		{
			string returnValue = default(string);

			if (this.objs.Length == 1)
			{
				Type t = this.objs[0].GetType();
				PropertyInfo pi = t.GetProperty(this.propertyName);
				returnValue = pi.GetValue(this.objs[0], null) as string;
			}

			return returnValue ?? string.Empty;
		}

		private void Initialize()
		{
			Grid rootGrid = this.CreateGrid(22);
			Image imageConnection = StiPropertyGridHelper.GetAdditionalImage(this.propertyGrid, Stimulsoft.Report.SL.PropertyGrid.StiPropertyGridImage.PropertyGridImage16);

			this.textBox = new PropertyGridTextBox();
			this.textBox.Margin = new Thickness(3, 0, 2, 0);
            // The left padding leaves room for the icon, which is added after the text box so it
            // draws on top of it.
            this.textBox.Padding = new Thickness(21, 0, 0, 0);
			this.textBox.SetValue(Grid.ColumnProperty, 1);
			this.textBox.IsReadOnly = true;
            this.textBox.Text = this.CheckValue();

			this.btn = new PropertyGridDropDownButton();
			this.btn.Content = new DropDownArrow();
			this.btn.Width = 18;
			this.btn.Height = 13;
			this.btn.Margin = new Thickness(0, 0, 5, 0);
			this.btn.HorizontalAlignment = HorizontalAlignment.Right;
			// The button shares column 1 with the text box and is right-aligned, so it sits over
			// the box's right edge.
			this.btn.SetValue(Grid.ColumnProperty, 1);
			this.btn.PopupOpened += new EventHandler(btn_OpenPopup);


			rootGrid.Children.Add(this.textBox);
			rootGrid.Children.Add(imageConnection);
			rootGrid.Children.Add(this.btn);
		}

		/// <summary>
		/// Expanding is handed to the builder made in CreateDropDownContent; collapsing uses a
		/// static builder method with the node's Tag.
		/// </summary>
		private void TreeView_Expanded(object sender, StiTreeViewEventArgs e)
		{
			this.dataBuilderEx.ExpandedDataObject(e.Item, false, null, true);
		}

		private void TreeView_Collapsed(object sender, StiTreeViewEventArgs e)
		{
			StiSLDataBuilder.CollapsedDataObject(e.Item, e.Item.Tag);
		}

		public StiDataColumnProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool returnFullPath = true)
			: base(propertyGrid, objs, propertyName)
		{
            
			this.isReturnFullPath = returnFullPath;
			this.Initialize();
		}
	}
}
