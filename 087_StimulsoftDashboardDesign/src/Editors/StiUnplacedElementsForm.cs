/*
 * Shows a list of dashboard elements so the user can drag them from this window onto the designer
 * page. The constructor fills the list, takes the designer from the first element's report and
 * publishes the form through StiUnplacedElementsHelper.ElementsForm. When a drag leaves the list,
 * the selected item becomes the page view's dragging component. RemoveElement takes items out one
 * by one and closes the form once the list is empty. Closing the form clears the helper reference
 * and refreshes the ribbon page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dashboard.Helper;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Surface;
using Stimulsoft.Report.Surface.Editor;

namespace Stimulsoft.Dashboard.Design.Editors
{
    public class StiUnplacedElementsForm : StiElementEditorForm, IStiUnplacedElementsForm
    {
        #region Fields
        private StiDesignerControl designer;
        private IContainer components;
        private System.Windows.Forms.ToolTip toolTip;
        private StiElementListBox listBoxElements;
        #endregion

        #region Properties
        internal override StiDesignerControl Designer => designer;

        internal StiElementListBox ElementListBox => listBoxElements;

        public override bool AllowResize => false;
        #endregion

        #region Methods
        public StiUnplacedElementsForm()
            : this(null)
        {
        }

        public StiUnplacedElementsForm(List<IStiElement> elements)
        {
            InitializeComponent();

            if (StiOptions.Appearance.ShowFormsHelp)
                HelpButton = true;          

            // The designer comes from the first element's report only, so every listed element is
            // assumed to belong to that report.
            designer = elements.FirstOrDefault().Report.Designer.DesignerControl as StiDesignerControl;

            listBoxElements.Editor = this;

            // Each element is cast to StiComponent by the foreach, so an element that is not a
            // StiComponent throws here.
            foreach (StiComponent comp in elements)
            {
                listBoxElements.Items.Add(comp);
            }

            LocalizeInternal();
            DoTheming();
            
            listBoxElements.DragLeave += ListBoxElements_DragLeave;

            // The helper keeps this form reachable until OnFormClosed sets the reference back to
            // null.
            StiUnplacedElementsHelper.ElementsForm = this;
        }

        /// <summary>
        /// If the dragged item disappears from the list, it must be removed from the draggable list
        /// </summary>
        public void RemoveElement(StiComponent component)
        {
            // A null component is ignored, so the list and the open state stay unchanged.
            if (component == null)
                return;

            listBoxElements.Items.Remove(component);

            //close if there is no items left
            if (listBoxElements.Items.Count == 0)
                Close();
        }

        public override void Localize()
        {
            LocalizeInternal();
            listBoxElements.Invalidate();
        }

        private void LocalizeInternal()
        {
            Text = Loc.Get("Report", "Components");
        }

        private void DoTheming()
        {
            BackColor = StiUX.BackgroundDark;
        }

        protected override void OnGlobalElementChanged(object sender, EventArgs e)
        {
            // Changes raised by any other element are ignored, so only the edited element's
            // properties are reread.
            if (sender != Element)
                return;

            ReadPropertiesFromElement();
        }

        void ListBoxElements_DragLeave(object sender, EventArgs e)
        {
            // A drag already in progress is not overwritten. With nothing selected, the cast
            // yields null and no drag starts.
            if (Designer.PageView.DraggingComponent == null)
                Designer.PageView.DraggingComponent = listBoxElements.SelectedItem as StiComponent;
        }

        void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.Dashboards);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The list's cache is released and the static reference is cleared, so the helper no
            // longer points at a closed form.
            listBoxElements.DisposeCache();
            StiUnplacedElementsHelper.ElementsForm = null;

            // The page is refreshed so the designer reflects the current state. The null check
            // covers a form whose designer was never set.
            designer?.RibbonDesignerUserControl.RefreshPage();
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
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.listBoxElements = new Stimulsoft.Dashboard.Design.Controls.StiElementListBox();
            this.SuspendLayout();
            // 
            // listBoxElements
            // 
            this.listBoxElements.AllowDrop = true;
            this.listBoxElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxElements.Location = new System.Drawing.Point(12, 12);
            this.listBoxElements.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxElements.Name = "listBoxElements";
            this.listBoxElements.Size = new System.Drawing.Size(298, 367);
            this.listBoxElements.TabIndex = 1;
            // 
            // StiUnplacedElementsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 391);
            this.Controls.Add(this.listBoxElements);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StiUnplacedElementsForm";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Text = "Elements";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The explicit interface member shows the form modally and returns its result.
        /// </summary>
        DialogResult IStiUnplacedElementsForm.ShowDialog()
        {
            return ShowDialog();
        }
        #endregion
    }
}
