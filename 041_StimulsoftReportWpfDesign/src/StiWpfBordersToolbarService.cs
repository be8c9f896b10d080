/*
 * Builds and drives a designer toolbar for editing borders and background fill: toggles for the
 * four sides, all sides, no sides and shadow, two color pickers, and a drop-down list of line
 * styles. Init creates only the controls that the Show* options allow, docks the toolbar, sets
 * tooltips, and subscribes Refresh to the designer's RefreshDesigner event. Refresh reads the
 * border and brush for the current page and copies them into the controls. User actions flow the
 * other way, through handlers that forward the new value to StiActions.Borders. The locked flag,
 * shared by Refresh and the change handlers, stops the values Refresh writes from being sent back
 * as edits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Images;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfBordersToolbarService : StiWpfToolbarService
    {
        #region Methods.Override
        /// <summary>
        /// Set to true only while Refresh writes values into the controls. The color and style
        /// change handlers check it and do nothing while it is set, so a programmatic update is not
        /// turned back into a border or fill command.
        /// </summary>
        private bool locked;

        /// <summary>
        /// The toolbar title comes from the localization table, so it follows the current designer
        /// language.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("PropertyMain", "Borders");

        public override int Position => 2;

        public override int DefaultDockLine => 0;

        /// <summary>
        /// Handler for the designer's RefreshDesigner event, subscribed at the end of Init. It
        /// copies the border and brush for the current page into the toolbar controls and needs no
        /// arguments from the event.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            // With no toolbars present, Init returned before creating any control or subscribing
            // this handler, so there is nothing to update.
            if (!Designer.IsToolBarsPresent) return;

            // A hidden toolbar is skipped entirely and is brought up to date on a later refresh.
            // The locked flag is raised only inside this branch.
            if (ToolBar.Visibility == Visibility.Visible)
            {
                this.locked = true;

                #region Border
                // If Report is null, or the page gives no border, border is null and every border
                // control is disabled below.
                var border = Report?.GetCurrentPage().GetBorder();
                if (border is null)
                {
                    // Each control's IsEnabled is written only when its state actually changes,
                    // and a null field means that control was never created because its Show
                    // option was off.
                    if (this.tbBorderAll != null && this.tbBorderAll.IsEnabled) this.tbBorderAll.IsEnabled = false;
                    if (this.tbBorderNone != null && this.tbBorderNone.IsEnabled) this.tbBorderNone.IsEnabled = false;
                    if (this.tbBorderBottom != null && this.tbBorderBottom.IsEnabled) this.tbBorderBottom.IsEnabled = false;
                    if (this.tbBorderLeft != null && this.tbBorderLeft.IsEnabled) this.tbBorderLeft.IsEnabled = false;
                    if (this.tbBorderRight != null && this.tbBorderRight.IsEnabled) this.tbBorderRight.IsEnabled = false;
                    if (this.tbBorderTop != null && this.tbBorderTop.IsEnabled) this.tbBorderTop.IsEnabled = false;
                    if (this.tbBorderShadow != null && this.tbBorderShadow.IsEnabled) this.tbBorderShadow.IsEnabled = false;
                    if (this.tbBorderStyle != null && this.tbBorderStyle.IsEnabled) this.tbBorderStyle.IsEnabled = false;
                    if (this.tbBorderColor != null && this.tbBorderColor.IsEnabled) this.tbBorderColor.IsEnabled = false;
                }
                else
                {
                    if (this.tbBorderAll != null && !this.tbBorderAll.IsEnabled) this.tbBorderAll.IsEnabled = true;
                    if (this.tbBorderNone != null && !this.tbBorderNone.IsEnabled) this.tbBorderNone.IsEnabled = true;
                    if (this.tbBorderBottom != null && !this.tbBorderBottom.IsEnabled) this.tbBorderBottom.IsEnabled = true;
                    if (this.tbBorderLeft != null && !this.tbBorderLeft.IsEnabled) this.tbBorderLeft.IsEnabled = true;
                    if (this.tbBorderRight != null && !this.tbBorderRight.IsEnabled) this.tbBorderRight.IsEnabled = true;
                    if (this.tbBorderTop != null && !this.tbBorderTop.IsEnabled) this.tbBorderTop.IsEnabled = true;
                    if (this.tbBorderShadow != null && !this.tbBorderShadow.IsEnabled) this.tbBorderShadow.IsEnabled = true;
                    if (this.tbBorderStyle != null && !this.tbBorderStyle.IsEnabled) this.tbBorderStyle.IsEnabled = true;
                    if (this.tbBorderColor != null && !this.tbBorderColor.IsEnabled) this.tbBorderColor.IsEnabled = true;

                    // Side is a flag set, so the six booleans are derived independently. For Side
                    // = Top | Left, all and nones are false, top and left are true, and bottom and
                    // right are false. The All toggle lights up only on an exact match with
                    // StiBorderSides.All, not merely when several sides are set.
                    StiBorder theBorder = (StiBorder)border;
                    bool all = (theBorder.Side == StiBorderSides.All);
                    bool nones = (theBorder.Side == StiBorderSides.None);
                    bool bottom = ((theBorder.Side & StiBorderSides.Bottom) > 0);
                    bool left = ((theBorder.Side & StiBorderSides.Left) > 0);
                    bool right = ((theBorder.Side & StiBorderSides.Right) > 0);
                    bool top = ((theBorder.Side & StiBorderSides.Top) > 0);

                    if (this.tbBorderAll != null) this.tbBorderAll.IsChecked = all;
                    if (this.tbBorderNone != null) this.tbBorderNone.IsChecked = nones;
                    if (this.tbBorderBottom != null) this.tbBorderBottom.IsChecked = bottom;
                    if (this.tbBorderLeft != null) this.tbBorderLeft.IsChecked = left;
                    if (this.tbBorderRight != null) this.tbBorderRight.IsChecked = right;
                    if (this.tbBorderTop != null) this.tbBorderTop.IsChecked = top;
                    if (this.tbBorderShadow != null) this.tbBorderShadow.IsChecked = theBorder.DropShadow;

                    // The report color is converted to a WPF color for the picker. Because locked
                    // is true, the picker's SelectedColorChanged handler does not send this value
                    // back as an edit.
                    if (this.tbBorderColor != null) this.tbBorderColor.SelectedColor = theBorder.Color.ColorToWpfColor();

                    // listBoxBorderStyle is created in the same Init block as tbBorderStyle, so it
                    // is non-null whenever this check passes.
                    if (this.tbBorderStyle != null)
                    {
                        int index = 0;
                        // Every list item is a StackPanel built by GetBorderStyleItem, with its
                        // StiPenStyle stored in Tag. The loop finds the item whose Tag equals the
                        // border's style and selects its position. If no item matches, the
                        // selection and header stay as they were.
                        foreach (StackPanel itemControl in this.listBoxBorderStyle.Items)
                        {
                            if ((StiPenStyle)itemControl.Tag == theBorder.Style)
                            {
                                // Changing SelectedIndex raises SelectionChanged, but the handler
                                // ignores it while locked is set. For that reason the header is
                                // rebuilt here directly, without text.
                                this.listBoxBorderStyle.SelectedIndex = index;
                                this.tbBorderStyle.Header = GetBorderStyleItem(theBorder.Style, false);
                                break;
                            }
                            index++;
                        }
                    }
                }
                #endregion

                #region FillBrush
                // The "as" cast turns both a null result and a brush of another type into null,
                // and either case disables the fill picker.
                var fillBrush = Report?.GetCurrentPage().GetBrush() as StiBrush;
                if (fillBrush != null)
                {
                    // The picker receives the StiBrush.ToColor result converted to a WPF color.
                    // The locked flag stops the resulting change event from issuing a fill
                    // command.
                    if (this.tbFillBrush != null) this.tbFillBrush.SelectedColor = StiBrush.ToColor(fillBrush).ColorToWpfColor();
                    if (this.tbFillBrush != null && !this.tbFillBrush.IsEnabled) this.tbFillBrush.IsEnabled = true;
                }
                else
                {
                    if (this.tbFillBrush != null && this.tbFillBrush.IsEnabled) this.tbFillBrush.IsEnabled = false;
                }
                #endregion

                // The flag is cleared so that later user changes in the pickers and style list are
                // forwarded again.
                this.locked = false;
            }
        }
        #endregion

        #region Properties.Localization
        #region Buttons
        /// <summary>
        /// Each Show* property reads and writes a static option in
        /// StiOptions.Designer.Toolbars.BordersToolbar, so the value is shared by every instance.
        /// Init reads these flags once when it builds the toolbar. Browsable(false) keeps them out
        /// of property grids, and the service attributes expose them as service parameters.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderAll
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderAll;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderAll = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderNone
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderNone;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderNone = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderTop
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderTop;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderTop = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderLeft
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderLeft;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderLeft = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderBottom
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderBottom;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderBottom = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderRight
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderRight;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderRight = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderShadow
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderShadow;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderShadow = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFillBrush
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowFillBrush;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowFillBrush = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderColor
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderColor;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderColor = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBorderStyle
        {
            get
            {
                return StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderStyle;
            }
            set
            {
                StiOptions.Designer.Toolbars.BordersToolbar.ShowBorderStyle = value;
            }
        }
        #endregion
        #endregion

        #region Events
        #region Border
        /// <summary>
        /// The four side toggles are checked at once, so the toolbar shows the result before the
        /// next Refresh. Then the all-sides action is applied through the designer.
        /// </summary>
        private void tbBorderAll_Click(object? sender, EventArgs e)
        {
            if (this.tbBorderTop != null) this.tbBorderTop.IsChecked = true;
            if (this.tbBorderLeft != null) this.tbBorderLeft.IsChecked = true;
            if (this.tbBorderBottom != null) this.tbBorderBottom.IsChecked = true;
            if (this.tbBorderRight != null) this.tbBorderRight.IsChecked = true;
            StiActions.Borders.InvokeBorderAll(this.Designer);
        }

        /// <summary>
        /// This mirrors tbBorderAll_Click: the four side toggles are cleared first, and then the
        /// no-sides action is invoked.
        /// </summary>
        private void tbBorderNone_Click(object? sender, EventArgs e)
        {
            if (this.tbBorderTop != null) this.tbBorderTop.IsChecked = false;
            if (this.tbBorderLeft != null) this.tbBorderLeft.IsChecked = false;
            if (this.tbBorderBottom != null) this.tbBorderBottom.IsChecked = false;
            if (this.tbBorderRight != null) this.tbBorderRight.IsChecked = false;
            StiActions.Borders.InvokeBorderNone(this.Designer);
        }

        /// <summary>
        /// The toggle's current checked state is passed as the new on/off value for that side.
        /// GetValueOrDefault turns an indeterminate (null) state into false. The left, bottom,
        /// right and shadow handlers below follow the same pattern.
        /// </summary>
        private void tbBorderTop_Click(object? sender, EventArgs e)
        {
            StiActions.Borders.InvokeBorderTop(this.Designer, this.tbBorderTop.IsChecked.GetValueOrDefault());
        }

        private void tbBorderLeft_Click(object? sender, EventArgs e)
        {
            StiActions.Borders.InvokeBorderLeft(this.Designer, this.tbBorderLeft.IsChecked.GetValueOrDefault());
        }

        private void tbBorderBottom_Click(object? sender, EventArgs e)
        {
            StiActions.Borders.InvokeBorderBottom(this.Designer, this.tbBorderBottom.IsChecked.GetValueOrDefault());
        }

        private void tbBorderRight_Click(object? sender, EventArgs e)
        {
            StiActions.Borders.InvokeBorderRight(this.Designer, this.tbBorderRight.IsChecked.GetValueOrDefault());
        }

        private void tbBorderShadow_Click(object? sender, EventArgs e)
        {
            StiActions.Borders.InvokeBorderShadow(this.Designer, this.tbBorderShadow.IsChecked.GetValueOrDefault());
        }

        /// <summary>
        /// Handles edits to the fill color. While Refresh holds locked, the change came from the
        /// report itself and is ignored. Otherwise the WPF color is converted back and applied as
        /// the fill.
        /// </summary>
        private void tbFillBrush_SelectedColorChanged(object? sender, RoutedEventArgs e)
        {
            if (!locked) StiActions.Borders.InvokeFillBrush(this.Designer, this.tbFillBrush.SelectedColor.WpfColorToColor());
        }

        /// <summary>
        /// Handles border color edits and is guarded by locked in the same way as the fill handler.
        /// </summary>
        private void tbBorderColor_SelectedColorChanged(object? sender, RoutedEventArgs e)
        {
            if (!locked) StiActions.Borders.InvokeBorderColor(this.Designer, this.tbBorderColor.SelectedColor.WpfColorToColor());
        }

        /// <summary>
        /// Subscribed on listBoxBorderStyle, which is also the drop-down's DropDownContent, so the
        /// ListBox cast reads the same list. The chosen item's Tag gives the pen style. The header
        /// is rebuilt as an icon-only item, the style is applied, and IsChecked on the drop-down
        /// button is reset.
        /// </summary>
        private void tbBorderStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!locked)
            {
                var panel = ((ListBox)this.tbBorderStyle.DropDownContent).SelectedItem as StackPanel;
                this.tbBorderStyle.Header = GetBorderStyleItem((StiPenStyle)panel.Tag, false);
                StiActions.Borders.InvokeBorderStyle(this.Designer, (StiPenStyle)panel.Tag);
                this.tbBorderStyle.IsChecked = false;
            }
        }
        /// <summary>
        /// These public entry points call the click handlers with a null sender. They do not toggle
        /// the buttons themselves, so the side and shadow variants apply whatever checked state the
        /// button already has.
        /// </summary>
        public void InvokeBorderAll() => tbBorderAll_Click(null, EventArgs.Empty);
		
		public void InvokeBorderNone() => tbBorderNone_Click(null, EventArgs.Empty);
		
		public void InvokeBorderTop() => tbBorderTop_Click(null, EventArgs.Empty);
		
		public void InvokeBorderLeft() => tbBorderLeft_Click(null, EventArgs.Empty);
		
		public void InvokeBorderBottom() => tbBorderBottom_Click(null, EventArgs.Empty);
		
		public void InvokeBorderRight() => tbBorderRight_Click(null, EventArgs.Empty);
		
		public void InvokeBorderShadow() => tbBorderShadow_Click(null, EventArgs.Empty);
		#endregion
		
        #endregion

        #region Methods
        /// <summary>
        /// Builds a horizontal StackPanel with the style's icon and, when addText is true, its
        /// localized name. List entries use text, while the drop-down header is icon only. The
        /// style is stored in Tag, which Refresh and the selection handler read back.
        /// </summary>
        private FrameworkElement GetBorderStyleItem(StiPenStyle style, bool addText)
        {
            string? text = null;
            StiScaleImage? scaleImage = null;

            // Only the seven pen styles listed here are mapped. For any other value, text and
            // scaleImage stay null.
            switch (style)
            {
                case StiPenStyle.Solid:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
                        scaleImage = StiDesignerWpfImages.BorderStyle.Solid();
                        break;
                    }
                case StiPenStyle.Dash:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
                        scaleImage = StiDesignerWpfImages.BorderStyle.Dash();
                        break;
                    }
                case StiPenStyle.DashDot:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
                        scaleImage = StiDesignerWpfImages.BorderStyle.DashDot();
                        break;
                    }
                case StiPenStyle.DashDotDot:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
                        scaleImage = StiDesignerWpfImages.BorderStyle.DashDotDot();
                        break;
                    }
                case StiPenStyle.Dot:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
                        scaleImage = StiDesignerWpfImages.BorderStyle.Dot();
                        break;
                    }
                case StiPenStyle.Double:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
                        scaleImage = StiDesignerWpfImages.BorderStyle.Double();
                        break;
                    }
                case StiPenStyle.None:
                    {
                        text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
                        scaleImage = StiDesignerWpfImages.BorderStyle.None();
                        break;
                    }
            }

            var sp1 = new StackPanel()
            {
                Tag = style,
                Margin = new Thickness(2),
                Orientation = Orientation.Horizontal,
                Background = Brushes.Transparent
            };
            sp1.Children.Add(StiControlsWpfImages.ToImage(scaleImage));
            if (addText)
            {
                // The negative top margin raises the label by one unit relative to the icon, on
                // top of vertical centering.
                var textBlock = new TextBlock()
                {
                    Margin = new Thickness(3, -1, 3, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = text
                };
                sp1.Children.Add(textBlock);
            }
            return sp1;
        }

        /// <summary>
        /// Overload for callers without a designer instance, which takes the null-designer path
        /// below.
        /// </summary>
        public static StiWpfBordersToolbarService? GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// With no designer, the service is looked up in the global StiWpfDesignerOptions.Toolbars
        /// list by exact type, so a subclass is not matched there. With a designer, the designer's
        /// toolbar services are searched with OfType, which also accepts subclasses. Either path
        /// returns null when nothing is found.
        /// </summary>
        public static StiWpfBordersToolbarService? GetService(StiWpfDesignerControl designer)
        {
            if (designer is null)
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiWpfBordersToolbarService)) as StiWpfBordersToolbarService;

            return designer.Services.GetServices(typeof(StiWpfToolbarService)).OfType<StiWpfBordersToolbarService>().FirstOrDefault();
        }

        /// <summary>
        /// Each control field stays null when its Show option is off or the designer has no
        /// toolbars. Dispose sets them all back to null, which is why most uses check for null.
        /// </summary>
        private StiToggleButton4? tbBorderAll;
        private StiToggleButton4? tbBorderNone;
        private StiToggleButton4? tbBorderTop;
        private StiToggleButton4? tbBorderLeft;
        private StiToggleButton4? tbBorderBottom;
        private StiToggleButton4? tbBorderRight;
        private StiToggleButton4? tbBorderShadow;
        private StiColorButtonWithIcon? tbFillBrush;
        private StiColorButtonWithIcon? tbBorderColor;
        private DropDownButton? tbBorderStyle;
        private StiListBox? listBoxBorderStyle;
        #endregion

        /// <summary>
        /// The base class localizes its own content first, and then the tooltips are refreshed for
        /// the current culture.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            this.LocalizeSuperToolTip();
        }

        /// <summary>
        /// loadedCultureName caches the culture for which tooltips were last built. A call with an
        /// unchanged culture returns at once, so repeated Localize calls cost nothing until the
        /// language changes.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            if (loadedCultureName == StiLocalization.CultureName)
                return;

            loadedCultureName = StiLocalization.CultureName;
            
            // All tooltips share one help tag. Each one gets a localized title and a fixed content
            // id, and controls that were not created are skipped.
            var helpTag = StiHelpProvider.Designer.RibbonTabHomeBorders;

            #region Border
            if (this.tbBorderAll != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderAll, ToolBar, 
                    StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"), contentId: "BorderSidesAll", helpTag: helpTag);
            
            if (this.tbBorderNone != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderNone, ToolBar,
                    StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"), contentId: "BorderSidesNone", helpTag: helpTag);
            
            if (this.tbBorderTop != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderTop, ToolBar, 
                    StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"), contentId: "BorderSidesTop", helpTag: helpTag);
            
            if (this.tbBorderLeft != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderLeft, ToolBar,
                    StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"), contentId: "BorderSidesLeft", helpTag: helpTag);
            
            if (this.tbBorderBottom != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderBottom, ToolBar, 
                    StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"), contentId: "BorderSidesBottom", helpTag: helpTag);
            
            if (this.tbBorderRight != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderRight, ToolBar, 
                    StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"), contentId: "BorderSidesRight", helpTag: helpTag);
            
            if (this.tbBorderShadow != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderShadow, ToolBar, 
                    StiLocalization.Get("PropertyMain", "Shadow"), contentId: "Shadow", helpTag: helpTag);
            
            if (this.tbFillBrush != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbFillBrush, ToolBar, 
                    StiLocalization.Get("PropertyMain", "Background"), contentId: "Background", helpTag: helpTag);
            
            if (this.tbBorderColor != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderColor, ToolBar, 
                    StiLocalization.Get("PropertyMain", "BorderColor"), contentId: "BorderColor", helpTag: helpTag);
            
            if (this.tbBorderStyle != null)
                Designer.ToolTipService.SetDesignerToolTip(this.tbBorderStyle, ToolBar, 
                    StiLocalization.Get("PropertyMain", "BorderStyle"), contentId: "BorderStyle", helpTag: helpTag);
            #endregion
        }

        /// <summary>
        /// base.Init runs first, and Designer is read right after it. When the designer has no
        /// toolbars, the method returns before any control is created or Refresh is subscribed.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);

            if (!Designer.IsToolBarsPresent) return;

            // The toolbar must exist before the Add and AddColorItem calls below place buttons on
            // it. The order of these calls sets the left-to-right order of the buttons.
            CreateToolbar();

            if (this.ShowBorderAll)
            {
                // Add receives the field by ref and assigns the new button to it, which is why the
                // Name assignment on the next line can use the field. The name is taken from the
                // field itself.
                this.Add(ref this.tbBorderAll, StiDesignerWpfImages.Editor.BorderAll(), null, tbBorderAll_Click);
                this.tbBorderAll.Name = nameof(this.tbBorderAll);
            }

            if (this.ShowBorderNone)
            {
                this.Add(ref this.tbBorderNone, StiDesignerWpfImages.Editor.BorderNone(), null, tbBorderNone_Click);
                this.tbBorderNone.Name = nameof(this.tbBorderNone);
            }

            // Separators are added whatever the Show options say, so a group whose buttons are all
            // hidden still leaves its separator.
            AddToolButtonSeparator();

            if (this.ShowBorderTop)
            {
                this.Add(ref this.tbBorderTop, StiDesignerWpfImages.Editor.BorderTop(), null, tbBorderTop_Click);
                this.tbBorderTop.Name = nameof(this.tbBorderTop);
            }

            if (this.ShowBorderLeft)
            {
                this.Add(ref this.tbBorderLeft, StiDesignerWpfImages.Editor.BorderLeft(), null, tbBorderLeft_Click);
                this.tbBorderLeft.Name = nameof(this.tbBorderLeft);
            }

            if (this.ShowBorderBottom)
            {
                this.Add(ref this.tbBorderBottom, StiDesignerWpfImages.Editor.BorderBottom(), null, tbBorderBottom_Click);
                this.tbBorderBottom.Name = nameof(this.tbBorderBottom);
            }

            if (this.ShowBorderRight)
            {
                this.Add(ref this.tbBorderRight, StiDesignerWpfImages.Editor.BorderRight(), null, tbBorderRight_Click);
                this.tbBorderRight.Name = nameof(this.tbBorderRight);
            }

            AddToolButtonSeparator();

            if (this.ShowBorderShadow)
            {
                this.Add(ref this.tbBorderShadow, StiDesignerWpfImages.Editor.BorderShadow(), null, tbBorderShadow_Click);
                this.tbBorderShadow.Name = nameof(this.tbBorderShadow);
            }

            AddToolButtonSeparator();

            if (this.ShowFillBrush)
            {
                this.AddColorItem(ref this.tbFillBrush, StiDesignerWpfImages.Editor.Fill(), null, tbFillBrush_SelectedColorChanged);
                this.tbFillBrush.Name = nameof(this.tbFillBrush);
            }

            if (this.ShowBorderColor)
            {
                this.AddColorItem(ref this.tbBorderColor, StiDesignerWpfImages.Editor.Brush(), null, tbBorderColor_SelectedColorChanged);
                this.tbBorderColor.Name = nameof(this.tbBorderColor);
            }

            if (this.ShowBorderStyle)
            {
                // The header starts as the Solid icon until Refresh selects the border's actual
                // style. The handler is attached before the items are added. The seven items
                // follow the same order as the cases in GetBorderStyleItem, and Refresh relies on
                // that position to find the selected index.
                this.tbBorderStyle = new DropDownButton { Header = GetBorderStyleItem(StiPenStyle.Solid, false) };
                this.listBoxBorderStyle = new StiListBox { BorderBrush = null };
                this.listBoxBorderStyle.SelectionChanged += tbBorderStyle_SelectionChanged;
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.Solid, true));
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.Dash, true));
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.DashDot, true));
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.DashDotDot, true));
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.Dot, true));
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.Double, true));
                this.listBoxBorderStyle.Items.Add(GetBorderStyleItem(StiPenStyle.None, true));
                this.tbBorderStyle.DropDownContent = this.listBoxBorderStyle;
                this.ToolBar.Items.Add(this.tbBorderStyle);
            }

            // The toolbar is docked once all its controls exist. The tooltips are then built,
            // which records the current culture.
            AddToolbarToDockSite();

            LocalizeSuperToolTip();
            // Subscribing last means Refresh can only run against a fully built toolbar.
            designer.RefreshDesigner += this.Refresh;
        }

        /// <summary>
        /// After base disposal, references to every control are dropped. Refresh and the handlers
        /// then see null fields where they check for them.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            this.tbBorderAll = null;
            this.tbBorderNone = null;
            this.tbBorderLeft = null;
            this.tbBorderTop = null;
            this.tbBorderRight = null;
            this.tbBorderBottom = null;
            this.tbBorderShadow = null;
            this.tbFillBrush = null;
            this.tbBorderColor = null;
            this.tbBorderStyle = null;
            this.listBoxBorderStyle = null;
        }
    }
}
