namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A button that opens its drop-down content under itself (a StiMenuEx); ClosePopup closes it. The additional
    /// offsets move the drop-down from its place under the button.
    /// </summary>
    public class DropDownButton : StiMenuEx
    {
        public double AdditionalHorizontalOffset
        {
            get { return Popup.HorizontalOffset; }
            set { Popup.HorizontalOffset = value; }
        }

        public double AdditionalVerticalOffset
        {
            get { return Popup.VerticalOffset; }
            set { Popup.VerticalOffset = value; }
        }

        /// <summary>
        /// Whether the drop-down casts a shadow (the WPF popup casts none).
        /// </summary>
        public bool ShowShadow { get; set; }
    }
}
