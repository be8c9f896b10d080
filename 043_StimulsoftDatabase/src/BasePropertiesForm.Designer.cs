namespace Stimulsoft.Database
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Stimulsoft.Controls;

    public class BasePropertiesForm : StiForm
    {
        private MetadataContainer fMetadataContainer = null;
        protected object obj;
        protected BaseSyntaxProvider sp;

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

        public bool Edit(object AObj, BaseSyntaxProvider ASyntaxProvider)
        {
            this.obj = AObj;
            this.sp = ASyntaxProvider;
            this.LoadProps();
            bool flag = base.ShowDialog() == DialogResult.OK;
            if (flag)
            {
                this.SaveProps();
            }
            return flag;
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new Size(0x11c, 0x105);
            base.Name = "BasePropertiesForm";
            base.ResumeLayout(false);
        }
    }
}
