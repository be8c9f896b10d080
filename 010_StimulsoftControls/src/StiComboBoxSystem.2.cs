/*
 * A combo box variant that keeps the inherited Input control as the real editor: items, the
 * drop-down row limit and auto-complete settings all read and write Input, whose Items is a
 * ComboBox.ObjectCollection. With FixedHeight on, every bounds change is forced to
 * StiUX.DefaultBoxHeight whatever height the caller asks for. Both ISupportInitialize members are
 * empty, so designer code can call them with no effect.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiComboBoxSystem : StiComboBoxSystemBase, ISupportInitialize
    {
        #region Properties
        [DefaultValue(true), Category("Stimulsoft")]
        public bool FixedHeight { get; set; } = true;
        #endregion

        #region Methods.override
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                // Only the height is overridden; position and width pass through unchanged.
                height = StiUX.DefaultBoxHeight;
            }

            base.SetBoundsCore(
                x, y,
                width,
                height,
                specified);
        }
        #endregion

        #region BaseType properties
        [DefaultValue(AutoCompleteMode.None)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Stimulsoft")]
        public AutoCompleteMode AutoCompleteMode
        {
            get
            {
                return Input.AutoCompleteMode;
            }
            set
            {
                Input.AutoCompleteMode = value;
            }
        }

        [DefaultValue(AutoCompleteSource.None)]
        [Category("Stimulsoft")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public AutoCompleteSource AutoCompleteSource
        {
            get
            {
                return Input.AutoCompleteSource;
            }
            set
            {
                Input.AutoCompleteSource = value;
            }
        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [Localizable(true)]
        [MergableProperty(false)]
        public new ComboBox.ObjectCollection Items
        {
            get
            {
                return Input.Items;
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(8)]
        [Localizable(true)]
        public new int MaxDropDownItems
        {
            get
            {
                return Input.MaxDropDownItems;
            }
            set
            {
                Input.MaxDropDownItems = value;
            }
        }
        #endregion

        #region ISupportInitialize
        /// <summary>
        /// BeginInit and EndInit are deliberately empty.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
        #endregion
    }
}
