/*
 * A row for entering a numeric from/to range as two text boxes, plus an optional drop-down of
 * predefined ranges. The constructor keeps the variable's type, localizes the labels and lays out
 * the controls. It then fills the drop-down from the variable's dialog info and applies the global
 * width event. After re-laying out, it seeds the boxes from the variable's current value. Value
 * parses the box texts into a byte, short, int or long range chosen by the kept type. Picking a
 * predefined range copies its bounds into the boxes.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Win.DataVisualization.DataGrid;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;

#endregion Using directives

namespace Stimulsoft.Report.Win.RequestFromUser.Range
{
    [ToolboxItem(false)]
	public class StiRangeLongItemControl : UserControl, IStiRangeItemControl
	{
        #region Fields
        /// <summary>
        /// Kept from the variable in the constructor. Value compares it with ByteRange, ShortRange
        /// and IntRange, and any other type, LongRange included, builds a LongRange.
        /// </summary>
        private Type type;

        private Label labelFrom;
        private Label labelTo;
        private TextBox textBoxFrom;
        private TextBox textBoxTo;
        private StiRequestFromUserDropDownButton dropDownButton;

        private System.ComponentModel.Container components = null;
        #endregion

        #region IStiRangeItemControl
        public object Value
        {
            get
            {
                Stimulsoft.Report.Range range = null;
                // Each branch parses both boxes with TryParse, so a box that is empty, non-numeric
                // or out of range for the type leaves its bound at 0. For example, "300" under
                // ByteRange gives 0.
                if (this.type == typeof(ByteRange))
                {
                    byte from = 0;
                    byte to = 0;
                    byte.TryParse(this.textBoxFrom.Text, out from);
                    byte.TryParse(this.textBoxTo.Text, out to);

                    range = new ByteRange(from, to);
                }
                else if (this.type == typeof(ShortRange))
                {
                    short from = 0;
                    short to = 0;
                    short.TryParse(this.textBoxFrom.Text, out from);
                    short.TryParse(this.textBoxTo.Text, out to);
                    
                    range = new ShortRange(from, to);
                }
                else if (this.type == typeof(IntRange))
                {
                    int from = 0;
                    int to = 0;
                    int.TryParse(this.textBoxFrom.Text, out from);
                    int.TryParse(this.textBoxTo.Text, out to);

                    range = new IntRange(from, to);
                }
                else
                {
                    long from = 0;
                    long to = 0;
                    long.TryParse(this.textBoxFrom.Text, out from);
                    long.TryParse(this.textBoxTo.Text, out to);
                    
                    range = new LongRange(from, to);
                }
                return range;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Chains the controls left to right with 4-pixel gaps, 2 before the drop-down button, and
        /// fits the row width to the button. The constructor later redoes part of this after the
        /// width event.
        /// </summary>
        private void LocateComponents()
        {
            this.textBoxFrom.Left = this.labelFrom.Right + 4;
            this.labelTo.Left = this.textBoxFrom.Right + 4;
            this.textBoxTo.Left = this.labelTo.Right + 4;
            this.dropDownButton.Left = this.textBoxTo.Right + 2;
            this.Width = this.dropDownButton.Right + 2;            
        }
        #endregion

        #region Handlers
        private void dropDownButton_ItemChanged(object sender, StiRequestFromUserInfoValueEventArgs e)
        {            
            // A value that is not a StiDialogInfoRange leaves both boxes unchanged.
            StiDialogInfoRange newRange = e.NewValue as StiDialogInfoRange;
            if (newRange != null)
            {                
                this.textBoxFrom.Text = newRange.From.ToString();
                this.textBoxTo.Text = newRange.To.ToString();
            }
        }
        #endregion

        public StiRangeLongItemControl(StiVariable variable, StiReport report)
		{
            this.type = variable.Type;

            // This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.labelFrom.Text = StiLocalization.Get("PropertyMain", "RangeFrom");
            this.labelTo.Text = StiLocalization.Get("PropertyMain", "RangeTo");
           
            LocateComponents();

            // Items are requested for LongRange whatever the variable's type, and the foreach
            // casts each one to StiLongRangeDialogInfoItem.
            List<StiDialogInfoItem> rangeInfoItems = variable.DialogInfo.GetDialogInfoItems(typeof(LongRange));
            List<StiDialogInfoRange> rangeValues = new List<StiDialogInfoRange>();

            foreach (StiLongRangeDialogInfoItem info in rangeInfoItems)
            {
                StiDialogInfoRange diRange = new StiDialogInfoRange(info.From, info.To, info.Value);
                rangeValues.Add(diRange);
            }

            this.dropDownButton.ListRanges = rangeValues;
            // With no predefined ranges the button is hidden, which also takes it out of the width
            // calculation below.
            if (rangeValues.Count == 0)
            {
                this.dropDownButton.Visible = false;
            }

            // Read-only stops typing, but a drop-down pick still fills the boxes, because setting
            // Text from code works on read-only text boxes.
            if (!variable.DialogInfo.AllowUserValues)
            {
                this.textBoxFrom.ReadOnly = true;
                this.textBoxTo.ReadOnly = true;
            }

            //NewRequestFromUserDialog            
            StiNewRequestFromUserDialogCreatingEventArgs e = new StiNewRequestFromUserDialogCreatingEventArgs(variable, this.textBoxFrom.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(e);
            // Both boxes take the single width left by the global event handlers, so the pair
            // stays equal.
            this.textBoxFrom.Width = e.Width;
            this.textBoxTo.Width = e.Width;

            // This re-chaining uses 2-pixel gaps around labelTo and 3 before the button, unlike
            // LocateComponents.
            this.labelTo.Left = this.textBoxFrom.Right + 2;
            this.textBoxTo.Left = this.labelTo.Right + 2;

            if (this.dropDownButton.Visible)
            {
                this.dropDownButton.Left = this.textBoxTo.Right + 3;
            }

            // The row ends 2 pixels past the last visible control. For example, if textBoxTo ends
            // at 271 and the button is hidden, the width becomes 273.
            this.Width = this.dropDownButton.Visible ? this.dropDownButton.Right + 2 : this.textBoxTo.Right + 2;

            // The offset is the negative of the button's final left position, so it must be set
            // after the button is placed above.
            this.dropDownButton.HorizontalOffset = -this.dropDownButton.Left;

            // A stored Range fills the boxes directly through FromObject and ToObject.
            if (variable.ValueObject is Stimulsoft.Report.Range)
            {
                Stimulsoft.Report.Range actRange = variable.ValueObject as Stimulsoft.Report.Range;
                this.textBoxFrom.Text = actRange.FromObject.ToString();
                this.textBoxTo.Text = actRange.ToObject.ToString();
            }
            else if (variable.ValueObject is string && ((string)variable.ValueObject).Contains("<<|>>") && variable.InitBy == StiVariableInitBy.Expression)
            {
                // A string containing "<<|>>" that is initialized by expression is not used as a
                // range itself. Instead the report is indexed by the variable's name, and the
                // boxes stay empty unless that returns a Range.
                StiVariable var = variable;
                Stimulsoft.Report.Range actRange = report[var.Name] as Stimulsoft.Report.Range;
                if (actRange != null)
                {
                    this.textBoxFrom.Text = actRange.FromObject.ToString();
                    this.textBoxTo.Text = actRange.ToObject.ToString();
                }
            }
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.textBoxFrom = new System.Windows.Forms.TextBox();
            this.textBoxTo = new System.Windows.Forms.TextBox();
            this.dropDownButton = new Stimulsoft.Report.Win.RequestFromUser.StiRequestFromUserDropDownButton();
            this.SuspendLayout();
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(3, 4);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(30, 13);
            this.labelFrom.TabIndex = 0;
            this.labelFrom.Text = "From";
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(145, 4);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(20, 13);
            this.labelTo.TabIndex = 1;
            this.labelTo.Text = "To";
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Location = new System.Drawing.Point(39, 0);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new System.Drawing.Size(100, 20);
            this.textBoxFrom.TabIndex = 2;
            // 
            // textBoxTo
            // 
            this.textBoxTo.Location = new System.Drawing.Point(171, 0);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new System.Drawing.Size(100, 20);
            this.textBoxTo.TabIndex = 3;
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
            this.dropDownButton.TabIndex = 4;
            this.dropDownButton.UseVisualStyleBackColor = true;
            this.dropDownButton.ItemChanged += new Stimulsoft.Report.Win.RequestFromUser.StiRequestFromUserInfoValueEventHandlers(this.dropDownButton_ItemChanged);
            // 
            // StiRangeLongItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.dropDownButton);
            this.Name = "StiRangeLongItemControl";
            this.Size = new System.Drawing.Size(310, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
