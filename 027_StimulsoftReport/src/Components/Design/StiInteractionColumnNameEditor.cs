/*
 * Picks a data column for an interaction from a tree in a drop-down. The tree holds a "No" entry
 * plus one root for each data band of the report, whose children are built lazily by
 * StiDataBuilder when expanded. The current value, a dotted path, is preselected by walking the
 * tree. The result is an empty string for "No", a column path for a column node, or the unchanged
 * value otherwise.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;

using DialogResult = System.Windows.Forms.DialogResult;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiInteractionColumnNameEditor : System.Drawing.Design.UITypeEditor
	{
		#region Fields

		private IWindowsFormsEditorService edSvc = null;
		private StiTreeView treeView;

		#endregion

		#region Methods.override

		/// <summary>
		/// Fills the value box with a diagonal white-to-gainsboro gradient and draws the data
		/// column icon centred in it.
		/// </summary>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value != null)
			{
				Rectangle rect = e.Bounds;
				Graphics g = e.Graphics;

				using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.White, Color.Gainsboro, 45f))
				{
					g.FillRectangle(brush, rect);
				}

				int width = StiDataBuilder.Images.ImageSize.Width;
				int height = StiDataBuilder.Images.ImageSize.Height;

				// A 20-pixel-wide box with a 16-pixel icon gives x = rect.X + 2.
				int x = rect.X + (rect.Width - width) / 2;
				int y = rect.Y + (rect.Height - height) / 2;

				Rectangle r = new Rectangle(x, y, width, height);

				g.DrawImage(StiDataBuilder.Images.Images["DataColumn"], r);
			}
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}

		/// <summary>
		/// Matches strs[index] against each node's corrected text, or the relation name for
		/// relation nodes, and descends into the first node that matches. Given "A.B.C", the leaf
		/// is selected only if C is a leaf at depth three. A failed descent returns false without
		/// trying later siblings.
		/// </summary>
		private bool SelectNode(string[] strs, int index, TreeNodeCollection nodes, TreeView view)
		{
			if (strs.Length <= index) return false;
			bool result = false;
			string name = strs[index];

			foreach (TreeNode node in nodes)
			{
				string text;
				if (node.Tag is StiDataRelation)
				{
					text = ((StiDataRelation)node.Tag).Name;
				}
				else
				{
					text = node.Text;
				}
				text = StiNameValidator.CorrectName(text);
				if (text == name)
				{
					if (node.Nodes.Count == 0)
					{
						// Reaching a leaf before the last path part counts as no match.
						if (strs.Length - 1 != index) return false;
						view.SelectedNode = node;
						return true;
					}
					else
					{
						// A single "Loading" child is a placeholder for children not yet built, so
						// they are built before descending.
						if ((node.Nodes.Count == 1) && (node.Nodes[0].Text == "Loading"))
						{
							ExpandTreeNode(node);
							node.Expand();
						}
						return SelectNode(strs, index + 1, node.Nodes, view);
					}
				}
			}

			return result;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				this.treeView = new StiTreeView();
				this.treeView.BeforeExpand += new TreeViewCancelEventHandler(this.TreeNode_Expand);
				treeView.Width = 300;
				treeView.Height = 500;

				var root0 = new TreeNode(StiLocalization.Get("Report", "No"));
				root0.ImageKey = root0.SelectedImageKey = "Close";
				treeView.Nodes.Add(root0);
                
				var interaction = context.Instance as StiInteraction;
                var component = interaction.ParentComponent;
				var components = component.Report.GetComponents();

				foreach (var c in components)
                {
                    var band = c as StiDataBand;

                    // A band with both a data source and a business object gets two roots.
                    if (band != null && band.DataSource != null)
					{
						var root2 = new TreeNodeEx();
						dataBuilder.BuildDataSource(band.DataSource, ref root2, true);
						root2.Text = band.ToString();
						root2.Tag = band;
						treeView.Nodes.Add(root2);
					}

                    if (band != null && band.BusinessObject != null)
                    {
                        var root2 = new TreeNodeEx();
                        dataBuilder.BuildBusinessObject(band.BusinessObject, ref root2, true);
                        root2.Text = band.ToString();
                        root2.Tag = band;
                        treeView.Nodes.Add(root2);
                    }
				}

				// The value is split on dots and matched one level at a time from the roots.
				string[] parts = ((string)Value).Split('.');
				SelectNode(parts, 0, treeView.Nodes, treeView);

				// Falls back to the "No" entry when the path selects nothing.
				if (treeView.SelectedNode == null) treeView.SelectedNode = treeView.Nodes[0];
				treeView.ImageList = StiDataBuilder.Images;
				treeView.BorderStyle = BorderStyle.None;

				treeView.DoubleClick += new EventHandler(OnDoubleClick);
				edSvc.DropDownControl(treeView);
				treeView.ImageList = null;			

				if (treeView.SelectedNode != null)
				{
					// The "No" entry is recognised by its localized text and clears the value.
					if (treeView.SelectedNode.Text == StiLocalization.Get("Report", "No"))
						return string.Empty;

					// Only column nodes produce a new path; any other selected node leaves Value
					// as it was.
					if (treeView.SelectedNode.Tag is StiDataColumn)
					{
						return StiDataBuilder.GetDataBandColumnPathFromNode(treeView.SelectedNode, true);
					}					                    
				}	
					
				return Value;
			}
			// Returns null when the context, instance or provider is missing.
			return null;
		}

		#endregion

		#region Methods

		StiDataBuilder dataBuilder = new StiDataBuilder();


		/// <summary>
		/// For a band root, the band's data source is passed, or its business object when there is
		/// no data source. Other TreeNodeEx nodes expand without a source, and plain TreeNodes are
		/// ignored.
		/// </summary>
		private void ExpandTreeNode(TreeNode node)
		{
			TreeNodeEx nodeEx = node as TreeNodeEx;
            if (nodeEx != null && node.Tag != null)
            {
                StiDataBand band = node.Tag as StiDataBand;
                if (band != null)
                {
                    object source = null;
                    if (band.DataSource == null)
                        source = band.BusinessObject;
                    else
                        source = band.DataSource;

                    dataBuilder.ExpandedNode(nodeEx, true, source);
                }
                else
                    dataBuilder.ExpandedNode(nodeEx, true);
            }
		}


        private void TreeNode_Expand(object sender, TreeViewCancelEventArgs e)
		{
			ExpandTreeNode(e.Node);
        }

		
		/// <summary>
		/// Closes the drop-down when the "No" entry or a column node is selected, so a double-click
		/// makes that choice.
		/// </summary>
		internal void OnDoubleClick(object sender, EventArgs e)
		{
			if (treeView.SelectedNode == null)
			{
				edSvc.CloseDropDown();
			}
			if (treeView.SelectedNode.Text == StiLocalization.Get("Report", "No"))
			{
				edSvc.CloseDropDown();
			}
			if (treeView.SelectedNode.Tag is StiDataColumn)
			{
				edSvc.CloseDropDown();
			}
		}
        #endregion
    }	
}
