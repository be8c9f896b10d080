/*
 * Wraps one GDI color in a color button and a deletable list item view (itemView), which the
 * editor window adds to its list box. The window later reads each item's Tag back as this control
 * to collect SelectedColor, and a delete click asks the owner window to remove the item.
 */
using Stimulsoft.Controls.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObtaFen.Components
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiColorCollectionZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays false until the constructor has set the button's starting color, so
        /// ColorBoxSelectedBrush ignores calls made before then.
        /// </summary>
        private bool isInit = false;
        private StiColorCollectionEditorWindow owner;
        private System.Drawing.Color selectedColor;
        #endregion

        #region Properties
        public System.Drawing.Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            set
            {
                this.selectedColor = value;

                this.colorButton.SelectedColor = this.selectedColor.ToWpfColor();
            }
        }
        #endregion

        #region Methods
        public StiColorCollectionZoneControl(StiColorCollectionEditorWindow owner, System.Drawing.Color color)
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Content = null;
            // The editor window casts each list item's Tag to this control when it gathers the
            // colors.
            this.itemView.Tag = this;

            this.owner = owner;
            selectedColor = color;
            colorButton.SelectedColor = this.SelectedColor.ToWpfColor();

            isInit = true;
        }
        #endregion

        #region Event Handlers
        private void ColorBoxSelectedBrush(object sender, RoutedEventArgs e)
        {
            if (!isInit) return;

            // Converts the button's WPF color back to GDI and stores it through the setter.
            this.SelectedColor = this.colorButton.SelectedColor.ToGdiColor();
        }

        private void ItemView_DeleteClick(object sender, EventArgs e)
        {
            this.owner.RemoveItem(this.itemView);
        }
        #endregion
    }
}
