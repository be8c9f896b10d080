/*
 * A menu item uses a ribbon colors control as its header. The control is created only once, on
 * first need, with its transparent and more-colors buttons hidden. Chosen colors are passed up to
 * the owning checkable color menu item through SetNewColor, and ClosePopup shuts this item's own
 * submenu.
 */
#pragma warning disable CS1591
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiLineColorPickerMenuItemInternal : StiMenuItem, IStiWpfV2Control, IStiColorButton
	{
		#region Fields
        private StiCheckableColorMenuItem rootItem;
        private StiRibbonColorsControl colorsControl;
		#endregion

        /// <summary>
        /// This constructor leaves rootItem null, so SetNewColor requires an instance built with
        /// the other constructor.
        /// </summary>
        public StiLineColorPickerMenuItemInternal()
        {
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;

			StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

		#region Methods
        public StiLineColorPickerMenuItemInternal(StiCheckableColorMenuItem rootItem)
		{
            // The null check comes before the design-mode check, so a null root throws even in the
            // designer.
            if (rootItem == null)
                throw new ArgumentNullException("rootItem");

			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;

            this.rootItem = rootItem;
            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiLineColorPickerMenuItemInternal;
        }

        public void SetNewColor(System.Windows.Media.Color color)
        {
            this.rootItem.SetNewColor(color);
        }

        public void ClosePopup()
        {
            this.IsSubmenuOpen = false;
        }
		#endregion

        public void Localize()
        {
            this.colorsControl?.Localize();
        }

        internal void InvokeMoreColors()
        {
            // InitColors runs first so that colorsControl exists before its more-colors action is
            // invoked.
            this.InitColors();
            this.colorsControl.InvokeMoreColors();
        }

        internal void InitColors()
        {
            // Returning when the control already exists keeps the header and its state from being
            // replaced by later calls from the popup or More Colors.
            if (this.colorsControl != null)
                return;

            this.colorsControl = new StiRibbonColorsControl(this);
            this.colorsControl.HideTransparentButton();
            this.colorsControl.HideMoreColors();
            this.Header = colorsControl;
        }
    }
}
#pragma warning restore CS1591
