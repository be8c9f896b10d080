/*
 * Lets a property grid edit a list of strings in a modal text box, one string per line. EditValue
 * turns an StiArrayList into a StiStringCollection for the form, shows the dialog, and on OK
 * either refills that same list in place or returns the form's new collection. The form joins the
 * strings with line breaks when it opens, and when OK is clicked it splits the text back into
 * non-blank lines and stores them in items. After a change, the designer of the owning component's
 * report, or of the report itself, is refreshed.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Localization;
using StiForm = Stimulsoft.Controls.StiForm;


namespace Stimulsoft.Report.Design.Components
{
    public class StiStringCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal dialog is offered only when there is an edited object; otherwise the base
            // editor's style applies.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiStringCollection urls = value as StiStringCollection;
            // Either cast may give null, depending on which collection type the property holds.
            StiArrayList list = value as StiArrayList;

            if (list != null)
            {
                urls = new StiStringCollection();
                // Each element is copied through ToString, so non-string entries reach the form as
                // their text.
                foreach (object url in list)
                {
                    urls.Add(url.ToString());
                }
            }

            using (var page = new StiStringCollectionForm(urls))
            {
                if (page.ShowDialog() == DialogResult.OK)
                {
                    if (list != null)
                    {
                        // The list is cleared and refilled rather than replaced, so the property
                        // keeps the same list object that is returned below.
                        list.Clear();
                        foreach (string url in page.items)
                        {
                            list.Add(url);
                        }
                        RefreshDesigner(context);
                        return list;
                    }

                    RefreshDesigner(context);
                    return page.items;
                }
            }

            // On Cancel or close the original value comes back unchanged and the designer is not
            // refreshed.
            return value;
        }

        private static void RefreshDesigner(ITypeDescriptorContext context)
        {
            // A component is checked first and refreshes the designer of its own Report; a report
            // refreshes its own designer.
            var comp = context.Instance as StiComponent;
            if (comp != null)
            {
                comp.Report.Designer.Refresh();
                return;
            }

            var report = context.Instance as StiReport;
            if (report != null)
                report.Designer.Refresh();
        }
    }

    internal class StiStringCollectionForm : StiForm
    {
        #region Fields
        private StiLabel instruction;

        private StiButton btOk;
        private StiButton btCancel;
        private StiTextBox textEntry;
        private StiButtonPanel footerPanel;
        private StiToolButton separatorButtons;
        public StiStringCollection items;
        #endregion

        public StiStringCollectionForm(StiStringCollection items)
        {
            InitializeComponent();

            StiStringCollection strings = items;
            string fullText = string.Empty;
            foreach (string s in strings)
            {
                // Every string, including the last, gets "\r\n", so "a" and "b" become
                // "a\r\nb\r\n".
                fullText += s + "\r\n";
            }
            this.textEntry.Text = fullText;

            //for ignore Enter key
            Timer timer = new Timer();
            timer.Interval = 200;
            // One-shot timer: after about 200 ms it stops and disposes itself, then focuses the
            // text box with an empty selection at the very start.
            timer.Tick += (a, b) =>
           {
               timer.Stop();
               timer.Dispose();

               this.textEntry.Focus();
               this.textEntry.Select(0, 0);
           };
            timer.Start();
        }


        private void InitializeComponent()
        {
            this.instruction = new Stimulsoft.Controls.StiLabel();
            this.textEntry = new Stimulsoft.Controls.StiTextBox();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.footerPanel = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.footerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // instruction
            // 
            this.instruction.Location = new System.Drawing.Point(24, 24);
            this.instruction.Name = "instruction";
            this.instruction.Size = new System.Drawing.Size(821, 47);
            this.instruction.TabIndex = 0;
            this.instruction.Text = "Enter the strings in the collection (one per line):";
            // 
            // textEntry
            // 
            this.textEntry.AcceptsReturn = true;
            this.textEntry.AcceptsTab = true;
            this.textEntry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.textEntry.Location = new System.Drawing.Point(24, 74);
            this.textEntry.Multiline = true;
            this.textEntry.Name = "textEntry";
            this.textEntry.Size = new System.Drawing.Size(821, 373);
            this.textEntry.TabIndex = 0;
            // 
            // btOk
            // 
            this.btOk.AutoWidth = true;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(509, 24);
            this.btOk.MinAutoWidth = 80;
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(160, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.AutoWidth = true;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(685, 24);
            this.btCancel.MinAutoWidth = 80;
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(160, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            // 
            // footerPanel
            // 
            this.footerPanel.Controls.Add(this.btOk);
            this.footerPanel.Controls.Add(this.separatorButtons);
            this.footerPanel.Controls.Add(this.btCancel);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.Location = new System.Drawing.Point(0, 473);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(869, 100);
            this.footerPanel.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(669, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiStringCollectionForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(869, 573);
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.textEntry);
            this.Controls.Add(this.instruction);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(7, 7);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "StiStringCollectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "String Collection Editor";
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// items is assigned only here, and EditValue reads it only after OK. Splitting on '\r' and
        /// '\n' handles "\r\n" and "\n" endings. For "a\r\n \nb" the result is "a" and "b".
        /// Whitespace-only lines are dropped, but the kept lines keep their inner spaces.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            string[] strs = this.textEntry.Text.Split('\r', '\n');
            this.items = new StiStringCollection();
            foreach (string str in strs)
            {
                string temp = str.Trim('\n');
                if (temp.Trim().Length > 0)
                    this.items.Add(temp);
            }
        }
    }
}
