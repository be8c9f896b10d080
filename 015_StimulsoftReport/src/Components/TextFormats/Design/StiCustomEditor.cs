/*
 * Editor for custom text formats: a list of predefined masks read from localization, plus a mask
 * box whose drop-down offers the report's data dictionary. The constructor fills the list through
 * Build, which appends to the inherited Formats collection in step with the list items, so a list
 * index maps straight to a Formats entry. It then preselects the entry equal to the service's
 * current format. Picking an item or typing a mask writes the mask back to the service's
 * StringFormat. The report field must be set before the drop-down opens, because the tree fill
 * reads its dictionary.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;

#endregion

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	[ToolboxItem(false)]
	public class StiCustomEditor : StiFormatEditor
	{
		#region Fields
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox lbFormats;
		private System.Windows.Forms.Label lbFormatMask;
		private Stimulsoft.Controls.StiTreeViewBox ebFormatMask;
		private StiCustomFormatService service;
		internal StiReport report;
		#endregion

		#region Constructors
		public StiCustomEditor(StiCustomFormatService service)
		{
			InitializeComponent();
			this.service = service;
			// Build returns -1 when the current format matches no mask, which leaves the list with
			// no selection.
			this.lbFormats.SelectedIndex = this.Build(service, "custom", this.lbFormats.Items);
			this.ebFormatMask.Text = service.StringFormat;

			if (!this.DesignMode)this.Localize();
		}

		/// <summary>
		/// Localize control
		/// </summary>
		private void Localize()
		{
			this.lbFormatMask.Text = Base.Localization.StiLocalization.Get("FormFormatEditor", "FormatMask");
		}
		#endregion

		#region Methods
		/// <summary>
		/// Scans the localization keys of the Formats group and keeps every key that contains
		/// category. A value starting with '*' is shown by example: Formats receives the mask
		/// without the star, and the list shows a star followed by the service's Sample formatted
		/// with that mask. Other values go into both collections unchanged. Returns the position of
		/// the first mask equal to service.StringFormat, or -1 if none matches.
		/// </summary>
		protected override int Build(StiFormatService service, string category, ListBox.ObjectCollection items)
		{
			int indexOld = 0;
			// Format items list
			string[] keys = Base.Localization.StiLocalization.GetKeys("Formats");
			foreach(string key in keys)
			{				
				// This is a substring test, so a key containing the category anywhere matches, not
				// only a key that starts with it.
				if(key.IndexOf(category) > -1)
				{
					string str = Base.Localization.StiLocalization.Get("Formats", key);
					if (str != null)
					{
						if (str.Length > 0 && str[0] == '*')
						{
							this.Formats.Add(str.Substring(1));
							items.Add('*' + service.Format(str.Substring(1), service.Sample));
						}
						else
						{
							this.Formats.Add(str);
							items.Add(str);
						}
					}
				}
			}
			// The stored masks are compared here, not the displayed strings, so starred entries
			// match by their mask rather than by their sample text.
			foreach (string str in this.Formats)
			{				
				if (str == service.StringFormat) 
					return indexOld;

				indexOld++;
			}
			return -1;
		}
		
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbFormats = new System.Windows.Forms.ListBox();
			this.lbFormatMask = new System.Windows.Forms.Label();
			this.ebFormatMask = new Stimulsoft.Controls.StiTreeViewBox();
			this.SuspendLayout();
			// 
			// lbFormats
			// 
			this.lbFormats.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbFormats.BackColor = System.Drawing.SystemColors.Window;
			this.lbFormats.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbFormats.IntegralHeight = false;
			this.lbFormats.Location = new System.Drawing.Point(0, 24);
			this.lbFormats.Name = "lbFormats";
			this.lbFormats.Size = new System.Drawing.Size(216, 160);
			this.lbFormats.TabIndex = 0;
			this.lbFormats.SelectedIndexChanged += new System.EventHandler(this.lbFormats_SelectedIndexChanged);
			// 
			// lbFormatMask
			// 
			this.lbFormatMask.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbFormatMask.Location = new System.Drawing.Point(8, 0);
			this.lbFormatMask.Name = "lbFormatMask";
			this.lbFormatMask.Size = new System.Drawing.Size(88, 20);
			this.lbFormatMask.TabIndex = 1;
			this.lbFormatMask.Text = "FormatMask";
			this.lbFormatMask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ebFormatMask
			// 
			this.ebFormatMask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ebFormatMask.BackColor = System.Drawing.SystemColors.Window;
			this.ebFormatMask.DropDownWidth = 200;
			this.ebFormatMask.Flat = false;
			this.ebFormatMask.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ebFormatMask.Location = new System.Drawing.Point(96, 0);
			this.ebFormatMask.Name = "ebFormatMask";
			this.ebFormatMask.ReadOnly = false;
			this.ebFormatMask.Size = new System.Drawing.Size(112, 20);
			this.ebFormatMask.TabIndex = 2;
			this.ebFormatMask.TextChanged += new System.EventHandler(this.ebFormatMask_TextChanged);
			this.ebFormatMask.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.ebFormatMask_ValueChanged);
			this.ebFormatMask.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.ebFormatMask_TreeNodesFill);
			// 
			// StiCustomEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.ebFormatMask,
                                                                          this.lbFormatMask,
                                                                          this.lbFormats});
			this.Name = "StiCustomEditor";
			this.Size = new System.Drawing.Size(216, 184);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events
		private void lbFormats_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The list index is used to read Formats directly, which relies on Build having added
			// to both collections in the same order.
			this.ebFormatMask.Text = (string)this.Formats[lbFormats.SelectedIndex];
			this.service.StringFormat = (string)this.Formats[lbFormats.SelectedIndex];
		}

		private void ebFormatMask_TextChanged(object sender, System.EventArgs e)
		{
			this.service.StringFormat = ebFormatMask.Text;
		}
		/// <summary>
		/// Placeholder text for no binding: the localized word for No, wrapped in square brackets.
		/// </summary>
		private string No 
		{
			get 
			{
				return '[' + Stimulsoft.Base.Localization.StiLocalization.Get("Report", "No") + ']';
			}
		}
		/// <summary>
		/// Walks down from node, taking at each level the child whose name, passed through
		/// CorrectName, equals the next path part. Stops at the first level with no match and
		/// returns the deepest node reached.
		/// </summary>
		private TreeNode SelectNode(TreeNode node, string[] strs, int index)
		{
			TreeNode treeNode = null;
			foreach (TreeNode nd in node.Nodes)
			{
				if (StiNameValidator.CorrectName(nd.Text) == strs[index])
				{
					treeNode = nd;
					break;
				}
			}
			if (treeNode == null) return node;
			return this.SelectNode(treeNode, strs, ++index);
		}

		/// <summary>
		/// The placeholder node goes in first, at index 0, and the dictionary's data tree follows
		/// it, drawn with the data builder's image list.
		/// </summary>
		private void ebFormatMask_TreeNodesFill(object sender, Stimulsoft.Controls.StiTreeNodesFillEventArgs e)
		{
			System.Windows.Forms.TreeNode nd = new System.Windows.Forms.TreeNode(this.No);
			nd.ImageIndex = 0;
			nd.SelectedImageIndex = 0;			
			e.TreeView.ImageList = Stimulsoft.Report.Dictionary.StiDataBuilder.Images;
			e.Nodes.Add(nd);

			StiDataBuilder builder = new StiDataBuilder();

			TreeNode var = new TreeNode();
			builder.Build(e.Nodes, this.report.Dictionary, true, true);

			if (var != null)
			{
				if (var.Nodes.Count > 0)
				{
					e.Nodes.Add(var);
					Stimulsoft.Controls.StiTreeViewBox box = sender as Stimulsoft.Controls.StiTreeViewBox;
					if (box.Text == this.No)
					{
						e.TreeView.SelectedNode = e.Nodes[0];
					}
					else
					{						
						string[] strs = box.Text.Split('.');
						e.TreeView.SelectedNode = SelectNode(e.Nodes[1], strs, 0);
					}
				}
			}
		}

		/// <summary>
		/// Turns the chosen tree value into mask text. The placeholder, or no selected node, clears
		/// the text. A data column node becomes its column path in braces, and any other node wraps
		/// the shown text in braces.
		/// </summary>
		private void ebFormatMask_ValueChanged(object sender, Stimulsoft.Controls.StiValueChangedEventArgs e)
		{
			if (e.Text != this.No)
			{
				TreeNode nd = e.TreeView.SelectedNode;
				if (nd != null)
				{
					if (!(nd.Tag is Stimulsoft.Report.Dictionary.StiDataColumn))
					{
						e.Text = '{' + e.Text + '}';
					}
					else
					{
						string data = Stimulsoft.Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(nd);
						e.Text =  '{' + data + '}';
					}
				}
				else
				{
					e.Text = "";
				}
			}
			else
			{
				e.Text = "";
			}
		}
		#endregion
	}
}
