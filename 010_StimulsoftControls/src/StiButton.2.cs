/*
 * Declares the alignment and icon enums for buttons. In StiButtonIconKind every name after
 * DropDownArrow has the value 1, so those names compare equal and cannot be told apart.
 */
namespace Stimulsoft.Controls
{
    #region Enums
    public enum StiTextAndImageAlign
    {
        Left = 0,
        Center = 1,         
        Right = 2
    }
	
    public enum StiButtonIconKind
    {
        DropDownArrow = 0,
        Dots = 1,
        Ellipsis = Dots,
        More = Dots,
        Browse = Dots,
        OpenFile = Dots,
        Edit = Dots,
        Image = Dots,
        Settings = Dots,
        Custom = Dots
    }

    public enum StiButtonAlign
    {
        Left = 0,
        Right = 1,
    }
    #endregion
}
