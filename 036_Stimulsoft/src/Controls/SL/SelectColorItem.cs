/*
 * Defines a ribbon color-picker button that closes the popup hosting it after each click, plus an
 * empty vertical separator control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace Stimulsoft.Controls.SL
{
    public class RibbonColorSelectedVerticalSeparator : Control
    {
        public RibbonColorSelectedVerticalSeparator()
        {
        }

    }


	public class RibbonSelectColorItem : Button 
	{
		#region Properties
		/// <summary>
		/// Registered with no metadata, so any object is accepted and there is no default or change
		/// callback.
		/// </summary>
		public static readonly DependencyProperty IconProperty =
			DependencyProperty.Register("Icon", typeof(object), typeof(RibbonSelectColorItem), null);
		

		public object Icon
		{
			get{ return (object)GetValue(IconProperty);	}
			set{ SetValue(IconProperty, value);	}
		}
		#endregion

        private void ClosePopup()
        {
            Popup popup = Stimulsoft.Controls.SL.StiPopupHelper.GetParentPopup(this);
            // Outside a popup the click just does nothing extra.
            if (popup != null)
                popup.IsOpen = false;
        }

		protected override void OnClick()
		{
			// Click handlers run before the hosting popup closes.
			base.OnClick();

            ClosePopup();
		}
	}
}
