/*
 * Shows a variable's category as a collapsible header row on the parameters panel and exposes that
 * variable through IStiVariableControl. Its height is one and a half times the default parameter
 * height.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Win.Controls;
using global::System.Collections.Generic;

namespace Stimulsoft.Report.Win.Parameters.Value
{
    [ToolboxItem(false)]
    public class StiCategoryItemControl : UserControl, IStiVariableControl
    {
        #region Fields
        private IContainer components;
        private StiCategoryBox labelCategory;
        #endregion

        #region IStiVariableControl

        public StiVariable Variable { get; }

        // A category row holds no value.
        object IStiVariableControl.Value => null;

        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer layout. The category box is created here, so the constructor must
        /// call this method before touching labelCategory.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCategory = new StiCategoryBox();
            this.SuspendLayout();
            // 
            // labelCategory
            // 
            this.labelCategory.AllowCollapse = true;
            this.labelCategory.Dock = DockStyle.Bottom;
            this.labelCategory.Location = new Point(4, 4);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new Size(342, 46);
            this.labelCategory.TabIndex = 0;
            this.labelCategory.TabStop = false;
            this.labelCategory.Text = "label1";
            this.labelCategory.Dock = DockStyle.Top;
            // 
            // StiCategoryItemControl
            // 
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelCategory);
            this.Margin = new Padding(6, 6, 6, 6);
            this.Name = "StiCategoryItemControl";
            this.Padding = new Padding(4, 4, 4, 4);
            this.Size = new Size(350, 54);
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructor
        public StiCategoryItemControl(StiVariable variable)
        {
            this.InitializeComponent();

            this.Variable = variable;
            // For example, a default parameter height of 30 gives 45.
            this.Height = (int)(StiUX.DefaultParameterHeight * 1.5);

            // A null variable throws a NullReferenceException here.
            this.labelCategory.Text = variable.Category;
        }
        #endregion
    }
}
