/*
 * Shows the items of one database category as a header above a wrapping panel of buttons. Prepare
 * rebuilds the button controls from Items, keeping only those whose text contains the select
 * form's search text, and lays them out once the control has a parent. PerformButtonsLayout places
 * the buttons in rows and sets the control's Height to fit them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    internal class StiCategoryDatabaseSelectControl : StiCategoryDatabaseBase
    {
        #region Fields
        private IContainer components;
        private StiHeaderPanel headerPanel;
        #endregion

        #region Constructor
        public StiCategoryDatabaseSelectControl(PriviVelSelectForm selectForm, StiDbCategoryType category) 
            : base(selectForm, category)
        {
            InitializeComponent();

            // In the designer the header text is left at its default.
            if (this.DesignMode) return;
			
			this.headerPanel.Text = GetName();
		}
		#endregion

        #region Methods
        public override void Prepare()
        {
            SuspendLayout();

            // Removes the controls placed by the previous call so they are not added twice.
            if (currentButtons.Count > 0)
            {
                foreach (var button in currentButtons)
                {
                    Controls.Remove(button);
                }
                currentButtons.Clear();
            }

            var filteredItems = new List<Control>();

            if (string.IsNullOrEmpty(SelectForm.SearchText))
            {
                foreach (var item in Items)
                {
                    Control control = item.GetControl(this);
                    filteredItems.Add(control);
                }
            }
            else
            {
                // Case-insensitive substring match: a search for "odbc" keeps an item titled "ODBC
                // Source".
                var items = Items.Where(x => x.Text.ToLowerInvariant().Contains(SelectForm.SearchText.ToLowerInvariant()));
                foreach (var item in items)
                {
                    Control control = item.GetControl(this);
                    filteredItems.Add(control);
                }
            }

            currentButtons.AddRange(filteredItems);

            // Layout waits until the control has a parent.
            if (Parent != null) PerformButtonsLayout();

            ResumeLayout(false);
        }

        public override void PerformButtonsLayout()
        {
            // With no buttons, Height is left unchanged.
            if (currentButtons.Count == 0) return;
                        
            int tabIndex = 0;
            // Rows start below the header and advance by the line height plus spacing; a button
            // that would pass the available width starts a new row at the left edge.
            int top = StiScaleUI.YYI(32);
            int height = top;
            int currWidth = GetAvailableWidth();
            int currLeft = 0;

            foreach (var button in currentButtons)
            {
                if (currLeft + button.Width > currWidth)
                {
                    currLeft = 0;
                    top += StiScaleUI.YYI(LineHeight + StiScaleUI.YYI(6));
                }

                button.Left = currLeft;
                button.Top = top;
                currLeft += button.Width;
                currLeft += StiScaleUI.XXI(5);
                // Ends as the bottom of the last button, which sets the control's Height after a
                // small margin is added.
                height = top + button.Height;
                button.TabIndex = tabIndex++;
                Controls.Add(button);
            }

            height += StiScale.YYI(8 - 2);
            Height = height;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.headerPanel = new StiHeaderPanel();
            // 
            // headerPanel
            // 
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(600, 24);
            this.headerPanel.TabIndex = 0;
            this.headerPanel.Text = "Header";
            this.Controls.Add(this.headerPanel);
            // 
            // CategoryDatabaseSelectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "StiRecentDatabaseSelectControl";
            this.Size = new System.Drawing.Size(600, 200);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
