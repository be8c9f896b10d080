/*
 * Wires the ribbon's Style, Page, Watermark and Layout controls to the designer. Each handler
 * reads the control that raised it and passes the value, with the shared designer field, to a
 * static StiActions method. Some handlers also update sibling controls so the ribbon matches the
 * change. The font boxes and color pickers first check the shared lockRefreshRibbon flag and do
 * nothing while it is set. Content alignment groups are kept exclusive by hand, while watermark
 * alignment is re-read from the designer after each change. Submenus call their Init method and
 * refresh their check marks or labels from designer state each time they open.
 */
#pragma warning disable 1591

namespace Stimulsoft.Report.SLDesign.Ribbon
{
	public partial class StiRibbonMac2010MainMenu : System.Windows.Controls.UserControl, IStiSLDesignerMenu
	{
		#region Style
		/// <summary>
		/// Applies the font name in cbFont to the designer. Nothing happens while lockRefreshRibbon
		/// is true, so changes made to the box during that time never reach the designer.
		/// </summary>
		private void cbFont_ChangeValue(object sender, System.Windows.RoutedEventArgs e)
		{
			if (!lockRefreshRibbon)
			{
				if (cbFont != null)
				{
					// Any exception from the cast or from InvokeFontName is swallowed, so a
					// failing font change is silently ignored and the ribbon shows no error.
					try
					{
						// Null or empty text falls back to "Arial". The box itself is set as well,
						// so what it shows matches the name sent to the designer.
						if (string.IsNullOrEmpty(((System.Windows.Controls.TextBox)this.cbFont).Text))
						{
							((System.Windows.Controls.TextBox)this.cbFont).Text = "Arial";
						}
						// The name is passed exactly as typed; this handler does not check whether
						// such a font exists.
						Stimulsoft.Report.SLDesign.StiActions.Font.InvokeFontName(this.designer, ((System.Windows.Controls.TextBox)this.cbFont).Text);
					}
					catch { }
				}
			}
		}

		/// <summary>
		/// Sends the size typed in cbFontSize to the designer, unless lockRefreshRibbon is set. Any
		/// exception inside is swallowed, as in cbFont_ChangeValue.
		/// </summary>
		private void cbFontSize_ChangeValue(object sender, System.Windows.RoutedEventArgs e)
		{
			if (!lockRefreshRibbon)
			{
				try
				{
					float size = 0;
					// float.TryParse follows the current culture. For example, "abc" fails to
					// parse, so 12 is sent and the box is reset to "12", while "10" sends 10. Any
					// value that parses, zero or negative included, is sent unchanged.
					if (!float.TryParse(((System.Windows.Controls.TextBox)this.cbFontSize).Text, out size))
					{
						size = 12.0f;
						((System.Windows.Controls.TextBox)this.cbFontSize).Text = "12";
					}
					Stimulsoft.Report.SLDesign.StiActions.Font.InvokeFontSize(this.designer, size);
				}
				catch { }
			}
		}

		/// <summary>
		/// Bold, italic and underline pass the toggle's IsChecked as it reads inside the Click
		/// handler. Unlike the value and color handlers, these do not check lockRefreshRibbon.
		/// </summary>
		private void biFontBold_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Font.InvokeBold(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biFontBold).IsChecked);
		}

		private void biFontItalic_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Font.InvokeItalic(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biFontItalic).IsChecked);
		}

		private void biFontUnderline_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Font.InvokeUnderline(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biFontUnderline).IsChecked);
		}

		/// <summary>
		/// The color change is ignored while lockRefreshRibbon is set; otherwise the color from the
		/// event arguments goes to the designer as the text brush.
		/// </summary>
		private void biTextBrush_SelectedColorChanged(object sender, Stimulsoft.Controls.SL.StiColorChangedEventArgs e)
		{
			if (!lockRefreshRibbon)
			{
				Stimulsoft.Report.SLDesign.StiActions.Font.InvokeTextBrush(this.designer, e.Color);
			}
		}

		/// <summary>
		/// Grow and shrink pass only the designer; no size is read from cbFontSize.
		/// </summary>
		private void biFontGrow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Font.InvokeGrowFont(this.designer);
		}

		private void biFontShrink_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Font.InvokeShrinkFont(this.designer);
		}

		/// <summary>
		/// Clearing contents passes only the designer and changes no ribbon control.
		/// </summary>
		private void biClearContents_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Font.InvokeClearContents(this.designer);
		}

		/// <summary>
		/// The three vertical alignment buttons form one exclusive group. Each handler checks its
		/// own button and unchecks the other two before calling the designer, so one button shows
		/// as checked after a click whatever the earlier state.
		/// </summary>
		private void biContentAlignTop_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignTop).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignMiddle).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignBottom).IsChecked = false;
			// The action runs after the check marks are set, so the buttons already show the new
			// state even if the action throws.
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignTop(this.designer);
		}

		private void biContentAlignMiddle_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignMiddle).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignTop).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignBottom).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignMiddle(this.designer);
		}

		private void biContentAlignBottom_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignBottom).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignTop).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignMiddle).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignBottom(this.designer);
		}

		/// <summary>
		/// Rotation items change no check marks; each one only forwards its own fixed rotation to
		/// the designer.
		/// </summary>
		private void cmRotateAngle0_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeRotate0(this.designer);
		}

		private void cmRotateAngle45_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeRotate45(this.designer);
		}

		private void cmRotateAngle90_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeRotate90(this.designer);
		}

		private void cmRotateAngle180_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeRotate180(this.designer);
		}

		private void cmRotateAngle270_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeRotate270(this.designer);
		}

		/// <summary>
		/// The four horizontal alignment buttons, Width included, form a second exclusive group
		/// kept the same way: the clicked button is checked and the other three are cleared before
		/// the action runs.
		/// </summary>
		private void biContentAlignLeft_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignLeft).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignCenter).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignRight).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignWidth).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignLeft(this.designer);
		}

		private void biContentAlignCenter_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignCenter).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignLeft).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignRight).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignWidth).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignCenter(this.designer);
		}

		private void biContentAlignRight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignRight).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignLeft).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignCenter).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignWidth).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignRight(this.designer);
		}

		private void biContentAlignWidth_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignWidth).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignLeft).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignCenter).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biContentAlignRight).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeAlignWidth(this.designer);
		}

		/// <summary>
		/// Word wrap passes the toggle's current IsChecked, as the font style buttons do.
		/// </summary>
		private void biWordWrap_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.ContentAlignment.InvokeWordWrap(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biWordWrap).IsChecked);
		}

		/// <summary>
		/// Setting IsChecked here only changes what the four side buttons show. The border change
		/// itself is made by the single InvokeBorderAll call.
		/// </summary>
		private void biBorderAll_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderTop).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderLeft).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderBottom).IsChecked = true;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderRight).IsChecked = true;
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderAll(this.designer);
		}

		/// <summary>
		/// None clears all four side toggles, then calls InvokeBorderNone once.
		/// </summary>
		private void biBorderNone_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderTop).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderLeft).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderBottom).IsChecked = false;
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biBorderRight).IsChecked = false;
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderNone(this.designer);
		}

		/// <summary>
		/// Each side button passes only its own IsChecked; the other three side buttons are not
		/// touched.
		/// </summary>
		private void biBorderTop_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderTop(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biBorderTop).IsChecked);
		}

		private void biBorderLeft_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderLeft(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biBorderLeft).IsChecked);
		}

		private void biBorderBottom_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderBottom(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biBorderBottom).IsChecked);
		}

		private void biBorderRight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderRight(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biBorderRight).IsChecked);
		}

		/// <summary>
		/// Shadow is an independent toggle; the side buttons are not affected.
		/// </summary>
		private void biBorderShadow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderShadow(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)biBorderShadow).IsChecked);
		}

		/// <summary>
		/// Fill color follows the same rule as the text color: it is ignored while
		/// lockRefreshRibbon is set, and otherwise e.Color is forwarded.
		/// </summary>
		private void biFillBrush_SelectedColorChanged(object sender, Stimulsoft.Controls.SL.StiColorChangedEventArgs e)
		{
			if (!lockRefreshRibbon)
			{
				Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeFillBrush(this.designer, e.Color);
			}
		}

		/// <summary>
		/// Border color is guarded by lockRefreshRibbon in the same way.
		/// </summary>
		private void biBorderColor_SelectedColorChanged(object sender, Stimulsoft.Controls.SL.StiColorChangedEventArgs e)
		{
			if (!lockRefreshRibbon)
			{
				Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderColor(this.designer, e.Color);
			}
		}

		/// <summary>
		/// Each border style item does three things. It applies its pen style, copies its preview
		/// image into imageBorderStyle so the drop-down button shows the choice, and stores the
		/// same StiPenStyle in biBorderStyle.Tag so the current choice can be read back from the
		/// button.
		/// </summary>
		private void biBorderStyleSolid_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.Solid);
			// The Source is taken from imageStyleSolid rather than loaded again.
			this.imageBorderStyle.Source = this.imageStyleSolid.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.Solid;
		}

		private void biBorderStyleDash_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.Dash);
			this.imageBorderStyle.Source = this.imageStyleDash.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.Dash;
		}

		private void biBorderStyleDashDot_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.DashDot);
			this.imageBorderStyle.Source = this.imageStyleDashDot.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.DashDot;
		}

		private void biBorderStyleDashDotDot_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.DashDotDot);
			this.imageBorderStyle.Source = this.imageStyleDashDotDot.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.DashDotDot;
		}

		private void biBorderStyleDot_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.Dot);
			this.imageBorderStyle.Source = this.imageStyleDot.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.Dot;
		}

		private void biBorderStyleDouble_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.Double);
			this.imageBorderStyle.Source = this.imageStyleDouble.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.Double;
		}

		/// <summary>
		/// None follows the same three steps, so the button shows imageStyleNone and Tag holds
		/// StiPenStyle.None.
		/// </summary>
		private void biBorderStyleNone_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Borders.InvokeBorderStyle(this.designer, Stimulsoft.Base.Drawing.StiPenStyle.None);
			this.imageBorderStyle.Source = this.imageStyleNone.Source;
			((System.Windows.FrameworkElement)this.biBorderStyle).Tag = Stimulsoft.Base.Drawing.StiPenStyle.None;
		}

		/// <summary>
		/// Each format item applies its format, then shows the clicked item's Content, via
		/// ToString, as the label text. Content must not be null here, because ToString is called
		/// on it directly.
		/// </summary>
		private void biFormatGeneral_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokeGeneralTextFormat(this.designer);
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatGeneral).Content).ToString();
		}

		private void biFormatNumber_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokeNumberTextFormat(this.designer);
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatNumber).Content).ToString();
		}

		private void biFormatCurrency_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokeCurrencyTextFormat(this.designer);
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatCurrency).Content).ToString();
		}

		private void biFormatDate_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokeDateTextFormat(this.designer);
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatDate).Content).ToString();
		}

		private void biFormatTime_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokeTimeTextFormat(this.designer);
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatTime).Content).ToString();
		}

		private void biFormatPercentage_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokePercentageTextFormat(this.designer);
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatPercentage).Content).ToString();
		}

		private void biFormatBoolean_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.TextFormat.InvokeBooleanTextFormat(this.designer);
			// Boolean follows the same pattern: the label text comes from biFormatBoolean.Content,
			// not from a separate lookup.
			this.biTextFormatLabel.Text = ((object)((System.Windows.Controls.ContentControl)this.biFormatBoolean).Content).ToString();
		}

		/// <summary>
		/// Conditions and the style designer pass only the designer; no ribbon control is read or
		/// changed.
		/// </summary>
		private void biConditions_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Style.InvokeConditions(this.designer);
		}

		private void biStyleDesigner_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Style.InvokeStyleDesigner(this.designer);
		}

		#endregion

		#region Page
		/// <summary>
		/// Opens page setup through the page action, passing no ribbon state.
		/// </summary>
		private void ribbonBarPageSetup_RunDialogButtonClick(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokePageSetupDialog(this.designer);
		}

		/// <summary>
		/// Margin presets take no value from the ribbon. The labels filled in
		/// biMarginsMenuItem_SubmenuOpened only describe them.
		/// </summary>
		private void biMarginsNormal_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeMarginsNormal(this.designer);
		}

		private void biMarginsNarrow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeMarginsNarrow(this.designer);
		}

		private void biMarginsWide_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeMarginsWide(this.designer);
		}

		/// <summary>
		/// Rebuilds the margins submenu text each time it opens. InitMarginsMenuItem runs first,
		/// then each preset gets a localized title and two lines, Left/Right and Top/Bottom, in the
		/// report's current unit. A change of unit therefore shows the next time the menu opens.
		/// </summary>
		private void biMarginsMenuItem_SubmenuOpened(object sender, System.EventArgs e)
		{
			InitMarginsMenuItem();
			// Titles are read from StiLocalization on every opening, so they follow the language
			// in use at that moment.
			biMarginsNormalLabel1.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "MarginsNormal");
			biMarginsNarrowLabel1.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "MarginsNarrow");
			biMarginsWideLabel1.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDesigner", "MarginsWide");

			var page = designer.Report.GetCurrentPage();

			// Maps the report's unit type to a suffix. A unit of any other type leaves the suffix
			// empty, so the values are shown with no unit.
			string unit = string.Empty;
			if (designer.Report.Unit is Stimulsoft.Report.Units.StiCentimetersUnit) unit = "cm";
			else if (designer.Report.Unit is Stimulsoft.Report.Units.StiMillimetersUnit) unit = "mm";
			else if (designer.Report.Unit is Stimulsoft.Report.Units.StiInchesUnit) unit = "in";
			else if (designer.Report.Unit is Stimulsoft.Report.Units.StiHundredthsOfInchUnit) unit = "hi";

			// The Normal margin, converted from hundredths of an inch into the report's unit; Narrow
			// shows half of it and Wide twice it, as the margin actions set them. It is cast to
			// decimal so Round below works in decimal.
			decimal narrowMarging = (decimal)designer.Report.Unit.ConvertFromHInches(39);
			// Math.Round on decimal rounds midpoints to even, so 0.25 becomes 0.2 and 0.35 becomes
			// 0.4. The halves and doubles below are computed from this rounded value, so Narrow
			// may show one more decimal than Normal: 0.5 gives 0.25 for Narrow and 1.0 for Wide.
			narrowMarging = System.Math.Round(narrowMarging, 1);

			// Both Normal lines use the same rounded value for all four sides. With 1.0 and "cm",
			// the first line reads "Left: 1.0cm,  Right: 1.0cm", with localized side names.
			// string.Format uses the current culture, so the decimal separator follows it.
			biMarginsNormalLabel2.Text = string.Format("{0}: {1}{2},  {3}: {4}{5}", 
				Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Left"), narrowMarging, unit, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Right"), narrowMarging, unit);
			biMarginsNormalLabel3.Text = string.Format("{0}: {1}{2},  {3}: {4}{5}",
				Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Top"), narrowMarging, unit, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Bottom"), narrowMarging, unit);

			// Narrow halves the rounded value for all four sides. Decimal division is exact here,
			// so 0.4 shows as 0.2 with no float rounding error.
			biMarginsNarrowLabel2.Text = string.Format("{0}: {1}{2},  {3}: {4}{5}",
				Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Left"), narrowMarging / 2, unit, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Right"), narrowMarging / 2, unit);
			biMarginsNarrowLabel3.Text = string.Format("{0}: {1}{2},  {3}: {4}{5}",
				Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Top"), narrowMarging / 2, unit, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Bottom"), narrowMarging / 2, unit);

			// Wide doubles the rounded value; decimal multiplication keeps the one decimal place,
			// so 0.4 shows as 0.8 and 1.0 as 2.0.
			biMarginsWideLabel2.Text = string.Format("{0}: {1}{2},  {3}: {4}{5}",
				Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Left"), narrowMarging * 2, unit, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Right"), narrowMarging * 2, unit);
			biMarginsWideLabel3.Text = string.Format("{0}: {1}{2},  {3}: {4}{5}",
				Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Top"), narrowMarging * 2, unit, Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Bottom"), narrowMarging * 2, unit);
		}

		/// <summary>
		/// Refreshes the orientation check marks from the designer each time the submenu opens,
		/// after InitOrientationMenuItem, so they follow the current page even if orientation
		/// changed elsewhere.
		/// </summary>
		private void biOrientation_SubmenuOpened(object sender, System.EventArgs e)
		{
			InitOrientationMenuItem();
			this.biOrientationLandscape.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Page.States.GetOrientationLandscapeChecked(this.designer);
			this.biOrientationPortrait.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Page.States.GetOrientationPortraitChecked(this.designer);
		}

		/// <summary>
		/// Portrait and landscape only forward the request and set no check marks; the marks are
		/// refreshed the next time the submenu opens.
		/// </summary>
		private void biOrientationPortrait_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeOrientationPortrait(this.designer);
		}

		private void biOrientationLandscape_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeOrientationLandscape(this.designer);
		}

		/// <summary>
		/// Column choices likewise only forward the request; their check marks are set in
		/// biColumns_SubmenuOpened.
		/// </summary>
		private void biColumnsOne_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeColumnsOne(this.designer);
		}

		private void biColumnsTwo_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeColumnsTwo(this.designer);
		}

		private void biColumnsThree_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Page.InvokeColumnsThree(this.designer);
		}

		/// <summary>
		/// Same open-time refresh as orientation: InitColumns runs first, then each of the three
		/// items is checked from its own page state getter.
		/// </summary>
		private void biColumns_SubmenuOpened(object sender, System.EventArgs e)
		{
			InitColumns();
			this.biColumnsOne.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Page.States.GetColumnsOneChecked(this.designer);
			this.biColumnsTwo.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Page.States.GetColumnsTwoChecked(this.designer);
			this.biColumnsThree.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Page.States.GetColumnsThreeChecked(this.designer);
		}
		#endregion

		#region Watermark
		/// <summary>
		/// Loading the image is left to the action; no ribbon control is touched here.
		/// </summary>
		private void biWatermarkLoadImage_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeLoadImage(this.designer);
		}

		/// <summary>
		/// Each alignment item applies its alignment, then re-reads all nine states through
		/// UpdateWatermarkImageAlignment. The check marks therefore follow what the designer
		/// reports, not which button was clicked.
		/// </summary>
		private void biWatermarkImageAlignmentTopLeft_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.TopLeft);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentTopCenter_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.TopCenter);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentTopRight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.TopRight);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentMiddleLeft_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.MiddleLeft);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentMiddleCenter_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.MiddleCenter);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentMiddleRight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.MiddleRight);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentBottomLeft_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.BottomLeft);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentBottomCenter_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.BottomCenter);
			UpdateWatermarkImageAlignment();
		}

		private void biWatermarkImageAlignmentBottomRight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeImageAlignment(this.designer, System.Drawing.ContentAlignment.BottomRight);
			UpdateWatermarkImageAlignment();
		}

		/// <summary>
		/// Opening the submenu runs InitWatermarkImageAlignment before the state refresh, so the
		/// nine buttons are set from the current watermark each time.
		/// </summary>
		private void biWatermarkImageAlignment_SubmenuOpened(object sender, System.EventArgs e)
		{
			InitWatermarkImageAlignment();
			UpdateWatermarkImageAlignment();
		}

		/// <summary>
		/// Sets each of the nine alignment toggles from its matching getter in
		/// StiActions.WatermarkImage.States. All nine are written on every call, so a check mark
		/// left from an earlier click is overwritten.
		/// </summary>
		private void UpdateWatermarkImageAlignment()
		{
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentTopLeft).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentTopLeftChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentTopCenter).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentTopCenterChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentTopRight).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentTopRightChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentMiddleLeft).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentMiddleLeftChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentMiddleCenter).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentMiddleCenterChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentMiddleRight).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentMiddleRightChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentBottomLeft).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentBottomLeftChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentBottomCenter).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentBottomCenterChecked(this.designer);
			((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkImageAlignmentBottomRight).IsChecked = Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.States.GetImageAlignmentBottomRightChecked(this.designer);
		}

		/// <summary>
		/// Show-behind passes the toggle's current IsChecked, like the other toggle handlers.
		/// </summary>
		private void biWatermarkShowImageBehind_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.WatermarkImage.InvokeShowImageBehind(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biWatermarkShowImageBehind).IsChecked);
		}
		#endregion

		#region Layout
		/// <summary>
		/// Lock and link pass their toggle's IsChecked; they are the only Layout handlers here that
		/// send a value.
		/// </summary>
		private void biLock_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeLock(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biLock).IsChecked);
		}

		private void biLink_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeLink(this.designer, ((Stimulsoft.Controls.SL.StiToggleButtonBase)this.biLink).IsChecked);
		}

		/// <summary>
		/// The remaining Layout handlers pass only the designer; the ribbon sends no value and
		/// updates no control.
		/// </summary>
		private void biAlignToGrid_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignToGrid(this.designer);
		}

		private void biAlignLeft_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignLeft(this.designer);
		}

		private void biAlignCenter_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignCenter(this.designer);
		}

		private void biAlignRight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignRight(this.designer);
		}

		private void biAlignTop_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignTop(this.designer);
		}

		private void biAlignMiddle_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignMiddle(this.designer);
		}

		private void biAlignBottom_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeAlignBottom(this.designer);
		}

		/// <summary>
		/// The two spacing actions are separate calls, one per direction.
		/// </summary>
		private void biMakeHorizontalSpacingEqual_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMakeHorizontalSpacingEqual(this.designer);
		}

		private void biMakeVerticalSpacingEqual_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMakeVerticalSpacingEqual(this.designer);
		}

		private void biCenterHorizontally_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeCenterHorizontally(this.designer);
		}

		private void biCenterVertically_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeCenterVertically(this.designer);
		}

		/// <summary>
		/// Bring to front, send to back, move forward and move backward are four separate actions,
		/// and none of them updates a ribbon control.
		/// </summary>
		private void biBringToFront_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeBringToFront(this.designer);
		}

		private void biSendToBack_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeSendToBack(this.designer);
		}

		private void biMoveForward_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMoveForward(this.designer);
		}

		private void biMoveBackward_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMoveBackward(this.designer);
		}

		/// <summary>
		/// Same size, same width and same height each call their own action, with nothing read from
		/// the ribbon.
		/// </summary>
		private void biMakeSameSize_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMakeSameSize(this.designer);
		}

		private void biMakeSameWidth_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMakeSameWidth(this.designer);
		}

		private void biMakeSameHeight_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Stimulsoft.Report.SLDesign.StiActions.Layout.InvokeMakeSameHeight(this.designer);
		}
		#endregion
	}
}
#pragma warning restore 1591
