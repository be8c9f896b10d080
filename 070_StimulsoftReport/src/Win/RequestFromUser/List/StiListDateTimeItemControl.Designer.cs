namespace Stimulsoft.Report.Win.RequestFromUser.List
{
    partial class StiListDateTimeItemControl
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.btRemove = new System.Windows.Forms.Button();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // btRemove
            // 
            this.btRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btRemove.Image = global::Stimulsoft.Report.Win.Images.Delete;
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Location = new System.Drawing.Point(204, 1);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(23, 23);
            this.btRemove.TabIndex = 7;
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(2, 2);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker.TabIndex = 9;
            // 
            // StiListDateTimeItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.btRemove);
            this.Name = "StiListDateTimeItemControl";
            this.Size = new System.Drawing.Size(228, 25);
            this.ResumeLayout(false);
            
        }

        #endregion

        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
    }
}
