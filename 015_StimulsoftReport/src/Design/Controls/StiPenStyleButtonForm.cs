/*
 * Shows a popup list of every StiPenStyle value, drawn by StiPenStyleEditor, below the
 * StiPenStyleButton that opened it. On construction the list is filled in enum order, the button's
 * current style is preselected, and the form is sized to fit every item. Hovering moves the
 * selection, and releasing the mouse writes the hovered style back to the button's PenStyle and
 * closes the popup.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;

using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Report.Design.Controls
{
	#region StiPenStyleButtonForm
    internal class StiPenStyleButtonForm : StiPopupForm
	{
		#region Fields
        private ListBox lbStyles;
		private System.ComponentModel.Container components = null;
		#endregion	
	
		#region Methods
			#region override
            public StiPenStyleButtonForm(Control parentControl) : base(parentControl)
			{
				InitializeComponent();
                InitStyles();
            }

			
		
			protected override void Dispose(bool disposing)
			{
				if(disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			#endregion

			#region Add_methodes code
			private void InitializeComponent()
			{
                this.lbStyles = new System.Windows.Forms.ListBox();
                this.SuspendLayout();
                // 
                // lbStyles
                // 
                this.lbStyles.BackColor = System.Drawing.SystemColors.Window;
                this.lbStyles.BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.lbStyles.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lbStyles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
                this.lbStyles.IntegralHeight = false;
                this.lbStyles.ItemHeight = 19;
                this.lbStyles.Location = new System.Drawing.Point(1, 1);
                this.lbStyles.Name = "lbStyles";
                this.lbStyles.Size = new System.Drawing.Size(238, 230);
                this.lbStyles.TabIndex = 0;
                this.lbStyles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbStyles_MouseUp);
                this.lbStyles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbStyles_MouseMove);
                this.lbStyles.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbStyles_DrawItem);
                // 
                // StiPenStyleButtonForm
                // 
                this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                this.ClientSize = new System.Drawing.Size(240, 232);
                this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbStyles});
                this.DockPadding.All = 1;
                this.Name = "StiPenStyleButtonForm";
                this.Text = "PenStyleButtonForm";
                this.Paint += new System.Windows.Forms.PaintEventHandler(this.StiPenStyleButtonForm_Paint);
                this.ResumeLayout(false);

			}
			#endregion

			#region Methods
            private void InitStyles()
            {
                // The parent must be a StiPenStyleButton, because its PenStyle is read here and
                // written in lbStyles_MouseUp.
                StiPenStyleButton styleButton = this.ParentControl as StiPenStyleButton;
                Array values = Enum.GetValues(typeof(StiPenStyle));

                // One ItemHeight per enum value plus 2 pixels for the 1-pixel DockPadding border
                // at top and bottom; for example, five values would give 19 * 5 + 2 = 97.
                this.Height = lbStyles.ItemHeight * values.Length + 2;

                using(Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    for (int index = 0; index < values.Length; index ++)
                    {
                        // Items are added in Enum.GetValues order, so a list index equals the
                        // value's position in that array, which lbStyles_MouseUp relies on.
                        lbStyles.Items.Add(((StiPenStyle)values.GetValue(index)).ToString());
                        if ((StiPenStyle)values.GetValue(index) == styleButton.PenStyle)
                        {
                            lbStyles.SelectedIndex = index;
                        }
                    }
                    // The graphics context is used only to measure the widest drawn item.
                    this.Width = StiPenStyleEditor.GetMaxWidth(g, this.Font);
                }
            }
			#endregion
			#endregion

			#region Events handlers
            private void lbStyles_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
            {
                StiPenStyleEditor.DrawPenStyleItem(e);
            }

            private void lbStyles_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                StiPenStyleButton styleButton = this.ParentControl as StiPenStyleButton;
                Array values = Enum.GetValues(typeof(StiPenStyle));

                // Maps the selected index back through the same Enum.GetValues order used when
                // filling the list.
                styleButton.PenStyle = (StiPenStyle)values.GetValue(lbStyles.SelectedIndex);

                this.ClosePopupForm();
            }

            private void StiPenStyleButtonForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
            {
                // Draws a border in the 1-pixel padding left around the docked list.
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1);    
            }

            private void lbStyles_MouseMove(object sender, MouseEventArgs e)
            {
                // The cursor position is converted to list coordinates so the item under the
                // pointer can be selected, making the selection follow the hover.
                Point point = lbStyles.PointToClient(System.Windows.Forms.Cursor.Position);

                for (int index = 0; index < lbStyles.Items.Count; index ++)
                {
                    Rectangle itemRect = lbStyles.GetItemRectangle(index);
                    if (itemRect.Contains(point))
                    {
                        lbStyles.SelectedIndex = index;
                        return;
                    }
                }
            }
			#endregion
	}
	#endregion
}
