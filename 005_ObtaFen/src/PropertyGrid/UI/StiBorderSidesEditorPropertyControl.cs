/*
 * Edits a border-sides flags property for one or more selected objects through toggle buttons
 * (All, None, Left, Top, Right, Bottom) and a drop-down header that names the current sides. The
 * constructor reads the shared value by reflection, checks the matching buttons and fills the
 * header. After that, each click goes through Button_Click, which derives a new flags value from
 * the button states, writes it to every object via ApplyNewValue and refreshes the header. The
 * field oldValue is shared state: it holds the value last read or written, or null while the
 * selected objects disagree, and both the header text and the no-change check depend on it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.App;

using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Drawing.Design;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Events;
using Image = System.Windows.Controls.Image;
using SizeF = System.Drawing.SizeF;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiBorderSidesEditorPropertyControl : UserControl
    {
        #region Methods
        private void Localize()
        {
            // All and None show their localized name as button text, while the four side buttons
            // only carry a tooltip placed below the button.
            buttonAll.Content = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"));
            buttonNone.Content = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"));
            buttonLeft.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            buttonTop.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            buttonRight.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            buttonBottom.ToolTip = StiToolTipHelper.Get(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom")), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        private StiBorderSides? GetActualValue()
        {
            // Reads the property named by property.Name by reflection from the first object, so
            // objs must not be empty.
            StiBorderSides value = (StiBorderSides)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    StiBorderSides value2 = (StiBorderSides)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    // A single mismatch returns null, meaning mixed values; for example Left on
                    // one object and Left|Top on another gives null, which blanks the header and
                    // leaves every button unchecked in the constructor.
                    if (value != value2) 
                        return null;
                }
            }
            return value;
        }

        private void ApplyNewValue(StiBorderSides newValue)
        {
            // Skips the write and the notifications when the value is known and unchanged; while
            // oldValue is null (mixed selection) every call writes, which brings all objects to
            // one value.
            if (oldValue != null && oldValue == newValue) return;

            foreach (object obj in objs)
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);

            // The first two UpdateReport flags come from whether the first selected object is a
            // StiPage, one true and the other false.
            bool isReport = objs[0] is StiPage;
            this.propertyState.Shell.UpdateReport(isReport, !isReport, false, false, false);
            // The change event receives the previous value, which may be null for a mixed
            // selection, before oldValue is replaced on the next line.
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue);
            this.oldValue = newValue;
        }

        private void CheckButtonBorderAllState()
        {
            // All is checked only when all four side buttons report true; a null IsChecked counts
            // as unchecked because of the == true comparisons.
            buttonAll.IsChecked = (buttonTop.IsChecked == true) &&(buttonLeft.IsChecked == true) &&
                (buttonBottom.IsChecked == true) &&
                (buttonRight.IsChecked == true);
        }

        private void UpdateHeader()
        {
            // A null oldValue means the selection has mixed values, so no header text is shown.
            if (oldValue == null)
            {
                dropDownButton.Header = null;
                return;
            }
            else if (oldValue == StiBorderSides.All)
            {
                dropDownButton.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesAll");
                return;
            }
            else if (oldValue == StiBorderSides.None)
            {
                dropDownButton.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesNone");
                return;
            }
            else
            {
                // Any other combination lists its sides in the fixed order Left, Top, Right,
                // Bottom; for example Bottom|Left gives the localized Left and Bottom names joined
                // with ", ".
                var sides = new List<string>();
                if ((oldValue & StiBorderSides.Left) != 0) sides.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft")));
                if ((oldValue & StiBorderSides.Top) != 0) sides.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop")));
                if ((oldValue & StiBorderSides.Right) != 0) sides.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight")));
                if ((oldValue & StiBorderSides.Bottom) != 0) sides.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom")));

                dropDownButton.Header = string.Join(", ", sides.ToArray());
            }
        }
        #endregion

        #region Handlers
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed event handled so it does not continue to parent elements.
            e.Handled = true;

            // Starts from the last known value and treats a mixed selection as None.
            StiBorderSides value = (this.oldValue == null) ? StiBorderSides.None : oldValue.Value;
            // The cast is unchecked, so this handler must only be attached to StiToggleButton3
            // buttons.
            StiToggleButton3 button = (StiToggleButton3)sender;
            // Unchecking a button that leaves no side checked applies None. Unchecking one side
            // while others stay checked writes the smaller set of sides taken from the checked
            // buttons.
            if (button.IsChecked == false)
            {
                // Clicking an already checked None button ends here: all sides are off, so None is
                // checked again, and nothing is written if value is already None.
                if (buttonTop.IsChecked == false &&
                    buttonLeft.IsChecked == false &&
                    buttonBottom.IsChecked == false &&
                    buttonRight.IsChecked == false)
                {
                    this.buttonAll.IsChecked = false;
                    this.buttonNone.IsChecked = true;
                    if (value != StiBorderSides.None)
                    {
                        value = StiBorderSides.None;
                        ApplyNewValue(value);
                    }
                }
                else
                {
                    // Clicking an already checked All button also ends here: the four sides are
                    // still checked, so the rebuilt value is All, and when oldValue is already
                    // All, ApplyNewValue returns early and CheckButtonBorderAllState below checks
                    // All again.
                    value = StiBorderSides.None;
                    if (buttonLeft.IsChecked == true) value |= StiBorderSides.Left;
                    if (buttonTop.IsChecked == true) value |= StiBorderSides.Top;
                    if (buttonRight.IsChecked == true) value |= StiBorderSides.Right;
                    if (buttonBottom.IsChecked == true) value |= StiBorderSides.Bottom;
                    this.buttonNone.IsChecked = false;
                    ApplyNewValue(value);
                }
                // Runs after the side buttons settle, so All reflects whether every side is still
                // checked.
                this.CheckButtonBorderAllState();
                this.UpdateHeader();
                return;
            }
            #region CheckValue
            // From here the clicked button is checked: All and None overwrite the side buttons,
            // while a side button combines its flag with the other checked sides.
            if (sender == buttonAll)
            {
                this.buttonNone.IsChecked = false;
                this.buttonTop.IsChecked = true;
                this.buttonLeft.IsChecked = true;
                this.buttonBottom.IsChecked = true;
                this.buttonRight.IsChecked = true;
                value = StiBorderSides.All;
            }
            else if (sender == buttonNone)
            {
                value = StiBorderSides.None;
                this.buttonAll.IsChecked = false;
                this.buttonTop.IsChecked = false;
                this.buttonLeft.IsChecked = false;
                this.buttonBottom.IsChecked = false;
                this.buttonRight.IsChecked = false;
            }
            else if (sender == buttonTop)
            {
                // The starting flag comes from the clicked button and each added flag is a
                // different side, so ^ acts as a bitwise OR; for example Top clicked with Left and
                // Bottom checked gives Top|Left|Bottom.
                StiBorderSides newValue = StiBorderSides.Top;
                if (buttonLeft.IsChecked == true)
                    newValue ^= StiBorderSides.Left;
                if (buttonRight.IsChecked == true)
                    newValue ^= StiBorderSides.Right;
                if (buttonBottom.IsChecked == true)
                    newValue ^= StiBorderSides.Bottom;
                value = newValue;
                // Re-evaluates All now that this side is on, so checking the fourth side also
                // checks All.
                this.CheckButtonBorderAllState();
                this.buttonNone.IsChecked = false;
            }
            else if (sender == buttonLeft)
            {
                // Same construction as for Top, starting from Left; the Bottom and Right branches
                // below follow the same pattern.
                StiBorderSides newValue = StiBorderSides.Left;
                if (buttonTop.IsChecked == true)
                    newValue ^= StiBorderSides.Top;
                if (buttonRight.IsChecked == true)
                    newValue ^= StiBorderSides.Right;
                if (buttonBottom.IsChecked == true)
                    newValue ^= StiBorderSides.Bottom;
                value = newValue;
                this.CheckButtonBorderAllState();
                this.buttonNone.IsChecked = false;
            }
            else if (sender == buttonBottom)
            {
                StiBorderSides newValue = StiBorderSides.Bottom;
                if (buttonLeft.IsChecked == true)
                    newValue ^= StiBorderSides.Left;
                if (buttonTop.IsChecked == true)
                    newValue ^= StiBorderSides.Top;
                if (buttonRight.IsChecked == true)
                    newValue ^= StiBorderSides.Right;
                value = newValue;
                this.CheckButtonBorderAllState();
                this.buttonNone.IsChecked = false;
            }
            else if (sender == buttonRight)
            {
                StiBorderSides newValue = StiBorderSides.Right;
                if (buttonLeft.IsChecked == true)
                    newValue ^= StiBorderSides.Left;
                if (buttonTop.IsChecked == true)
                    newValue ^= StiBorderSides.Top;
                if (buttonBottom.IsChecked == true)
                    newValue ^= StiBorderSides.Bottom;
                value = newValue;
                this.CheckButtonBorderAllState();
                this.buttonNone.IsChecked = false;
            }
            #endregion

            // Every checked path writes through ApplyNewValue, which skips an unchanged value, and
            // then rebuilds the header from the updated oldValue.
            ApplyNewValue(value);
            this.UpdateHeader();
        }
        #endregion

        #region Properties
        private StiPropertyState propertyState;
        /// <summary>
        /// Describes the edited property; its Name is used for every reflection read and write.
        /// </summary>
        private StiPropertyDetails property;
        /// <summary>
        /// The selected objects; each read and write goes to all of them by reflection on
        /// property.Name.
        /// </summary>
        private object[] objs;
        /// <summary>
        /// Last value read or applied; null means the selected objects disagree.
        /// </summary>
        private StiBorderSides? oldValue;
        #endregion

        public StiBorderSidesEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            // InitializeComponent must run first because it creates the buttons and labels used
            // below.
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            // oldValue must be set before the switch and UpdateHeader, which both read it.
            this.oldValue = GetActualValue();

            // Each side contained in the value checks its button here, so a combined value such as
            // Left|Top checks both side buttons, matching the header.
            if (oldValue != null)
            {
                switch (oldValue.Value)
                {
                    // Single sides, All and None are matched exactly; All also checks every side
                    // button, so the sides and the All button agree from the start.
                    case StiBorderSides.Top:
                        this.buttonTop.IsChecked = true;
                        break;
                    case StiBorderSides.Left:
                        this.buttonLeft.IsChecked = true;
                        break;
                    case StiBorderSides.Bottom:
                        this.buttonBottom.IsChecked = true;
                        break;
                    case StiBorderSides.Right:
                        this.buttonRight.IsChecked = true;
                        break;
                    case StiBorderSides.All:
                        this.buttonAll.IsChecked = true;
                        this.buttonTop.IsChecked = true;
                        this.buttonLeft.IsChecked = true;
                        this.buttonBottom.IsChecked = true;
                        this.buttonRight.IsChecked = true;
                        break;
                    case StiBorderSides.None:
                        this.buttonNone.IsChecked = true;
                        break;
                    default:
                        this.buttonLeft.IsChecked = (oldValue.Value & StiBorderSides.Left) != 0;
                        this.buttonTop.IsChecked = (oldValue.Value & StiBorderSides.Top) != 0;
                        this.buttonRight.IsChecked = (oldValue.Value & StiBorderSides.Right) != 0;
                        this.buttonBottom.IsChecked = (oldValue.Value & StiBorderSides.Bottom) != 0;
                        break;
                }
            }

            UpdateHeader();

            #region Locale
            // Sets the property label text from the property details and the shell.
            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
            #endregion
            // Button texts and tooltips are localized last, after the checked states and the
            // header are set.
            Localize();
        }
    }
}
