using System;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a checked list box of a report form: its items, each with a check box.
    /// </summary>
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiCheckedListBoxControlWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiCheckedListBoxControl : StiReportControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the items of the list box.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Editor("Stimulsoft.Report.Design.Components.StiStringCollectionEditor, Stimulsoft.Report.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StiArrayList Items { get; set; } = new StiArrayList();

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
        [DefaultValue(System.Windows.Forms.SelectionMode.One)]
        public System.Windows.Forms.SelectionMode SelectionMode { get; set; } = System.Windows.Forms.SelectionMode.One;

        public event EventHandler SelectedIndexChanged;

        public void InvokeSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        public override string LocalizedName => StiLocalization.Get("Dialogs", "StiCheckedListBoxControl");
        #endregion

        public override StiComponent CreateNew()
        {
            return new StiCheckedListBoxControl();
        }

        public StiCheckedListBoxControl() : this(RectangleD.Empty)
        {
        }

        public StiCheckedListBoxControl(RectangleD rect) : base(rect)
        {
        }
    }
}
