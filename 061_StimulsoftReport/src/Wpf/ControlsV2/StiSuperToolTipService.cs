/*
 * Builds rich tooltips for designer, ribbon, toolbox and viewer controls, and keeps exactly one
 * tooltip per control. Each public Set method builds the same layout: a bold header line, a
 * wrapped body text and, when help is enabled, a separator and a clickable "Tell me more" footer.
 * The methods differ in where the texts come from and in placement and offsets. Every finished
 * StiSuperToolTip goes through Add, which stores it in a dictionary keyed by the control and
 * disposes any tooltip it replaces. A footer's Tag holds its owning tooltip, so the shared click
 * handler can find the help link and close the tooltip. Clean and Dispose release all stored
 * tooltips, and Dispose also drops the shared resources, so it must be the last call on the
 * service.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf.Help;
using Stimulsoft.Report.Wpf.Images;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// One instance serves many controls. The help icon and the two brushes are created once in the
    /// constructor and reused by every footer the instance builds.
    /// </summary>
    public sealed class StiSuperToolTipService
    {
        #region Fields
        /// <summary>
        /// Help icon shown in each footer. It is converted to a WPF image for each footer rather
        /// than added directly.
        /// </summary>
        private StiScaleImage helpImage;
        /// <summary>
        /// Maps each control to the tooltip currently assigned to it. Add keeps at most one entry
        /// per control. Clean and Dispose are the only places that empty it.
        /// </summary>
        private Dictionary<FrameworkElement, StiSuperToolTip> dict = new Dictionary<FrameworkElement, StiSuperToolTip>();
        /// <summary>
        /// Grey brush that fills the one-unit separator line above each footer.
        /// </summary>
        private Brush ToolTipBorderBrush;
        /// <summary>
        /// Colour of the "Tell me more" footer text.
        /// </summary>
        private Brush ToolTipFooterForeground;
        #endregion

        #region Public Methods
        /// <summary>
        /// Builds the shared image and brushes up front, so every Set method can use them without
        /// null checks until Dispose runs.
        /// </summary>
        public StiSuperToolTipService()
        {
            this.helpImage = StiReportWpfImages.Editor.Help();
            this.ToolTipBorderBrush = new SolidColorBrush(Color.FromArgb(255, 190, 190, 190));
            this.ToolTipFooterForeground = new SolidColorBrush(Color.FromArgb(255, 51, 102, 153));
        }

        /// <summary>
        /// Disposes every stored tooltip and then nulls the dictionary and shared resources. After
        /// this call Clean, Add and every Set method would dereference a null dictionary, so no
        /// further calls are allowed.
        /// </summary>
        public void Dispose()
        {
            // Copies the keys before the loop, so the dictionary is not enumerated while each
            // tooltip is disposed.
            var comps = dict.Keys.ToArray();
            foreach (var comp in comps)
            {
                var tp = this.dict[comp];
                tp.Dispose();
            }
            this.dict.Clear();
            this.dict = null;
            this.helpImage = null;
            this.ToolTipBorderBrush = null;
            this.ToolTipFooterForeground = null;
        }

        /// <summary>
        /// Same release loop as Dispose, but the dictionary and shared resources stay usable, so
        /// the service can take new tooltips afterwards.
        /// </summary>
        public void Clean()
        {
            var comps = dict.Keys.ToArray();
            foreach (var comp in comps)
            {
                var tp = this.dict[comp];
                tp.Dispose();
            }
            this.dict.Clear();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces rather than stacks tooltips. If the control already has one, the old tooltip is
        /// disposed before the new one takes its slot. For example, calling SetViewerToolTip twice
        /// on the same button leaves only the second tooltip alive.
        /// </summary>
        private void Add(FrameworkElement comp, StiSuperToolTip tp)
        {
            if (this.dict.ContainsKey(comp))
            {
                var ctp = this.dict[comp];
                ctp.Dispose();
                this.dict[comp] = tp;
            }
            else
                this.dict.Add(comp, tp);
        }

        /// <summary>
        /// Ribbon variant. The header text is used as given, with no StiHint.CreateHint pass. The
        /// vertical offset is 4 rather than the 5 used by most designer overloads.
        /// </summary>
        public void RibbonGroupSet(FrameworkElement comp, FrameworkElement yContainer, string header, string body, string headerHotKey, string url)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.FontWeight = FontWeights.Bold;
            textBlockHeader.Text = header;

            // The hot key is appended directly to the header with no separator. Any spacing or
            // brackets must already be part of headerHotKey.
            if (!string.IsNullOrEmpty(headerHotKey))
            {
                textBlockHeader.Text += headerHotKey;
            }

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            // WrapWithOverflow, together with the panel's MaxWidth of 264 below, makes long bodies
            // wrap into a column at most 264 units wide.
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;
            textBlockBody.TextAlignment = TextAlignment.Left;
            textBlockBody.Text = body;

            var content = new StackPanel() { MaxWidth = 264 };
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // The tooltip is created before the footer, because the footer's Tag must reference it
            // for labelFooterClick to work.
            var res = new StiSuperToolTip(comp, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 4,
                HorizontalOffset = -5,
                Content = content
            };

            // The footer appears only when a help link exists and the global tooltip-help option
            // is on. A null url gives a tooltip that has only a header and a body.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                // The negative left and right margins let the separator extend 8 units past each
                // side of the content column, so it is wider than the text above it.
                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);

                // With a footer, the body gets 4 units of space below it before the separator.
                // Without one, the bottom margin is 0 and the tooltip ends at the text.
                textBlockBody.Margin = new Thickness(0, 4, 0, 4);
            }
            else
                textBlockBody.Margin = new Thickness(0, 4, 0, 0);

            Add(comp, res);
        }

        /// <summary>
        /// Plain-text form. It passes null for bodyKey, hot key and url, so the body shows bodyText
        /// unchanged and no help footer is added.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText)
        {
            SetDesignerToolTip(comp, yContainer, headerText, bodyText, null, null, null);
        }

        /// <summary>
        /// The V3 designer's form: contentId is the body's key in the HelpDesigner category, helpTag the help page.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText = null, string contentId = null, string helpTag = null)
        {
            // Maps contentId to bodyKey and helpTag to url, and never passes a hot key. A call
            // with only four arguments binds to the overload above instead, because it needs no
            // default values.
            SetDesignerToolTip(comp, yContainer, headerText, bodyText, contentId, null, helpTag);
        }

        /// <summary>
        /// Main designer builder. The header goes through StiHint.CreateHint, and the body text can
        /// come from localization instead of the caller.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText, string bodyKey, string headerHotKey, string url)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.FontWeight = FontWeights.Bold;
            textBlockHeader.Text = StiHint.CreateHint(headerText);

            if (!string.IsNullOrEmpty(headerHotKey))
            {
                textBlockHeader.Text += headerHotKey;
            }

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;
            textBlockBody.TextAlignment = TextAlignment.Left;
            // A non-empty bodyKey wins: the body becomes the localized "HelpDesigner" entry for
            // that key and bodyText is ignored. A null or empty bodyKey falls back to bodyText.
            textBlockBody.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);

            var content = new StackPanel() { MaxWidth = 264 };
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // Same bottom placement as the ribbon variant, but 5 units below the anchor.
            var res = new StiSuperToolTip(comp, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 5,
                HorizontalOffset = -5,
                Content = content
            };

            // The footer, its handlers and the margin rules match the ribbon variant. Only the url
            // and the option switch decide whether the footer is shown.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);

                textBlockBody.Margin = new Thickness(0, 4, 0, 4);
            }
            else
                textBlockBody.Margin = new Thickness(0, 4, 0, 0);

            Add(comp, res);
        }

        /// <summary>
        /// Variant with a caller-chosen placement and no container element; null is passed to the
        /// tooltip in its place. No HorizontalOffset is set, and the vertical offset is -4, which
        /// moves the popup up rather than down.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, PlacementMode mode, string headerText, string bodyText, string bodyKey, string headerHotKey, string url)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.FontWeight = FontWeights.Bold;
            textBlockHeader.Text = StiHint.CreateHint(headerText);

            if (!string.IsNullOrEmpty(headerHotKey))
            {
                textBlockHeader.Text += headerHotKey;
            }

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;
            textBlockBody.TextAlignment = TextAlignment.Left;
            // Same bodyKey-over-bodyText rule as the main designer overload.
            textBlockBody.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);

            var content = new StackPanel() { MaxWidth = 264 };
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // The placement comes straight from mode, so the -4 vertical offset applies whichever
            // side is chosen.
            var res = new StiSuperToolTip(comp, null, url)
            {
                Placement = mode,
                VerticalOffset = -4,
                Content = content
            };

            // Footer construction is identical to the other designer overloads. Only the tooltip
            // it is tagged with differs.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);

                textBlockBody.Margin = new Thickness(0, 4, 0, 4);
            }
            else
                textBlockBody.Margin = new Thickness(0, 4, 0, 0);

            Add(comp, res);
        }

        /// <summary>
        /// Variant where the body, not the panel, carries the size limits. The outer panel has no
        /// MaxWidth here.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText, string bodyKey, string headerHotKey, string bodyImageName, string url)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.FontWeight = FontWeights.Bold;
            textBlockHeader.Text = StiHint.CreateHint(headerText);

            if (!string.IsNullOrEmpty(headerHotKey))
            {
                textBlockHeader.Text += headerHotKey;
            }

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            // The body stays between 150 and 254 units wide and gets 8 units of inset on the left
            // and 4 on the right. These margins are set once and, unlike the other overloads, are
            // not changed when a footer is added.
            textBlockBody.MinWidth = 150;
            textBlockBody.MaxWidth = 254;
            textBlockBody.Margin = new Thickness(8, 0, 4, 0);
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;
            textBlockBody.TextAlignment = TextAlignment.Left;
            // Same bodyKey-over-bodyText choice as the other designer overloads.
            textBlockBody.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);

            var content = new StackPanel();
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            var res = new StiSuperToolTip(comp, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 5,
                HorizontalOffset = -5,
                Content = content
            };

            // Adds the footer under the same url and option check. No body margin change follows,
            // so the footer's own top margin of 8 is the only gap above it.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);
            }

            Add(comp, res);
        }

        /// <summary>
        /// Toolbox tooltip for a component service. The header is the service name, and the body is
        /// localized from "HelpComponents" using the service's runtime type name as the key. The
        /// help link comes from service.HelpUrl rather than from a parameter.
        /// </summary>
        public void SetCloudToolboxToolTip(FrameworkElement comp, StiComponent service, FrameworkElement yContainer, bool dockBottom)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.Margin = new Thickness(2, 2, 2, 2);
            textBlockHeader.FontWeight = FontWeights.Bold;
            textBlockHeader.Text = service.ServiceName;

            // A fixed width of 254, not a maximum, so every toolbox body wraps in a column of the
            // same width whatever its text length.
            var textBlockBody = new TextBlock() { Width = 254 };
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.Margin = new Thickness(2, 2, 2, 2);
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;
            textBlockBody.TextAlignment = TextAlignment.Left;
            textBlockBody.Text = StiLocalization.Get("HelpComponents", service.GetType().Name, false);

            var content = new StackPanel();
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // Placement is left unset here, because it depends on dockBottom in the next step. The
            // container is null even though one is passed in.
            var res = new StiSuperToolTip(comp, null, service.HelpUrl)
            {
                Content = content
            };

            // Docked at the bottom, the tooltip opens below the item at offsets (-4, 5). Otherwise
            // it opens to the right at (5, -5), which moves it right and slightly up.
            if (dockBottom)
            {
                res.Placement = PlacementMode.Bottom;
                res.VerticalOffset = 5;
                res.HorizontalOffset = -4;
            }
            else
            {
                res.Placement = PlacementMode.Right;
                res.VerticalOffset = -5;
                res.HorizontalOffset = 5;
            }

            // Unlike the designer overloads, the footer is gated only on the global option. It
            // appears even when HelpUrl is empty; clicking it then only closes the tooltip,
            // because labelFooterClick skips empty urls.
            if (StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                // The Tag is set after the tooltip exists and before the footer is shown, which is
                // all the click handler needs.
                textBlockFooter.Tag = res;

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);
            }

            Add(comp, res);
        }

        /// <summary>
        /// General toolbox tooltip. It always opens to the right at offsets (5, -5) and takes its
        /// help link from service.HelpUrl.
        /// </summary>
        public void SetToolboxToolTip(FrameworkElement comp, StiComponent service)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.Margin = new Thickness(2, 2, 2, 2);
            textBlockHeader.FontWeight = FontWeights.Bold;
            textBlockHeader.Text = service.ServiceName;

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.Margin = new Thickness(2, 2, 2, 2);
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;
            textBlockBody.TextAlignment = TextAlignment.Left;
            // A fixed body width of 254 gives all toolbox tooltips the same wrapping column.
            textBlockBody.Width = 254;

            // Body text is chosen in priority order. First, text supplied by the service through
            // IStiSuperToolTipLocalization. Next, a StiSuperToolTipTextAttribute on the type.
            // Last, a localization lookup by type name.
            var toolTipServiceLocalization = service as IStiSuperToolTipLocalization;
            if (toolTipServiceLocalization != null)
            {
                textBlockBody.Text = toolTipServiceLocalization.SuperTooltipText;
            }
            else
            {
                // Inherited attributes are included because the second argument is true, so a
                // subclass without its own attribute uses its base class's text. When several are
                // found, only the first is used.
                var attr = service.GetType().GetCustomAttributes(typeof(StiSuperToolTipTextAttribute), true);
                if (attr.Length > 0)
                    textBlockBody.Text = ((StiSuperToolTipTextAttribute)attr[0]).Text;
                else
                {
                    // Dialog controls are looked up under "HelpDialogs" and every other component
                    // under "HelpComponents", both keyed by the concrete type name.
                    if (service is StiReportControl)
                        textBlockBody.Text = StiLocalization.Get("HelpDialogs", service.GetType().Name, false);
                    else
                        textBlockBody.Text = StiLocalization.Get("HelpComponents", service.GetType().Name, false);
                }
            }

            var content = new StackPanel();
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // The container is null here. Only the control and the help url are passed to the
            // tooltip.
            var res = new StiSuperToolTip(comp, null, service.HelpUrl)
            {
                Placement = PlacementMode.Right,
                VerticalOffset = -5,
                HorizontalOffset = 5,
                Content = content
            };

            // As in the cloud variant, the footer depends only on the option switch and not on
            // whether HelpUrl is set.
            if (StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);
            }

            Add(comp, res);
        }

        /// <summary>
        /// Viewer variant with optional offset and placement. Header and body are used verbatim,
        /// with no StiHint or localization lookup.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, string headerText, string bodyText, string url, int verticalOffset = 5, PlacementMode placement = PlacementMode.Bottom)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.Text = headerText;
            textBlockHeader.FontWeight = FontWeights.Bold;

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.Text = bodyText;
            textBlockBody.TextAlignment = TextAlignment.Left;
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;

            // The vertical orientation and the MaxWidth of 264 give viewer tooltips the same
            // layout as the designer ones.
            var content = new StackPanel() { Orientation = Orientation.Vertical, MaxWidth = 264 };
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // The horizontal offset is always -5. Only the vertical offset and the placement come
            // from the caller, with defaults of 5 and Bottom.
            var res = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = placement,
                VerticalOffset = verticalOffset,
                HorizontalOffset = -5,
                Content = content
            };

            // Same footer and margin rules as the designer overloads: the footer is shown only
            // with a url and the help option enabled.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);

                textBlockBody.Margin = new Thickness(0, 4, 0, 4);
            }
            else
                textBlockBody.Margin = new Thickness(0, 4, 0, 0);

            Add(button, res);
        }

        /// <summary>
        /// Viewer variant with an optional hot key. Placement is always Bottom at offsets (-5, 5).
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, string headerText, string hotKey, bool showHotKey, string bodyText, string url)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.Text = headerText;
            textBlockHeader.FontWeight = FontWeights.Bold;

            // The hot key is appended only when showHotKey is true and hotKey is not null. Passing
            // showHotKey false hides it even when a value is supplied.
            if (showHotKey && hotKey != null)
                textBlockHeader.Text += hotKey;

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.Text = bodyText;
            textBlockBody.TextAlignment = TextAlignment.Left;
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;

            var content = new StackPanel() { Orientation = Orientation.Vertical, MaxWidth = 264 };
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // The button is both the dictionary key and the anchor the tooltip is built for.
            var res = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 5,
                HorizontalOffset = -5,
                Content = content
            };

            // The footer and the body margins follow the same url and option rule as above.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);

                textBlockBody.Margin = new Thickness(0, 4, 0, 4);
            }
            else
                textBlockBody.Margin = new Thickness(0, 4, 0, 0);

            Add(button, res);
        }

        /// <summary>
        /// Same as the first viewer overload, but placement is a required positional argument, so
        /// callers can set placement without naming the offset.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, PlacementMode placement, string headerText, string bodyText, string url, int verticalOffset = 5)
        {
            var textBlockHeader = new TextBlock();
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.Text = headerText;
            textBlockHeader.FontWeight = FontWeights.Bold;

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.Text = bodyText;
            textBlockBody.TextAlignment = TextAlignment.Left;
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;

            var content = new StackPanel() { Orientation = Orientation.Vertical, MaxWidth = 264 };
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // The caller's placement and vertical offset are used as given, with the fixed
            // horizontal offset of -5.
            var res = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = placement,
                VerticalOffset = verticalOffset,
                HorizontalOffset = -5,
                Content = content
            };

            // The footer and the body margins follow the same url and option rule as above.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);

                textBlockBody.Margin = new Thickness(0, 4, 0, 4);
            }
            else
                textBlockBody.Margin = new Thickness(0, 4, 0, 0);

            Add(button, res);
        }

        /// <summary>
        /// The most general viewer form, combining a caller-chosen placement and offset with the
        /// optional hot key.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, PlacementMode placement, string headerText, string hotKey, bool showHotKey, string bodyText,
            string url, int verticalOffset = 5)
        {
            var textBlockHeader = new TextBlock() { Text = headerText };
            textBlockHeader.IsHitTestVisible = false;
            textBlockHeader.FontWeight = FontWeights.Bold;

            // Same hot-key rule: appended only when showHotKey is true and hotKey is not null.
            if (showHotKey && hotKey != null)
                textBlockHeader.Text += hotKey;

            var textBlockBody = new TextBlock();
            textBlockBody.IsHitTestVisible = false;
            textBlockBody.Text = bodyText;
            // Here the width limit sits on the body rather than the panel, and no body margin is
            // set later. The header can therefore grow wider than 264 while the body wraps at 264.
            textBlockBody.MaxWidth = 264;
            textBlockBody.TextAlignment = TextAlignment.Left;
            textBlockBody.TextWrapping = TextWrapping.WrapWithOverflow;

            var content = new StackPanel();
            content.Children.Add(textBlockHeader);
            content.Children.Add(textBlockBody);

            // Placement and vertical offset come from the caller, and the horizontal offset stays
            // at -5.
            var res = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = placement,
                VerticalOffset = verticalOffset,
                HorizontalOffset = -5,
                Content = content
            };

            // The footer is added under the usual url and option check. The body margin is left
            // unchanged whether or not the footer is shown.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var textBlockFooter = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = this.ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = res
                };
                textBlockFooter.MouseLeftButtonDown += labelFooterClick;
                textBlockFooter.MouseEnter += labelFooterMouseEnter;
                textBlockFooter.MouseLeave += labelFooterMouseLeave;

                var panelFooter = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 8, 0, 0) };
                panelFooter.Children.Add(StiReportWpfImages.ToReportWpfImage(this.helpImage));
                panelFooter.Children.Add(textBlockFooter);

                var rectSeparator = new Rectangle() { Height = 1, IsHitTestVisible = false, Fill = this.ToolTipBorderBrush, Margin = new Thickness(-8, 0, -8, 0) };

                content.Children.Add(rectSeparator);
                content.Children.Add(panelFooter);
            }

            Add(button, res);
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Shared click handler for every footer. Marking the event handled keeps the click from
        /// reaching elements further up the tree.
        /// </summary>
        private void labelFooterClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Every footer stores its owning tooltip in Tag, which is set in each Set method
            // before the footer can be clicked. The casts depend on that.
            var tp = (StiSuperToolTip)((TextBlock)sender).Tag;
            // The url is read before Close, so the link is still in hand after the tooltip is
            // closed.
            var url = tp.Url;
            tp.Close();
            // An empty or null url, possible for toolbox tooltips whose service has no HelpUrl,
            // just closes the tooltip without opening help.
            if (!string.IsNullOrEmpty(url))
                StiWpfHelpProvider.ShowHelpViewer(url);
        }

        /// <summary>
        /// Removes the hover underline once the pointer leaves the footer text.
        /// </summary>
        void labelFooterMouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = null;
        }

        /// <summary>
        /// Underlines the footer text while the pointer is over it, alongside the hand cursor, so
        /// it reads as a link.
        /// </summary>
        void labelFooterMouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }
        #endregion
    }
}
