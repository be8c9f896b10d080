using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a combo box of a report form: its items and the text chosen or typed.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiComboBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiComboBoxControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the text of the combo box.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text
        {
            get { return textField; }
            set
            {
                textField = value;
                OnPropertyUpdate(nameof(Text));
            }
        }
        private string textField = "";

        /// <summary>
        /// Gets or sets the data column or variable that the text is read from; a variable gets the text back when the form is closed with OK.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string TextBinding { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the items of the combo box.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Editor("Stimulsoft.Report.Design.Components.StiStringCollectionEditor, Stimulsoft.Report.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StiArrayList Items { get; set; } = new StiArrayList();

        /// <summary>
        /// Gets or sets the data column whose values are the items.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string ItemsBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(false)]
        public bool Sorted { get; set; } = false;

        [Browsable(false)]
        public int SelectedIndex { get; set; }

        [Browsable(false)]
        public object SelectedItem { get; set; }

        [Browsable(false)]
        public object SelectedValue { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        public string SelectedItemBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        public string SelectedValueBinding { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(System.Windows.Forms.ComboBoxStyle.DropDown)]
        public System.Windows.Forms.ComboBoxStyle DropDownStyle { get; set; } = System.Windows.Forms.ComboBoxStyle.DropDown;

        public event EventHandler SelectedIndexChanged;

        public void InvokeSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiComboBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiComboBoxControl();
        }

        public StiComboBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiComboBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}
