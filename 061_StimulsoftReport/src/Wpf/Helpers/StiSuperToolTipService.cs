/*
 * Builds rich tooltips for UI elements. Each public builder stacks a bold header and a wrapping
 * body text in a StackPanel, places that panel in a StiSuperToolTip with a placement and pixel
 * offsets, and, when help tooltips are switched on, appends a separator line and a clickable help
 * footer. Every builder ends in Add, which records the tooltip in a dictionary keyed by the
 * element and disposes any tooltip it replaces, so an element holds at most one. Each footer label
 * stores its tooltip in Tag, so three shared handlers can reach the tooltip and its url. Clean
 * empties the service but keeps it usable; Dispose also releases its dictionary and resources, so
 * no builder call may follow Dispose.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Help;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Stimulsoft.Report.Wpf.Helpers
{
    /// <summary>
    /// Owns every tooltip it builds through the dictionary below; callers hand over only the
    /// element and texts, and release everything through Clean or Dispose.
    /// </summary>
    public sealed class StiSuperToolTipService
    {
        /// <summary>
        /// Help icon shared by every footer; each footer gets its own image element made from it by
        /// StiControlsWpfImages.ToImage, because one WPF element can have only one visual parent.
        /// </summary>
        private StiScaleImage helpImage;

        /// <summary>
        /// One tooltip per element. Add disposes the old value before overwriting a key, and Clean
        /// and Dispose dispose every value, so each tooltip stored here is disposed exactly once by
        /// this service.
        /// </summary>
        private Dictionary<FrameworkElement, StiSuperToolTip> dict = new Dictionary<FrameworkElement, StiSuperToolTip>();

        /// <summary>
        /// Fill of the footer separator line, created once in the constructor and shared by every
        /// separator.
        /// </summary>
        private Brush ToolTipBorderBrush;
        /// <summary>
        /// Text colour of the footer help label, shared by every label built here.
        /// </summary>
        private Brush ToolTipFooterForeground;

        /// <summary>
        /// Creates the shared resources once, so the builders only reference them and never
        /// allocate brushes or the help image per call.
        /// </summary>
        public StiSuperToolTipService()
        {
            this.helpImage = StiControlsWpfImages.Actions.Help();

            // Opaque light grey (alpha 255, each colour channel 190) for the separator line.
            this.ToolTipBorderBrush = new SolidColorBrush(Color.FromArgb(255, 190, 190, 190));
            // Opaque blue (red 51, green 102, blue 153) used to mark the footer label as a link.
            this.ToolTipFooterForeground = new SolidColorBrush(Color.FromArgb(255, 51, 102, 153));
        }

        #region Methods
        /// <summary>
        /// Disposes every recorded tooltip, then sets the dictionary, image and brushes to null.
        /// Add dereferences the dictionary, so any builder call after this throws a
        /// NullReferenceException; use Clean when the service must stay usable.
        /// </summary>
        public void Dispose()
        {
            // Takes a snapshot of the keys before looping, so the loop does not enumerate the
            // dictionary directly while tooltips are being disposed.
            var keys = this.dict.Keys.ToArray();
            foreach (var comp in keys)
            {
                var sup = this.dict[comp];
                sup.Dispose();
            }
            this.dict.Clear();
            // After this line the dictionary is null, so a second Dispose or a later Clean throws
            // at the Keys access above.
            this.dict = null;

            this.helpImage = null;

            this.ToolTipBorderBrush = null;
            this.ToolTipFooterForeground = null;
        }

        /// <summary>
        /// Disposes and forgets every recorded tooltip but keeps the dictionary, image and brushes,
        /// so builders can run again afterwards. On an empty dictionary it does nothing.
        /// </summary>
        public void Clean()
        {
            // Same snapshot as in Dispose: the loop runs over a copied key array, and the
            // dictionary is cleared once after all tooltips are disposed.
            var keys = this.dict.Keys.ToArray();
            foreach (var comp in keys)
            {
                var sup = this.dict[comp];
                sup.Dispose();
            }
            this.dict.Clear();
        }

        /// <summary>
        /// Single entry point for storing tooltips. A second call for the same element replaces the
        /// first tooltip and disposes it, so repeated builder calls on one element do not leave
        /// live tooltips behind.
        /// </summary>
        private void Add(FrameworkElement comp, StiSuperToolTip tp)
        {
            // Replace path: the old tooltip is disposed before its slot is overwritten, because
            // once overwritten it can no longer be reached through the dictionary.
            if (this.dict.ContainsKey(comp))
            {
                var sup = this.dict[comp];
                sup.Dispose();
                this.dict[comp] = tp;
            }
            else
                this.dict.Add(comp, tp);
        }

        /// <summary>
        /// Builds the tooltip from literal header and body text, with no localization lookup. It
        /// places the tooltip below the element with a 4-pixel vertical and -5-pixel horizontal
        /// offset, and adds a help footer only when a url is given and help tooltips are enabled.
        /// </summary>
        public void RibbonGroupSet(FrameworkElement comp, FrameworkElement yContainer, string header, string body, string headerHotKey, string url)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.FontWeight = FontWeights.Bold;
            tbHeader.Text = header;
            // Appends the hot key directly to the header with no separator, so callers must
            // include any spacing: header "Save" with hot key " (Ctrl+S)" gives "Save (Ctrl+S)". A
            // null or empty hot key leaves the header unchanged.
            if (!string.IsNullOrEmpty(headerHotKey)) tbHeader.Text += headerHotKey;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            // WrapWithOverflow breaks long text at spaces inside the panel's 264-unit width; a
            // single word longer than that is not broken.
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.Text = body;

            // MaxWidth on the panel limits the header, the body and the footer to 264 units
            // together, which is what makes the body text wrap.
            StackPanel panel = new StackPanel { MaxWidth = 264 };
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            // The tooltip is created before the footer exists because the footer label stores this
            // instance in its Tag; Content points at the panel, so children added later still
            // appear.
            var tp = new StiSuperToolTip(comp, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 4,
                HorizontalOffset = -5,
                Content = panel
            };            

            // The footer requires both a non-null url and the global ShowTooltipsHelp option. An
            // empty-string url still gets a footer, but labelFooterClick then opens nothing.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                // Add help button
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                // All labels share these three handlers, which find their tooltip through Tag.
                // MouseLeftButtonDown triggers help; the enter and leave handlers toggle an
                // underline for hover feedback.
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                // Icon first, then label, in a horizontal row. The label's left margin of 6 keeps
                // the text off the icon.
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                // Order matters because StackPanel lays children out top to bottom: header, body,
                // separator, footer.
                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
                // With a footer the body gets 4 units below it, in addition to the footer's top
                // margin of 8; without a footer the body keeps only its top margin of 4.
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 4);
            }
            else
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 0);

            // Registers the tooltip, disposing any tooltip this element already had.
            Add(comp, tp);
        }

        /// <summary>
        /// Like RibbonGroupSet, but the header passes through StiHint.CreateHint and the body can
        /// come from localization. Placement is below the element with offsets of 5 and -5.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText, string bodyKey, string headerHotKey, string url)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.FontWeight = FontWeights.Bold;
            // The header shows the result of StiHint.CreateHint, not the raw headerText; the hot
            // key is then appended to that result.
            tbHeader.Text = StiHint.CreateHint(headerText);
            if (!string.IsNullOrEmpty(headerHotKey)) tbHeader.Text += headerHotKey;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;
            tbContent.TextAlignment = TextAlignment.Left;
            // A non-empty bodyKey takes precedence: the body is looked up under the "HelpDesigner"
            // section and bodyText is ignored. Only when bodyKey is null or empty is bodyText
            // shown as given.
            tbContent.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);

            StackPanel panel = new StackPanel { MaxWidth = 264 };
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            // The vertical offset is 5 here, one unit more than in RibbonGroupSet.
            var tp = new StiSuperToolTip(comp, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 5,
                HorizontalOffset = -5,
                Content = panel
            };

            // Same footer rule as above: a url must be given and the global help option must be
            // on.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 4);
            }
            else
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 0);

            // Stores the tooltip; this replaces and disposes any earlier tooltip on the same
            // element.
            Add(comp, tp);
        }

        /// <summary>
        /// Variant in which the caller chooses the placement. It passes no vertical container to
        /// the tooltip, uses a vertical offset of -4 and sets no horizontal offset, so that offset
        /// keeps whatever default StiSuperToolTip has.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, PlacementMode mode, string headerText, string bodyText, string bodyKey, string headerHotKey, string url)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.FontWeight = FontWeights.Bold;
            tbHeader.Text = StiHint.CreateHint(headerText);
            if (!string.IsNullOrEmpty(headerHotKey)) tbHeader.Text += headerHotKey;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);

            StackPanel panel = new StackPanel { MaxWidth = 264 };
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            // Null is passed as the second constructor argument here, unlike the yContainer
            // overloads.
            var tp = new StiSuperToolTip(comp, null, url)
            {
                Placement = mode,
                VerticalOffset = -4,
                Content = panel
            };

            // The footer and margin handling matches the other designer overloads.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 4);
            }
            else
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 0);

            Add(comp, tp);
        }

        /// <summary>
        /// Variant with an extra bodyImageName argument. Unlike the other designer overloads, it
        /// sets width limits and side margins on the body text instead of a MaxWidth on the panel,
        /// and it leaves the body margins unchanged when a footer is added.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText, string bodyKey, string headerHotKey, string bodyImageName, string url)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.FontWeight = FontWeights.Bold;
            tbHeader.Text = StiHint.CreateHint(headerText);
            if (!string.IsNullOrEmpty(headerHotKey)) tbHeader.Text += headerHotKey;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            // The body is at least 150 and at most 254 units wide. With the 8-unit left and 4-unit
            // right margins, it takes from 162 to 266 units, so the panel width follows the text
            // because the panel itself has no MaxWidth.
            tbContent.MinWidth = 150;
            tbContent.MaxWidth = 254;
            tbContent.Margin = new System.Windows.Thickness(8, 0, 4, 0);
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.Text = string.IsNullOrEmpty(bodyKey) ? bodyText : StiLocalization.Get("HelpDesigner", bodyKey);

            // No MaxWidth here, so the separator and footer are limited only by the widest child,
            // usually the body text with its margins.
            StackPanel panel = new StackPanel();
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            var tp = new StiSuperToolTip(comp, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 5,
                HorizontalOffset = -5,
                Content = panel
            };

            // Footer rule as elsewhere; the body keeps its earlier margins of 8,0,4,0 with or
            // without a footer.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
            }
            Add(comp, tp);
        }

        /// <summary>
        /// Builds a tooltip for a component from the component itself: the header is ServiceName,
        /// the body is localized help looked up by the component's runtime type name, and the help
        /// url is HelpUrl. dockBottom chooses between a placement below the element and one to its
        /// right.
        /// </summary>
        public void SetCloudToolboxToolTip(FrameworkElement comp, StiComponent service, FrameworkElement yContainer, bool dockBottom)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            // A uniform 2-unit margin on the header and the body replaces the 0,4,0,x body margins
            // that the text-based builders use.
            tbHeader.Margin = new System.Windows.Thickness(2);

            tbHeader.FontWeight = FontWeights.Bold;
            tbHeader.Text = service.ServiceName;

            // A fixed Width of 254 rather than a maximum: the body is always 254 units wide, even
            // for short texts.
            TextBlock tbContent = new TextBlock {Width = 254};
            tbContent.IsHitTestVisible = false;
            tbContent.Margin = new System.Windows.Thickness(2);

            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;
            tbContent.TextAlignment = TextAlignment.Left;
            // The key is the concrete type name from GetType().Name under "HelpComponents", so a
            // subclass uses its own name and does not fall back to its base class name.
            tbContent.Text = StiLocalization.Get("HelpComponents", service.GetType().Name, false);

            StackPanel panel = new StackPanel();
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            // The url passed to the tooltip comes from service.HelpUrl; no vertical container is
            // given.
            var tp = new StiSuperToolTip(comp, null, service.HelpUrl)
            {
                Content = panel
            };
            // Below the element: 5 down and 4 left. Otherwise to the right of it: 5 right and 5
            // up, so the tooltip top sits slightly above the element top.
            if (dockBottom)
            {
                tp.Placement = PlacementMode.Bottom;
                tp.VerticalOffset = 5;
                tp.HorizontalOffset = -4;
            }
            else
            {
                tp.Placement = PlacementMode.Right;
                tp.VerticalOffset = -5;
                tp.HorizontalOffset = 5;
            }

            // Unlike the text-based builders, the footer here depends only on the global option
            // and not on whether HelpUrl is set; with an empty url the click closes the tooltip
            // and opens nothing.
            if (StiOptions.Appearance.ShowTooltipsHelp)
            {
                // Add help button
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                // Tag is assigned after the label is built but before the tooltip is registered;
                // labelFooterClick depends on it, since it casts Tag to StiSuperToolTip.
                clickLabel.Tag = tp;
                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
            }

            Add(comp, tp);
        }

        /// <summary>
        /// Toolbox variant that always places the tooltip to the right of the element (5 right, 5
        /// up). It chooses the body text from the component through a fixed order of fallbacks,
        /// described below.
        /// </summary>
        public void SetToolboxToolTip(FrameworkElement comp, StiComponent service)
        {
            Type serviceType = service.GetType();

            // Set HeaderText SuperToolTip
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.Margin = new System.Windows.Thickness(2);

            tbHeader.FontWeight = FontWeights.Bold;
            tbHeader.Text = service.ServiceName;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.Margin = new System.Windows.Thickness(2);

            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;
            tbContent.TextAlignment = TextAlignment.Left;
            // The same fixed 254-unit body width as in SetCloudToolboxToolTip.
            tbContent.Width = 254;

            // Set TextTooltip
            if (service is IStiSuperToolTipLocalization superTooltipLoc)
            {
                tbContent.Text = superTooltipLoc.SuperTooltipText;
            }
            else
            {
                // The true argument also searches base classes, so a component that inherits an
                // attributed type gets that attribute's text. If several are found, only the first
                // is used.
                var attribs = service.GetType().GetCustomAttributes(typeof(StiSuperToolTipTextAttribute), true);
                if (attribs.Length > 0)
                {
                    // Check custom attribute StiSuperToolTipText
                    tbContent.Text = ((StiSuperToolTipTextAttribute)attribs[0]).Text;
                }
                else if (service is StiReportControl)
                {
                    // Use custom localization for ReportControl
                    tbContent.Text = StiLocalization.Get("HelpDialogs", service.GetType().Name, false);
                }
                else
                {
                    // Last resort for ordinary components; this is the same lookup that
                    // SetCloudToolboxToolTip always uses.
                    tbContent.Text = StiLocalization.Get("HelpComponents", service.GetType().Name, false);
                }                
            }

            // Compile panel
            StackPanel panel = new StackPanel();
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            // Right-hand placement: 5 units to the right of the element and 5 units up.
            StiSuperToolTip tp = new StiSuperToolTip(comp, null, service.HelpUrl)
            {
                Placement = PlacementMode.Right,
                VerticalOffset = -5,
                HorizontalOffset = 5,
                Content = panel
            };

            // Footer depends only on the global option, as in the cloud variant, so components
            // without a HelpUrl still show it.
            if (StiOptions.Appearance.ShowTooltipsHelp)
            {
                // Add help button
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };
                
                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
            }

            // Registers the tooltip under the toolbox element, replacing and disposing any earlier
            // one.
            Add(comp, tp);
        }

        /// <summary>
        /// Viewer variant with literal texts and no hot key. The caller may change the placement
        /// (default below) and the vertical offset (default 5); the horizontal offset is always -5.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, string headerText, string bodyText, string url, int verticalOffset = 5, PlacementMode placement = PlacementMode.Bottom)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.Text = headerText;
            tbHeader.FontWeight = FontWeights.Bold;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.Text = bodyText;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;

            StackPanel panel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                MaxWidth = 264
            };
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            // The tooltip is anchored to the button and receives the caller's container and url
            // unchanged.
            var tp = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = placement,
                VerticalOffset = verticalOffset,
                HorizontalOffset = -5,
                Content = panel
            };

            // Footer only when a url is given and help tooltips are enabled, the same rule as in
            // the designer builders.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);

                // The 4-unit bottom margin on the body is added only in the footer branch; the
                // else branch keeps just the top margin.
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 4);
            }
            else
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 0);

            Add(button, tp);
        }

        /// <summary>
        /// Viewer variant with a hot key that is shown only when showHotKey is true. Placement is
        /// fixed below the element with offsets of 5 and -5.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, string headerText, string hotKey, bool showHotKey, string bodyText, string url)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.Text = headerText;
            tbHeader.FontWeight = FontWeights.Bold;
            // Both conditions are needed: showHotKey false hides even a non-null hot key, and a
            // null hot key is skipped even when showHotKey is true. The key is appended with no
            // separator.
            if (showHotKey && hotKey != null) tbHeader.Text += hotKey;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.Text = bodyText;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;

            StackPanel panel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                MaxWidth = 264
            };
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            var tp = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = PlacementMode.Bottom,
                VerticalOffset = 5,
                HorizontalOffset = -5,
                Content = panel
            };

            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);

                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 4);
            }
            else
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 0);

            // Stores the tooltip under the button element.
            Add(button, tp);
        }

        /// <summary>
        /// Same as the first viewer overload, except that placement is a required parameter placed
        /// before the texts; only the vertical offset keeps its default of 5.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, PlacementMode placement, string headerText, string bodyText, string url, int verticalOffset = 5)
        {
            TextBlock tbHeader = new TextBlock();
            tbHeader.IsHitTestVisible = false;
            tbHeader.Text = headerText;
            tbHeader.FontWeight = FontWeights.Bold;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.Text = bodyText;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;

            StackPanel panel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                MaxWidth = 264
            };
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            var tp = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = placement,
                VerticalOffset = verticalOffset,
                HorizontalOffset = -5,
                Content = panel
            };

            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);

                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 4);
            }
            else
                tbContent.Margin = new System.Windows.Thickness(0, 4, 0, 0);

            // Registers the tooltip, replacing and disposing any earlier one for this button.
            Add(button, tp);
        }

        /// <summary>
        /// Full viewer variant with caller-chosen placement and vertical offset and an optional hot
        /// key. It limits the width on the body text instead of the panel and never changes the
        /// body margins.
        /// </summary>
        public void SetViewerToolTip(FrameworkElement button, FrameworkElement yContainer, PlacementMode placement, string headerText, string hotKey, bool showHotKey, string bodyText, string url, int verticalOffset = 5)
        {
            TextBlock tbHeader = new TextBlock { Text = headerText };
            tbHeader.IsHitTestVisible = false;
            tbHeader.FontWeight = FontWeights.Bold;
            // The hot key is appended only when showHotKey is true and the key is not null, with
            // no separator added.
            if (showHotKey && hotKey != null) tbHeader.Text += hotKey;

            TextBlock tbContent = new TextBlock();
            tbContent.IsHitTestVisible = false;
            tbContent.Text = bodyText;
            // Only the body is limited to 264 units; the panel has no MaxWidth, so a long header
            // or the footer row can make the panel wider than the body.
            tbContent.MaxWidth = 264;
            tbContent.TextAlignment = TextAlignment.Left;
            tbContent.TextWrapping = TextWrapping.WrapWithOverflow;

            StackPanel panel = new StackPanel();
            panel.Children.Add(tbHeader);
            panel.Children.Add(tbContent);

            var tp = new StiSuperToolTip(button, yContainer, url)
            {
                Placement = placement,
                VerticalOffset = verticalOffset,
                HorizontalOffset = -5,
                Content = panel
            };

            // Footer when a url is given and the option is on; the body has no margins in either
            // case, so the separator sits directly below the text.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                TextBlock clickLabel = new TextBlock
                {
                    Text = StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new System.Windows.Thickness(6, 0, 0, 0),
                    Cursor = Cursors.Hand,
                    Tag = tp,
                };
                clickLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterClick);
                clickLabel.MouseEnter += new MouseEventHandler(labelFooterMouseEnter);
                clickLabel.MouseLeave += new MouseEventHandler(labelFooterMouseLeave);

                StackPanel footerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 8, 0, 0)
                };
                footerPanel.Children.Add(StiControlsWpfImages.ToImage(this.helpImage));
                footerPanel.Children.Add(clickLabel);

                Rectangle separator = new Rectangle
                {
                    Height = StiWpfV3Helper.SeparatorLine,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new System.Windows.Thickness(-8, 0, -8, 0)
                };

                panel.Children.Add(separator);
                panel.Children.Add(footerPanel);
            }

            Add(button, tp);
        }
        #endregion

        #region Events   
        /// <summary>
        /// Shared click handler for every footer label. It depends on Tag holding the owning
        /// StiSuperToolTip; a label without it would make the cast fail.
        /// </summary>
        private void labelFooterClick(object sender, MouseButtonEventArgs e)
        {
            // Marks the mouse event as handled so that elements further along the routed-event
            // path do not process this click as well.
            e.Handled = true;
            var tp = (StiSuperToolTip)((TextBlock)sender).Tag;
            // The url is read before Close, so the browser call does not depend on reading the
            // tooltip after it is closed.
            string url = tp.Url;

            tp.Close();

            // Null or empty urls only close the tooltip; otherwise
            // StiWpfHelpProvider.ShowHelpInBrowser receives the url.
            if (!string.IsNullOrEmpty(url))
                StiWpfHelpProvider.ShowHelpInBrowser(url);
        }       

        /// <summary>
        /// Removes the underline that labelFooterMouseEnter added when the pointer leaves the
        /// label.
        /// </summary>
        private void labelFooterMouseLeave(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = null;
        }

        /// <summary>
        /// Underlines the label while the pointer is over it, together with the hand cursor set
        /// when the label was built.
        /// </summary>
        private void labelFooterMouseEnter(object sender, MouseEventArgs e)
        {
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }
        #endregion
    }
}
