/*
 * Provides a base for modal property-editing dialogs: Edit stores the target object and syntax
 * provider in protected fields, calls LoadProps to fill the form, shows it, and calls SaveProps
 * only on OK. Subclasses override the three empty hooks, and CheckCanClose runs on each close
 * attempt and can stop the close by throwing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    public class BasePropertiesForm : Form
    {
        private MetadataContainer fMetadataContainer;
        protected object obj;
        
        protected BaseSyntaxProvider sp;
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MetadataContainer MetadataContainer
        {
            get
            {
                return this.fMetadataContainer;
            }
            set
            {
                this.fMetadataContainer = value;
            }
        }
        
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                // If CheckCanClose throws, the close is cancelled and the exception is rethrown,
                // so base.OnFormClosing is skipped for that attempt.
                CheckCanClose();
                e.Cancel = false;
            }
            catch (Exception)
            {
                e.Cancel = true;
                throw;
            }
            base.OnFormClosing(e);
        }

        protected virtual void LoadProps()
        {
        }

        protected virtual void SaveProps()
        {
        }

        protected virtual void CheckCanClose()
        {
        }

        /// <summary>
        /// Returns false and skips SaveProps when the dialog ends with any result other than OK.
        /// </summary>
        public bool Edit(object AObj, BaseSyntaxProvider ASyntaxProvider)
        {
            bool Result;
            this.obj = AObj;
            this.sp = ASyntaxProvider;
            this.LoadProps();
            Result = (this.ShowDialog() == DialogResult.OK);
            if (Result)
            {
                this.SaveProps();
            }
            return Result;
        }
        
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
    }
}
