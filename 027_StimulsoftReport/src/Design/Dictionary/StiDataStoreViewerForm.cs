/*
 * Shows the data store of a dictionary in one StiDataControl that fills the window. The
 * constructor first creates the control in InitializeComponent, then builds it from
 * dictionary.DataStore, localizes the title and restores saved form settings. Those settings are
 * saved again when the form closes.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Data;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    public class StiDataStoreViewerForm : StiForm
    {
        #region StiDataStoreViewerForm 'constructors'

        public StiDataStoreViewerForm(StiDictionary dictionary)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (this.DesignMode)
                return;

            // This needs dataControl to exist, so it must follow InitializeComponent. It is
            // skipped in design mode, where the dictionary is not used.
            this.dataControl.Build(dictionary.DataStore);

            this.Localize();

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            base.ShowIcon = false;
        }
        
        #endregion

        #region StiDataStoreViewerForm Methods

        private void Localize()
        {
            this.Text = Base.Localization.StiLocalization.Get("FormTitles", "DataStoreViewerForm");
        }
        
        #endregion

        #region StiDataStoreViewerForm Handlers

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
           StiFormSettings.Save(this);
        }

        #endregion

        #region StiDataStoreViewerForm Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        #region StiDataStoreViewerForm Fields

        /// <summary>
        /// InitializeComponent never creates a container here, so this stays null and Dispose skips
        /// straight to the base call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region StiDataStoreViewerForm InitializeComponent
        /// <summary>
        /// The control is anchored on all four sides, so it grows and shrinks with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataControl = new Stimulsoft.Report.Dictionary.Design.StiDataControl();
            this.SuspendLayout();
            // 
            // dataControl
            // 
            this.dataControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataControl.Location = new System.Drawing.Point(24, 24);
            this.dataControl.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.dataControl.Name = "dataControl";
            this.dataControl.Size = new System.Drawing.Size(704, 733);
            this.dataControl.TabIndex = 0;
            // 
            // StiDataStoreViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(752, 779);
            this.Controls.Add(this.dataControl);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataStoreViewerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DataStore";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.ResumeLayout(false);

        }
        private StiDataControl dataControl;
        #endregion
    }
}
