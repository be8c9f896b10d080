/*
 * Base modal dialog for editing an object's properties: Edit stores the object and syntax
 * provider, calls LoadProps, shows the form, and calls SaveProps only if the dialog returns OK.
 * Derived forms override the empty virtual hooks, and CheckCanClose runs on each close attempt.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Summary description for BasePropertiesForm.
	/// </summary>
	public class BasePropertiesForm : Controls.StiForm
	{
        private MetadataContainer fMetadataContainer;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MetadataContainer MetadataContainer
        {
            get { return this.fMetadataContainer; }
            set { this.fMetadataContainer = value; }
        }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
            try
            {
                this.CheckCanClose();

                e.Cancel = false;
            }
            catch (Exception)
            {
                // An exception from CheckCanClose cancels the close and is rethrown, so
                // base.OnFormClosing is skipped for that attempt.
                e.Cancel = true;

                throw;
            }

            base.OnFormClosing(e);
		}

        protected virtual void LoadProps()
        {}

		protected virtual void SaveProps()
		{}

        protected virtual void CheckCanClose()
        {}

		/// <summary>
		/// Set by Edit before LoadProps runs, so the hooks can read the edited object and syntax
		/// provider.
		/// </summary>
		protected object obj;
		protected BaseSyntaxProvider sp;

        public bool Edit(object AObj, BaseSyntaxProvider ASyntaxProvider)
        {
            this.obj = AObj;
            this.sp = ASyntaxProvider;
            this.LoadProps();
            // Any dialog result other than OK leaves SaveProps uncalled and makes Edit return
            // false.
            bool Res = (this.ShowDialog() == DialogResult.OK);

            if (Res) //Ok pressed
                this.SaveProps();

            return Res;
        }

        public BasePropertiesForm()
        {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BasePropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "BasePropertiesForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
