/*
 * Holds the fixed colors and DotNetBar styles that the Windows GUI uses, and styles a whole
 * control tree. ApplyStyle sets the style of each recognized DotNetBar control type, recurses into
 * the children through ApplyStyle, and switches the global StyleManager to the dark-blue Metro
 * style while StiOptions.Windows.LastGlobalGuiStyle is not yet Metro. That option is shared state,
 * so once it reads Metro, later calls only restyle the controls.
 */
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win
{
	#region StiGuiHelper

	public class StiGuiHelper
	{
		#region Methods
		/// <summary>
		/// Returns the back color of the panels of the style (the info panel of the designer's preview tabs): the light
		/// blue of the Office 2007 look, else the system's control color.
		/// </summary>
		public static Color GetControlColor(StiGlobalGuiStyle style)
		{
			return style == StiGlobalGuiStyle.Office2007 ? Color.FromArgb(255, 191, 219, 255) : SystemColors.Control;
		}

		/// <summary>
		/// The ruler colors are constant and ignore the GUI style: an opaque white background, a
		/// light gray border and a pale blue selection.
		/// </summary>
		public static Color GetColorRulerLightBackground()
		{
			return Color.FromArgb(255, 255, 255, 255);
		}

		public static Color GetColorRulerLightBorder()
		{
			return Color.FromArgb(255, 226, 226, 226);
		}

		public static Color GetColorRulerSelectionBackground()
		{
			return Color.FromArgb(255, 194, 213, 242);
		}

		/// <summary>
		/// Only ButtonX uses this value; the other control types below are given Office2010
		/// directly.
		/// </summary>
		public static eDotNetBarStyle GetBarStyle()
		{
            return eDotNetBarStyle.Office2019;
		}

        public static eSplitterStyle GetSplitterStyle()
        {
            return eSplitterStyle.Office2010;
        }

		public static eTabStripStyle GetTabControlStyle()
		{
            return eTabStripStyle.Flat2013;
        }
        #endregion

        #region StyleManager

        public static void ApplyStyle(Control parentControl)
		{			
			InternalApplyStyle(parentControl);

            // This check runs for every control in the tree, because the recursion goes through
            // ApplyStyle. Only the first call that finds the option not set to Metro changes the
            // global style, so the switch happens once.
            if (StiOptions.Windows.LastGlobalGuiStyle != StiGlobalGuiStyle.Metro)
            {
                StyleManager.MetroColorGeneratorParameters = Stimulsoft.Controls.Win.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters.DarkBlue;
                StyleManager.Style = eStyle.Metro;

                StiOptions.Windows.LastGlobalGuiStyle = StiGlobalGuiStyle.Metro;
            }

        }

		private static void InternalApplyStyle(Control parentControl)
		{
			var buttonX = parentControl as ButtonX;
			if (buttonX != null)
			{
				buttonX.Style = StiGuiHelper.GetBarStyle();
			}

			var comboBoxEx = parentControl as ComboBoxEx;
			if (comboBoxEx != null)
			{
                comboBoxEx.Style = eDotNetBarStyle.Office2010;
			}

			var tabControl = parentControl as Stimulsoft.Controls.Win.DotNetBar.TabControl;
			if (tabControl != null)
			{
				tabControl.Style = StiGuiHelper.GetTabControlStyle();
			}

			var checkBoxX = parentControl as CheckBoxX;
			if (checkBoxX != null)
			{
                checkBoxX.Style = eDotNetBarStyle.Office2010;
			}

			var expandableSplitter = parentControl as ExpandableSplitter;
			if (expandableSplitter != null)
			{
				expandableSplitter.Style = StiGuiHelper.GetSplitterStyle();
			}

			var expandablePanel = parentControl as ExpandablePanel;
			if (expandablePanel != null)
			{
				expandablePanel.ColorSchemeStyle = eDotNetBarStyle.Office2010;
			}

			var bar = parentControl as Bar;
			if (bar != null)
			{
                bar.Style = eDotNetBarStyle.Office2010;
			}

			// Recursing through ApplyStyle styles every descendant depth-first, so each child's
			// whole subtree is done before the next sibling.
			foreach (Control control in parentControl.Controls)
			{
				ApplyStyle(control);
			}
		}
		#endregion
	}

	#endregion
}
