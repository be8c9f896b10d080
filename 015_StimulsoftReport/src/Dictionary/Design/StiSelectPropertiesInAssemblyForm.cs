/*
 * A dialog that lists the public instance properties of an assembly's public types. Nodes are
 * grouped as namespace, then type, then property, each with a check box. Build fills the tree from
 * the assembly passed to the constructor. On OK, ParseNodes walks the tree and collects the
 * checked property nodes into SelectColumns. The form's placement is restored when it opens and
 * saved when it closes through the shared settings store.
 */
#region using
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiSelectPropertiesInAssemblyForm : System.Windows.Forms.Form
    {
        #region Fields
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeViewProperties;
        private ImageList ilProperties;
        private Assembly assembly;
        /// <summary>
        /// Holds the checked TreeNode objects themselves, not types. Each one's Tag holds the
        /// property's Type.
        /// </summary>
        public ArrayList SelectColumns = new ArrayList();
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "ConnectionSelectForm");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiSelectPropertiesInAssemblyForm));
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.ilProperties = new System.Windows.Forms.ImageList(this.components);
            this.treeViewProperties = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btOk.Location = new System.Drawing.Point(288, 533);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(368, 533);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            // 
            // ilProperties
            // 
            this.ilProperties.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilProperties.ImageSize = new System.Drawing.Size(16, 16);
            this.ilProperties.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilProperties.ImageStream")));
            this.ilProperties.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // treeViewProperties
            // 
            this.treeViewProperties.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.treeViewProperties.CheckBoxes = true;
            this.treeViewProperties.ImageList = this.ilProperties;
            this.treeViewProperties.Location = new System.Drawing.Point(4, 4);
            this.treeViewProperties.Name = "treeViewProperties";
            this.treeViewProperties.Size = new System.Drawing.Size(448, 520);
            this.treeViewProperties.Sorted = true;
            this.treeViewProperties.TabIndex = 3;
            // 
            // StiSelectPropertiesInAssemblyForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(456, 564);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.treeViewProperties,
                                                                          this.btCancel,
                                                                          this.btOk});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSelectPropertiesInAssemblyForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Properties";
            this.Closed += new System.EventHandler(this.PriviVelSelectForm_Closed);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Only property nodes have a Tag, so checked namespace or type nodes are skipped. The
        /// recursion still descends into them, so their checked children are found.
        /// </summary>
        private void ParseNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag != null) this.SelectColumns.Add(node);

                if (node.Nodes.Count > 0)
                    this.ParseNodes(node.Nodes);
            }
        }

        private void btOk_Click(object sender, System.EventArgs e)
        {
            // Items are appended without clearing the list first, and the form then closes with
            // DialogResult.OK.
            this.ParseNodes(this.treeViewProperties.Nodes);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void Build()
        {
            treeViewProperties.Nodes.Clear();
            // Maps a namespace name to its node, so types that share a namespace all go under a
            // single root node.
            Hashtable namespaces = new Hashtable();

            // GetTypes throws ReflectionTypeLoadException if any type in the assembly cannot be
            // loaded.
            Type[] types = this.assembly.GetTypes();
            foreach (Type type in types)
            {
                if (type.IsPublic)
                {
                    PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                    // Types with no public instance properties get no node, so no empty namespace
                    // node is created.
                    if (properties.Length > 0)
                    {
                        // Types in the global namespace are grouped under an empty-named node.
                        string nsName = type.Namespace == null ? string.Empty : type.Namespace;
                        TreeNode nsNode = namespaces[nsName] as TreeNode;
                        if (nsNode == null)
                        {
                            // The image indexes 0, 1 and 2 mark namespace, type and property nodes
                            // in ilProperties.
                            nsNode = new TreeNode(nsName, 0, 0);
                            treeViewProperties.Nodes.Add(nsNode);
                            namespaces[nsName] = nsNode;
                        }
                        TreeNode typeNode = new TreeNode(type.Name, 1, 1);
                        nsNode.Nodes.Add(typeNode);

                        foreach (PropertyInfo property in properties)
                        {
                            TreeNode propertyNode = new TreeNode(property.Name, 2, 2);
                            // The property's Type in Tag is what marks a node as selectable for
                            // ParseNodes.
                            propertyNode.Tag = property.PropertyType;
                            typeNode.Nodes.Add(propertyNode);
                        }
                    }
                }

            }
        }

        private void PriviVelSelectForm_Closed(object sender, System.EventArgs e)
        {
            // The stored settings are loaded first, then this form's state is written into them,
            // and the whole set is saved.
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }

        #endregion
        #region Methods.Constructor
        public StiSelectPropertiesInAssemblyForm(Assembly assembly)
        {
            //Init
            this.InitializeComponent();
            // The assembly must be assigned before Build, which reads it.
            this.assembly = assembly;
            this.Build();

            //Localize
            if (this.DesignMode == false)
            {
                this.Localize();
            }

            StiSettings.Load();
            // Restores saved form state after Build and Localize have run.
            StiFormSettings.Load(this);
            if (!this.DesignMode)
            {
                this.Icon = StiAppIcons.GetDesignerIcon();
            }
        }
        #endregion
    }
}
