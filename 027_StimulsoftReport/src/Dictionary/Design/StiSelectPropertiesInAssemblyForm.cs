/*
 * Shows the public types of a given assembly as a checkable tree grouped by namespace, then class,
 * then property, and hands back the checked property nodes. The constructor stores the assembly
 * and hooks Load, which builds the tree once. Checking any node cascades the same state to all of
 * its descendants. Pressing OK collects checked nodes that carry a property type in their Tag into
 * SelectColumns before the dialog closes. Window settings are loaded in the constructor and saved
 * when the form closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Security;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design;
using Newtonsoft.Json;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Provides a form for selecting properties of the types in an assembly.
    /// </summary>
	public class StiSelectPropertiesInAssemblyForm : StiForm
	{
		#region Fields
        private StiButton btOk;
        private StiButton btCancel;
		private IContainer components;
		private StiTreeViewUX treeViewProperties;
		private Assembly assembly;
		#endregion

		#region Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.treeViewProperties = new Stimulsoft.Controls.StiTreeViewUX();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(564, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(4);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(730, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // treeViewProperties
            // 
            this.treeViewProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewProperties.CheckBoxes = true;
            this.treeViewProperties.Location = new System.Drawing.Point(24, 23);
            this.treeViewProperties.Margin = new System.Windows.Forms.Padding(4);
            this.treeViewProperties.Name = "treeViewProperties";
            this.treeViewProperties.SelectedImageIndex = 0;
            this.treeViewProperties.Size = new System.Drawing.Size(856, 915);
            this.treeViewProperties.Sorted = true;
            this.treeViewProperties.TabIndex = 3;
            this.treeViewProperties.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewProperties_BeforeCheck);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 962);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(4);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(904, 100);
            this.stiGroupLine1.TabIndex = 4;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(714, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiSelectPropertiesInAssemblyForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(904, 1062);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.treeViewProperties);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSelectPropertiesInAssemblyForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Properties";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		

		private void Localize()
		{
			this.Text = StiLocalization.Get("FormTitles", "ConnectionSelectForm");
			btOk.Text = StiLocalization.Get("Buttons", "Ok");
			btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		/// <summary>
		/// The images are added in the order namespace, class, property, so they get indexes 0, 1
		/// and 2, which Build passes when it creates each kind of node.
		/// </summary>
		private void DoScaling()
		{
			var imageList = new ImageList();
			imageList.ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16);
			imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

			imageList.Images.Add(StiReportImages.Dictionary.Namespace(StiImageSize.Small));
			imageList.Images.Add(StiReportImages.Dictionary.Object(StiImageSize.Small));
			imageList.Images.Add(StiReportImages.Dictionary.Property(StiImageSize.Small));

			treeViewProperties.ImageList = imageList;
		}

		/// <summary>
		/// Walks the tree depth first. Only property nodes have a Tag, so a checked namespace or
		/// class node is not added, but its children are still visited.
		/// </summary>
		private void ParseNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{				
				if((node.Checked) && (node.Tag != null))
				{
                    SelectColumns.Add(node);
				}

				if (node.Nodes.Count > 0)
				{
					ParseNodes(node.Nodes);
				}
			}
		}

		private void This_Load(object sender, EventArgs e)
		{
			// Unsubscribing first means the tree is built only on the first Load.
			this.Load -= This_Load;

			Build();
		}

		/// <summary>
		/// Set while SetChecked runs, because setting Checked on each child raises BeforeCheck
		/// again; without the flag every child would start its own nested cascade.
		/// </summary>
		private bool lockObject = false;

		/// <summary>
		/// Clears the tree and leaves it empty if no assembly was given.
		/// </summary>
		public void Build()
		{
            bool showRelease = true;
            try
            {
                treeViewProperties.Nodes.Clear();
                if (this.assembly == null)
                    return;

                // Get types from assembly
                #region Types
                Type[] types = null;
                bool isTypeLoadException = false;
                try
                {
                    types = this.assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // A partial load leaves null entries in ex.Types for the types that failed, so
                    // they are dropped and the loadable ones are still listed.
                    types = ex.Types.Where(t => t != null).ToArray();
                    isTypeLoadException = true;
                }
                #endregion
                
                // namespace tree nodes cache
                Hashtable tableNamespace = new Hashtable();
                     
                foreach (Type type in types)
                {
                    // Nested types report IsPublic as false, so only top-level public types are
                    // shown.
                    if (type.IsPublic)
                    {
                        #region Properties
                        BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty;
                        // Public instance properties, including inherited ones; a type with none
                        // gets no class node and may create no namespace node.
                        PropertyInfo[] properties = type.GetProperties(flags);
                        if (properties.Length > 0)
                        {
                            // Once a partial load has produced visible nodes, the later error is
                            // shown without closing the form, so the user keeps the partial tree.
                            if (isTypeLoadException) showRelease = false;
                            // add namespace node
                            string namespaceName = type.Namespace;
                            // Types in the global namespace are grouped under a node with an empty
                            // name.
                            if (namespaceName == null)
                                namespaceName = string.Empty;
                            // The table keeps one root node per namespace, so every class in a
                            // namespace lands under the same node.
                            TreeNode namespaceNode = tableNamespace[namespaceName] as TreeNode;
                            if (namespaceNode == null)
                            {
                                namespaceNode = new TreeNode(namespaceName, 0, 0);
                                treeViewProperties.Nodes.Add(namespaceNode);
                                tableNamespace[namespaceName] = namespaceNode;
                            }

                            // add class node
                            TreeNode classNode = new TreeNode(type.Name, 1, 1);
                            namespaceNode.Nodes.Add(classNode);

                            // add properties nodes
                            foreach (PropertyInfo property in properties)
                            {
                                TreeNode propertyNode = new TreeNode(property.Name, 2, 2);
                                // The Tag holds the property's Type and marks the node as
                                // selectable for ParseNodes.
                                propertyNode.Tag = property.PropertyType;
                                classNode.Nodes.Add(propertyNode);
                            }
                        }
                        #endregion
                    }
                }

                #region Fix ReflectionTypeLoadException Exceptions
                // The repeated call throws into the catch below, and showRelease then decides
                // whether the dialog closes.
                if (isTypeLoadException)
                {
                    // repeat the call so that the load error is reported
                    types = this.assembly.GetTypes();
                }
                #endregion
			}
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
                if (showRelease)
                    this.Close();
            }
		}

		private static void SetChecked(TreeNode node, bool isCkecked)
		{
			foreach (TreeNode innerNode in node.Nodes)
			{
				innerNode.Checked = isCkecked;
				SetChecked(innerNode, isCkecked);
			}
		}

		private void TreeViewProperties_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (!lockObject)
			{
				// BeforeCheck fires before the state changes, so the new state is the inverse of
				// the current one; for example, an unchecked class node passes true to all of its
				// properties.
				bool isCheckedNode = !e.Node.Checked;
				lockObject = true;				
				SetChecked(e.Node, isCheckedNode);
				lockObject = false;
			}
		}
		#endregion

        #region Properties
        #region Properties.Public
        /// <summary>
        /// Filled by ParseNodes when OK is pressed; callers read each node's Text as the property
        /// name and its Tag as the property type.
        /// </summary>
        public List<TreeNode> SelectColumns = new List<TreeNode>();
        private StiButtonPanel stiGroupLine1;
        private StiToolButton separatorButtons;
        #endregion
        #endregion

        public StiSelectPropertiesInAssemblyForm(Assembly assembly)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            InitializeComponent();
            // In design mode the assembly is not stored and nothing else is set up.
            if (this.DesignMode) return;

            this.assembly = assembly;

            this.Localize();
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
            this.ShowIcon = false;

            // The tree is built on Load rather than here, so any error is shown once the form
            // exists and can close it.
            this.Load += This_Load;

            DoScaling();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the window state loaded by StiFormSettings.Load in the constructor.
            StiFormSettings.Save(this);
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            ParseNodes(treeViewProperties.Nodes);
            // Setting DialogResult closes the modal dialog with OK once SelectColumns is filled.
            this.DialogResult = DialogResult.OK;
        }
    }
}
