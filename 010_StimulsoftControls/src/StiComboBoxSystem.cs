/*
 * A combo box variant that wraps a system combo box exposed as Input and forwards its
 * auto-complete settings, its items and its maximum drop-down count to it. With FixedHeight on,
 * every bounds change uses the default box height. Initialization calls from designer code are
 * accepted and do nothing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiComboBoxSystem : StiComboBoxSystemBase, ISupportInitialize
    {
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                // Any requested height is replaced by the default box height while FixedHeight is
                // true.
                height = StiUX.DefaultBoxHeight;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        [DefaultValue(AutoCompleteMode.None)]
        [Category("Stimulsoft")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public AutoCompleteMode AutoCompleteMode
        {
            get { return Input.AutoCompleteMode; }
            set { Input.AutoCompleteMode = value; }

        }

        [DefaultValue(AutoCompleteSource.None)]
        [Category("Stimulsoft")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public AutoCompleteSource AutoCompleteSource
        {
            get { return Input.AutoCompleteSource; }
            set { Input.AutoCompleteSource = value; }

        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(true)]
        [MergableProperty(false)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        public ComboBox.ObjectCollection Items
        {
            // The items belong to the wrapped system combo box itself.
            get => Input.Items;
        }

        [Category("Stimulsoft")]
        [DefaultValue(8)]
        [Localizable(true)]
        public int MaxDropDownItems
        {
            get => Input.MaxDropDownItems;
            set => Input.MaxDropDownItems = value;
        }

        /// <summary>
        /// Both initialization methods are empty, so designer-generated calls have no effect.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;
    }
}
