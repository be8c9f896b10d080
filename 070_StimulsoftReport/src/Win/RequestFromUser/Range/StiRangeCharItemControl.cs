/*
 * A WinForms control for entering a character range in two single-character text boxes, which the
 * user can also fill by picking a predefined range from a drop-down button. The constructor
 * localizes the labels and builds the button's list from the variable's char-range dialog items.
 * It applies read-only mode, lets global handlers resize the boxes, redoes the layout and seeds
 * the boxes from the variable's current value. Value reads the boxes back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Win.RequestFromUser.Range
{
    [ToolboxItem(false)]
    public class StiRangeCharItemControl : System.Windows.Forms.UserControl, IStiRangeItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                // Each side takes the first character of its box, or a space if the box is empty;
                // for example "a" and "" give CharRange('a', ' ').
                return new CharRange(
                    textBoxFrom.Text.Length == 0 ? ' ' : textBoxFrom.Text.ToCharArray()[0], 
                    textBoxTo.Text.Length == 0 ? ' ' : textBoxTo.Text.ToCharArray()[0]);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Places each control 4 px after the previous one and the button 2 px after the To box,
        /// then fits the control's width to the button; the constructor repeats this layout with 2
        /// px gaps once the box widths may have changed.
        /// </summary>
        private void LocateComponents()
        {
            textBoxFrom.Left = labelFrom.Right + 4;
            labelTo.Left = textBoxFrom.Right + 4;
            textBoxTo.Left = labelTo.Right + 4;
            dropDownButton.Left = textBoxTo.Right + 2;
            this.Width = dropDownButton.Right + 2;
        }

        /// <summary>
        /// Only a StiDialogInfoRange fills the boxes; any other NewValue leaves them as they are.
        /// </summary>
        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {
            var to = e.NewValue as StiDialogInfoRange;
            if (to != null)
            {
                textBoxFrom.Text = to.From.ToString();
                textBoxTo.Text = to.To.ToString();
            }
        }

        public StiRangeCharItemControl(StiVariable variable, StiReport report)
        {
            InitializeComponent();

            labelFrom.Text = Base.Localization.StiLocalization.Get("PropertyMain", "RangeFrom");
            labelTo.Text = Base.Localization.StiLocalization.Get("PropertyMain", "RangeTo");

            this.LocateComponents();

            var items = variable.DialogInfo.GetDialogInfoItems(typeof(CharRange));
            var lsTo = new List<StiDialogInfoRange>();
            foreach (StiCharRangeDialogInfoItem item in items)
            {
                // The base-class Value of each item is passed as the third argument of the range.
                var range = new StiDialogInfoRange(item.From, item.To, ((StiDialogInfoItem)item).Value);
                lsTo.Add(range);
            }
            dropDownButton.ListRanges = lsTo;
            // A hidden button is also left out of the width computed below.
            if (lsTo.Count == 0)
                dropDownButton.Visible = false;

            if (!variable.DialogInfo.AllowUserValues)
            {
                textBoxFrom.ReadOnly = true;
                textBoxTo.ReadOnly = true;
            }

            // Global handlers may replace the width; both boxes then get the same width, so a
            // handler returning 60 makes each box 60 px wide.
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, textBoxFrom.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            textBoxFrom.Width = args.Width;
            textBoxTo.Width = args.Width;

            labelTo.Left = textBoxFrom.Right + 2;
            textBoxTo.Left = labelTo.Right + 2;

            if (dropDownButton.Visible)
                dropDownButton.Left = textBoxTo.Right + 3;

            this.Width = dropDownButton.Visible ? dropDownButton.Right + 2 : textBoxTo.Right + 2;

            // Set to the negative of the button's left position, so the offset cancels the
            // button's place within the control.
            dropDownButton.HorizontalOffset = -dropDownButton.Left;
            var ch = variable.ValueObject as Stimulsoft.Report.Range;
            if (ch != null)
            {
                textBoxFrom.Text = ch.FromObject.ToString();
                textBoxTo.Text = ch.ToObject.ToString();
            }
            else
            {
                // If the value is not a Range, a string containing "<<|>>" on an
                // expression-initialized variable is resolved through the report's indexer, and
                // the boxes are filled only if that yields a Range.
                var range = variable.ValueObject as string;
                if (!string.IsNullOrEmpty(range) && range.Contains("<<|>>") && (variable.InitBy == StiVariableInitBy.Expression))
                {
                    ch = report[variable.Name] as Stimulsoft.Report.Range;
                    if (ch != null)
                    {
                        textBoxFrom.Text = ch.FromObject.ToString();
                        textBoxTo.Text = ch.ToObject.ToString();
                    }
                }
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code 

        private System.ComponentModel.IContainer components = null;

        private TextBox textBoxTo;
        private TextBox textBoxFrom;
        private Label labelTo;
        private Label labelFrom;
        private StiRequestFromUserDropDownButton dropDownButton;

        private void InitializeComponent()
        {
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dropDownButton = new Stimulsoft.Report.Win.RequestFromUser.StiRequestFromUserDropDownButton();
            this.SuspendLayout();
            // 
            // textBoxTo
            // 
            this.textBoxTo.Location = new System.Drawing.Point(171, 0);
            this.textBoxTo.MaxLength = 1;
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(100, 20);
            this.textBoxTo.TabIndex = 13;
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Location = new System.Drawing.Point(39, 0);
            this.textBoxFrom.MaxLength = 1;
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(100, 20);
            this.textBoxFrom.TabIndex = 12;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(145, 4);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(20, 13);
            this.labelTo.TabIndex = 11;
            this.labelTo.Text = "To";
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(3, 4);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(30, 13);
            this.labelFrom.TabIndex = 10;
            this.labelFrom.Text = "From";
            // 
            // dropDownButton
            // 
            this.dropDownButton.Draw3DButton = false;
            this.dropDownButton.DropDownMenu = null;
            this.dropDownButton.HorizontalOffset = 0;
            this.dropDownButton.HotDragDrop = false;
            this.dropDownButton.IsImageValue = false;
            this.dropDownButton.ListRanges = null;
            this.dropDownButton.ListValues = null;
            this.dropDownButton.Location = new System.Drawing.Point(274, 0);
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.PopupHeight = 200;
            this.dropDownButton.PopupWidth = 263;
            this.dropDownButton.Size = new System.Drawing.Size(20, 20);
            this.dropDownButton.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.dropDownButton.TabIndex = 14;
            this.dropDownButton.UseVisualStyleBackColor = true;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.RequestFromUser.StiRequestFromUserInfoValueEventHandlers(this.dropDownButton_ItemChanged);
            // 
            // StiRangeCharItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeCharItemControl";
            this.Size = new System.Drawing.Size(306, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
