/*
 * Fills property-grid combo boxes with enum choices and reports invalid property input through a
 * message box. Each combo entry shows an enum member's name as its Content and carries the
 * matching System.Drawing value in its Tag, so code reading a selection can take the value from
 * Tag rather than parse the text. The image-alignment filler also selects the entry matching an
 * alignment passed in, while the hatch-style filler always selects the first entry. The class
 * holds no state; every method acts only on the control it is given or on the message box obtained
 * from StiMessageBoxHelper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Report.SL.MessageBox;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// Only static helpers and no fields, so calls can come in any order and do not affect one
    /// another except through the combo boxes passed in.
    /// </summary>
    public sealed class StiPropertyHelper
    {
        /// <summary>
        /// Appends nine alignment entries to cbImageAlignment, then selects the one equal to
        /// selectedContentAlignment. The selection is by position, not by searching Tags, so it
        /// assumes the combo was empty beforehand: if it already held items, index 4 would point at
        /// an earlier item instead of the MiddleCenter entry. Calling it twice on the same combo
        /// leaves eighteen entries, and the switch then selects among the first nine.
        /// </summary>
        public static void SetImageAlignment(PropertyGridComboBox cbImageAlignment, System.Drawing.ContentAlignment selectedContentAlignment)
        {
            // Entries are built in reading order of a three-by-three grid, top row first and left
            // to right within each row; the index numbers in the switch below depend on that
            // order.
            PropertyGridComboBoxItem item1 = new PropertyGridComboBoxItem();
            item1.Content = "TopLeft";
            // Tag holds the enum value itself rather than its text, so a reader of the selection
            // can cast Tag back to ContentAlignment without parsing Content.
            item1.Tag = System.Drawing.ContentAlignment.TopLeft;

            PropertyGridComboBoxItem item2 = new PropertyGridComboBoxItem();
            item2.Content = "TopCenter";
            item2.Tag = System.Drawing.ContentAlignment.TopCenter;

            PropertyGridComboBoxItem item3 = new PropertyGridComboBoxItem();
            item3.Content = "TopRight";
            item3.Tag = System.Drawing.ContentAlignment.TopRight;

            PropertyGridComboBoxItem item4 = new PropertyGridComboBoxItem();
            item4.Content = "MiddleLeft";
            item4.Tag = System.Drawing.ContentAlignment.MiddleLeft;

            PropertyGridComboBoxItem item5 = new PropertyGridComboBoxItem();
            item5.Content = "MiddleCenter";
            item5.Tag = System.Drawing.ContentAlignment.MiddleCenter;

            PropertyGridComboBoxItem item6 = new PropertyGridComboBoxItem();
            item6.Content = "MiddleRight";
            item6.Tag = System.Drawing.ContentAlignment.MiddleRight;

            PropertyGridComboBoxItem item7 = new PropertyGridComboBoxItem();
            item7.Content = "BottomLeft";
            item7.Tag = System.Drawing.ContentAlignment.BottomLeft;

            PropertyGridComboBoxItem item8 = new PropertyGridComboBoxItem();
            item8.Content = "BottomCenter";
            item8.Tag = System.Drawing.ContentAlignment.BottomCenter;

            PropertyGridComboBoxItem item9 = new PropertyGridComboBoxItem();
            item9.Content = "BottomRight";
            item9.Tag = System.Drawing.ContentAlignment.BottomRight;

            // Add order fixes each entry's index: item1 lands at 0 and item9 at 8. Reordering
            // these lines without changing the switch would select the wrong alignment.
            cbImageAlignment.Items.Add(item1);
            cbImageAlignment.Items.Add(item2);
            cbImageAlignment.Items.Add(item3);
            cbImageAlignment.Items.Add(item4);
            cbImageAlignment.Items.Add(item5);
            cbImageAlignment.Items.Add(item6);
            cbImageAlignment.Items.Add(item7);
            cbImageAlignment.Items.Add(item8);
            cbImageAlignment.Items.Add(item9);

            // Maps the alignment to its grid position, row times three plus column. For example
            // MiddleRight is row 1, column 2, giving 1 × 3 + 2 = 5, which is item6, whose Tag is
            // MiddleRight; BottomRight gives 2 × 3 + 2 = 8, the last entry.
            switch (selectedContentAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                    cbImageAlignment.SelectedIndex = 0;
                    break;

                case System.Drawing.ContentAlignment.TopCenter:
                    cbImageAlignment.SelectedIndex = 1;
                    break;

                case System.Drawing.ContentAlignment.TopRight:
                    cbImageAlignment.SelectedIndex = 2;
                    break;

                case System.Drawing.ContentAlignment.MiddleLeft:
                    cbImageAlignment.SelectedIndex = 3;
                    break;

                case System.Drawing.ContentAlignment.MiddleCenter:
                    cbImageAlignment.SelectedIndex = 4;
                    break;

                case System.Drawing.ContentAlignment.MiddleRight:
                    cbImageAlignment.SelectedIndex = 5;
                    break;

                case System.Drawing.ContentAlignment.BottomLeft:
                    cbImageAlignment.SelectedIndex = 6;
                    break;

                case System.Drawing.ContentAlignment.BottomCenter:
                    cbImageAlignment.SelectedIndex = 7;
                    break;

                // A value that matches none of the nine cases, such as an arbitrary integer cast
                // to the enum, falls through the switch untouched, so SelectedIndex keeps whatever
                // it held before this method ran.
                case System.Drawing.ContentAlignment.BottomRight:
                    cbImageAlignment.SelectedIndex = 8;
                    break;
            }
        }

        /// <summary>
        /// Shows a fixed message with a single OK button and returns nothing about the user's
        /// response, so any handling of the rejected value is left to the caller.
        /// </summary>
        public static void ShowError()
        {
            // The message box is requested from StiMessageBoxHelper on every call rather than kept
            // in a field, so whatever implementation the helper returns at that moment is the one
            // shown.
            IStiMessageBox messageBox = StiMessageBoxHelper.GetMessageBox();
            // Title and text are literal strings that stay the same whichever property failed; the
            // message names neither the property nor the value that was rejected.
            messageBox.Show("Property value is not valid", "Properties Window", StiMessageBoxButton.OK);
            
        }

        /// <summary>
        /// Appends 56 hatch-style entries, ordered alphabetically by their text, and selects the
        /// first. Unlike SetImageAlignment it takes no current value, so the caller has to set the
        /// selection afterwards to reflect the property being edited; until then BackwardDiagonal
        /// is shown.
        /// </summary>
        public static void SetHatchStyle(PropertyGridComboBox cmb)
        {
            // One variable is reused, but a new item object is created for every entry;
            // reassigning item only moves the local reference, so entries already added keep their
            // own Content and Tag.
            PropertyGridComboBoxItem item = new PropertyGridComboBoxItem();
            item.Content = "BackwardDiagonal";
            // As with the alignment entries, Tag carries the HatchStyle value, so the selected
            // style can be read back by casting Tag.
            item.Tag = System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal;
            cmb.Items.Add(item);
            
                    // Cross sits at index 1; the Max entry further down carries this same Tag
                    // value.
                    item = new PropertyGridComboBoxItem();
		            item.Content = "Cross";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Cross;
                    cmb.Items.Add(item);
            
	                item = new PropertyGridComboBoxItem();
		            item.Content = "DarkDownwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DarkHorizontal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DarkUpwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DarkVertical";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DarkVertical;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DashedDownwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DashedHorizontal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DashedUpwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DashedVertical";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DashedVertical;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DiagonalBrick";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DiagonalCross";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Divot";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Divot;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DottedDiamond";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "DottedGrid";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.DottedGrid;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "ForwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal;
                    cmb.Items.Add(item);
            
		            // Horizontal's Tag is shared with the Min entry below, so two entries in the
		            // list have a Tag equal to Horizontal.
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Horizontal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Horizontal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "HorizontalBrick";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LargeCheckerBoard";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LargeConfetti";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LargeGrid";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LargeGrid;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LightDownwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LightHorizontal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LightUpwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "LightVertical";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.LightVertical;
                    cmb.Items.Add(item);
            
		            // Max and Min are listed by name but tagged with Cross and Horizontal, the
		            // members those HatchStyle aliases share a value with. Code that finds an
		            // entry by comparing Tag with a HatchStyle value gets whichever of the pair
		            // its search reaches first; a front-to-back scan for Cross stops at index 1,
		            // not at Max at index 25.
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Max";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Cross;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Min";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Horizontal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "NarrowHorizontal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "NarrowVertical";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "OutlinedDiamond";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
                    cmb.Items.Add(item);
            
		            // The Percent entries run from 05 up to 90 in ascending order because the zero
		            // in Percent05 keeps the alphabetical order and the numeric order the same.
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent05";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent05;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent10";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent10;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent20";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent20;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent25";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent25;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent30";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent30;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent40";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent40;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent50";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent50;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent60";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent60;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent70";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent70;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent75";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent75;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent80";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent80;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Percent90";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Percent90;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Plaid";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Plaid;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Shingle";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Shingle;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "SmallCheckerBoard";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "SmallConfetti";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "SmallGrid";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.SmallGrid;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "SolidDiamond";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Sphere";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Sphere;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Trellis";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Trellis;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Vertical";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Vertical;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Wave";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Wave;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "Weave";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.Weave;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "WideDownwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
                    cmb.Items.Add(item);
            
		            item = new PropertyGridComboBoxItem();
		            item.Content = "WideUpwardDiagonal";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
                    cmb.Items.Add(item);
            
		            // ZigZag is the last entry, at index 55; inserting a style anywhere except the
		            // end shifts the index of every entry after it, which matters to any caller
		            // that selects by position.
		            item = new PropertyGridComboBoxItem();
		            item.Content = "ZigZag";
                    item.Tag = System.Drawing.Drawing2D.HatchStyle.ZigZag;
                    cmb.Items.Add(item);
            
		            // Index 0 is BackwardDiagonal, the first entry added by this call, but only if
		            // the combo was empty beforehand; otherwise index 0 is one of the earlier
		            // items.
		            cmb.SelectedIndex = 0;
        }
   }
}
