/*
 * Provides a property-grid drop-down for picking a data column from a tree and returns the choice
 * as a column name or dotted path. EditValue builds a fresh tree with a localized "No" entry
 * first, then fills it either from a hierarchical band's own data source or from the report
 * dictionary through StiDataBuilder, depending on what is being edited. SelectNode preselects the
 * node that matches the current value, and the tree is then shown as a drop-down. After the
 * drop-down closes, the selected node decides the return value. The edSvc and treeView fields are
 * set in EditValue and read by OnDoubleClick, so that handler works only while a drop-down opened
 * by EditValue is showing.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Design;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	#region StiDataColumnEditor
	public class StiDataColumnEditor : System.Drawing.Design.UITypeEditor
	{
		#region Structures
		/// <summary>
		/// Assigned on each EditValue call, then used by OnDoubleClick to close the drop-down that
		/// EditValue opened.
		/// </summary>
		private IWindowsFormsEditorService edSvc;
		private StiTreeView treeView;
		#endregion

		#region UITypeEditor Override Method
		/// <summary>
		/// Draws nothing for a null value; otherwise fills the swatch with a white-to-gainsboro
		/// diagonal gradient and centers image index 2 from StiDataBuilder.Images, the same index
		/// given to column nodes in the band case.
		/// </summary>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if(e.Value != null)
			{
				System.Drawing.Rectangle r = e.Bounds;
				System.Drawing.Graphics g = e.Graphics;
				using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(r, System.Drawing.Color.White, System.Drawing.Color.Gainsboro, 45.0f))
				{
					g.FillRectangle(brush, r);
				}
				int imageWidth = StiDataBuilder.Images.ImageSize.Width;
				int imageHeight = StiDataBuilder.Images.ImageSize.Height; 
				// Centers the image in the bounds; for example, bounds at X 0 and 20 wide with a
				// 16-wide image give x = 0 + (20 - 16) / 2 = 2.
				int x = r.X + (r.Width - imageWidth) / 2;
				int y = r.Y + (r.Height - imageHeight) / 2;

				Rectangle destRect = new Rectangle(x, y, imageWidth, imageHeight);
				g.DrawImage(StiDataBuilder.Images.Images[2], destRect);		
			}
		}
		
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Offers the drop-down only when an instance is being edited; without one, the base
			// style applies.
			if(context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle (context);
		}

		/// <summary>
		/// Closes the drop-down when the selected node is the "No" entry or holds a StiDataColumn.
		/// Double-clicking any other node leaves the drop-down open, so the user can keep browsing
		/// the tree.
		/// </summary>
		internal void OnDoubleClick(object sender, System.EventArgs e)
		{
			if(treeView.SelectedNode == null)edSvc.CloseDropDown();
			if(treeView.SelectedNode.Text == StiLocalization.Get("Report", "No"))edSvc.CloseDropDown();
			if(treeView.SelectedNode.Tag is StiDataColumn)edSvc.CloseDropDown();
		}

		/// <summary>
		/// Selects a tree node.
		/// </summary>
		/// <param name="strs">Path with selecting node.</param>
		/// <param name="index">Index in path strings.</param>
		/// <param name="nodes">Nodes of tree.</param>
		/// <param name="view">Treeview, which contains this nodes.</param>
		private void SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
		{
			// Matches one dot-separated segment per tree level. Relation nodes are compared by
			// NameInSource instead of their display text, and every name goes through CorrectName
			// first, so the stored path has to hold the corrected names. The first match at a
			// level is used. It is selected if it has no children or if it matches the last
			// segment; otherwise the search continues one level down. For example,
			// "Orders.Customer.Name" matches Orders at level 0, Customer at level 1 and Name at
			// level 2. If a level has no match, the selection is left as it was.
			string str = strs[index];							   

			foreach (TreeNode node in nodes)
			{
				string nameOfNode = node.Text;
				if(node.Tag is StiDataRelation)
				{
					nameOfNode = ((StiDataRelation)node.Tag).NameInSource;
				}
				nameOfNode = StiNameValidator.CorrectName(nameOfNode);
				if (nameOfNode == str)
				{
					if (node.Nodes.Count == 0 || index + 1 >= strs.Length)
					{
						view.SelectedNode = node;
						return;
					}
					this.SelectNode(strs, index + 1, node.Nodes, view);
					break;
				}
			}
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if(context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				treeView = new StiTreeView();
				treeView.Width = 200;
				treeView.Height = 200;
				// The "No" node is added before anything else so that it sits at index 0. That is
				// the fallback selection below, and choosing it returns an empty string.
				TreeNode nodeNo = new TreeNode(StiLocalization.Get("Report", "No"));
				nodeNo.ImageIndex = 0;
				nodeNo.SelectedImageIndex = 0;
				treeView.Nodes.Add(nodeNo);
                
				
				StiDataBuilder builder = new StiDataBuilder();
				StiComponent component = context.Instance as StiComponent;
				Stimulsoft.Base.Design.StiDataBindingsCollection coll = context.Instance as StiDataBindingsCollection;
				IStiSeries series = context.Instance as IStiSeries;                
				StiHierarchicalBand band = context.Instance as StiHierarchicalBand;
				// The band is tested before the component branch, so an instance that is both a
				// band and a StiComponent lists only the band's own non-calculated columns, added
				// flat under the root and without dictionary paths.
				if(band != null)
				{
					if(band != null && band.DataSource != null)
					{
						foreach(StiDataColumn column in band.DataSource.Columns)
						{
							if(!(column is StiCalcDataColumn))
							{
								TreeNode node = new TreeNode(column.Name, 2, 2);
								node.Tag = column;
								treeView.Nodes.Add(node);
							}
						}

					}
				}
				else if(component != null)
				{
					builder.Build(treeView.Nodes, component.Report.Dictionary, true, false);					
				}
				else if(coll != null)
				{
					builder.Build(treeView.Nodes, ((StiComponent)coll.Control).Report.Dictionary, true, true);
				}
				else if(series != null)
				{
					builder.Build(treeView.Nodes, series.Parent.Report.Dictionary, true, true);
				}

				// A null value becomes an empty string, which splits into a single empty segment.
				string curName = (string)Value;				 
				string[] strs = (curName ?? string.Empty).Split('.');

				SelectNode(strs, 0, treeView.Nodes, treeView);
                // When nothing in the tree matches the current value, the "No" entry is selected.
                if (treeView.SelectedNode == null)
                    treeView.SelectedNode = treeView.Nodes[0];
                
				// The image list is attached only while the drop-down is visible and is cleared
				// once DropDownControl returns.
				treeView.ImageList = StiDataBuilder.Images;
				treeView.BorderStyle = BorderStyle.None;
				treeView.DoubleClick+=new EventHandler(OnDoubleClick);
				// Blocks until the drop-down closes, whether through OnDoubleClick or through the
				// editor service.
				edSvc.DropDownControl(this.treeView);
				treeView.ImageList = null;									
		        
				// "No" maps to an empty string. A column maps to its bare name in the band case,
				// or to its full path built from the tree otherwise. Any other selection returns
				// the original value unchanged.
				if(treeView.SelectedNode != null)
				{
					if(treeView.SelectedNode.Text == StiLocalization.Get("Report", "No"))return string.Empty;
					if(treeView.SelectedNode.Tag is StiDataColumn)
					{
						if(band != null)
						{
							return ((StiDataColumn)treeView.SelectedNode.Tag).Name;
						}
						else
						{
							return StiDataBuilder.GetColumnPathFromNode(treeView.SelectedNode, true);
						}
					}
				}
                
				return Value;
			}
			// Returns null when the context, the instance or the service provider is missing.
			return null;
		}
		
		#endregion
	}
	#endregion
}
