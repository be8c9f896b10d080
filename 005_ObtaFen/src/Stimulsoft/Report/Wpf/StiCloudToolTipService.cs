/*
 * Builds themed tooltips for designer elements and toolbox components and keeps one tooltip per
 * element in a dictionary. Every Set method puts a bold header and a wrapping body in a StackPanel
 * and wraps that in a StiCloudToolTip with placement offsets. It then merges the theme resource
 * dictionary loaded in the constructor and may add a help-link footer. Add disposes any earlier
 * tooltip for the same element. Clean disposes all tooltips but leaves the service usable, while
 * Dispose also drops the dictionary and cached resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiCloudToolTipService
    {
        #region Fields
        /// <summary>
        /// Keyed by the element the tooltip belongs to; Add keeps at most one tooltip per element.
        /// </summary>
        private Dictionary<FrameworkElement, StiCloudToolTip> dict = new Dictionary<FrameworkElement, StiCloudToolTip>();
        /// <summary>
        /// Loaded once from the current theme and merged into every tooltip, so all tooltips share
        /// this one instance.
        /// </summary>
        private ResourceDictionary resDictionary;

        private BitmapImage helpImage;        
        private Brush ToolTipBorderBrush;
        private Brush ToolTipFooterForeground;
        #endregion

        #region Methods
        /// <summary>
        /// Release logic storage.
        /// </summary>
        public void Dispose()
        {
            var keys = dict.Keys.ToArray();
            foreach (var comp in keys)
            {
                var tp = this.dict[comp];
                tp.Dispose();
            }
            this.dict.Clear();
            // From here on the dictionary is null, so Clean, Add and every Set method would throw;
            // the instance cannot be reused.
            this.dict = null;

            helpImage = null;
            ToolTipBorderBrush = null;
            ToolTipFooterForeground = null;
        }

        /// <summary>
        /// Release logic storage.
        /// </summary>
        public void Clean()
        {
            var keys = dict.Keys.ToArray();
            foreach (var comp in keys)
            {
                var tp = this.dict[comp];
                tp.Dispose();
            }
            this.dict.Clear();
        }
        #region Private methods
        /// <summary>
        /// Replacing disposes the old tooltip first, so calling a Set method twice for the same
        /// element leaves only the newer one alive.
        /// </summary>
        private void Add(FrameworkElement comp, StiCloudToolTip tp)
        {
            if (this.dict.ContainsKey(comp))
            {
                var prev = this.dict[comp];
                prev.Dispose();

                this.dict[comp] = tp;
            }
            else
            {
                this.dict.Add(comp, tp);
            }
        }
        #endregion

        public StiCloudToolTipService()
        {
            helpImage = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.Wpf;component/Images/About.png", UriKind.RelativeOrAbsolute));
            ToolTipBorderBrush = new SolidColorBrush(Color.FromArgb(0xFF, 0xBE, 0xBE, 0xBE));
            ToolTipFooterForeground = new SolidColorBrush(Color.FromArgb(0xFF, 0x33, 0x66, 0x99));

            // The theme is read only here; tooltips made after a theme change still use the
            // dictionary loaded at construction.
            var themeInfo = StiOptions.Wpf.GetThemeInfoForCurrentTheme();

            resDictionary = new ResourceDictionary
            {
                Source = new Uri(themeInfo.CloudToolTipPath, UriKind.RelativeOrAbsolute)
            };
        }

        /// <summary>
        /// Placement defaults to Bottom, and maxWidth, 264 by default, caps the whole content
        /// stack, so both header and body wrap within it.
        /// </summary>
        public void SetDesignerToolTip(
            FrameworkElement comp, 
            FrameworkElement yContainer, 
            string headerText, 
            string bodyText, 
            string bodyKey, 
            string headerHotKey, 
            string url, 
            System.Windows.Controls.Primitives.PlacementMode placement = System.Windows.Controls.Primitives.PlacementMode.Bottom, 
            double maxWidth = 264d)
        {
            var tlHeader = new System.Windows.Controls.TextBlock()
            {
                IsHitTestVisible = false,
                FontWeight = FontWeights.Bold,
                Text = Stimulsoft.Base.StiHint.CreateHint(headerText),
            };

            // The hot key is appended right after the hint text with no separator; null or empty
            // adds nothing.
            if (!string.IsNullOrEmpty(headerHotKey))
            {
                tlHeader.Text += headerHotKey;
            }

            // A non-empty bodyKey takes precedence: the body is then the localized HelpDesigner
            // string for that key, and bodyText is ignored.
            var tlBody = new System.Windows.Controls.TextBlock
            {
                IsHitTestVisible = false,
                TextWrapping = System.Windows.TextWrapping.WrapWithOverflow,
                TextAlignment = TextAlignment.Left,
                Text = string.IsNullOrEmpty(bodyKey) ? bodyText : Base.Localization.StiLocalization.Get("HelpDesigner", bodyKey)
            };

            var stack = new System.Windows.Controls.StackPanel()
            {
                MaxWidth = maxWidth
            };

            stack.Children.Add(tlHeader);
            stack.Children.Add(tlBody);

            var tp = new StiCloudToolTip(comp, yContainer, url)
            {
                Placement = placement,
                Content = stack
            };

            // Only Bottom, Right and Top get fitted offsets; any other placement keeps the offsets
            // the tooltip starts with.
            if (placement == System.Windows.Controls.Primitives.PlacementMode.Bottom)
            {
                tp.VerticalOffset = 4d;
                tp.HorizontalOffset = -5d;
            }
            else if(placement == System.Windows.Controls.Primitives.PlacementMode.Right)
            {
                tp.VerticalOffset = -5d;
                tp.HorizontalOffset = -1d;
            }
            else if (placement == System.Windows.Controls.Primitives.PlacementMode.Top)
            {
                tp.VerticalOffset = -1d;
                tp.HorizontalOffset = -5d;
            }

            tp.Resources.MergedDictionaries.Add(resDictionary);

            // The footer needs both a non-null url and the global help option. An empty url still
            // shows the footer, but clicking it only closes the tooltip.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var imgHelp = new System.Windows.Controls.Image()
                {
                    IsHitTestVisible = false,
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = helpImage,
                };

                // Tag carries the tooltip so the shared click handler can read its Url and close
                // it.
                var tlHelp = new System.Windows.Controls.TextBlock()
                {
                    Text = Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new Thickness(6d, 0, 0, 0),
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Tag = tp
                };
                tlHelp.MouseLeftButtonDown += labelFooterClick;
                tlHelp.MouseEnter += labelFooterMouseEnter;
                tlHelp.MouseLeave += labelFooterMouseLeave;

                var stackSmall = new System.Windows.Controls.StackPanel()
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    Margin = new Thickness(0, 8d, 0, 0)
                };

                stackSmall.Children.Add(imgHelp);
                stackSmall.Children.Add(tlHelp);

                // The negative side margins of 8 let this one-pixel separator run past the stack's
                // left and right edges.
                var rect = new System.Windows.Shapes.Rectangle()
                {
                    IsHitTestVisible = false,
                    Height = 1d,
                    Fill = ToolTipBorderBrush,
                    Margin = new Thickness(-8d, 0, -8d, 0),
                };

                stack.Children.Add(rect);
                stack.Children.Add(stackSmall);

                // With a footer the body gets 4 below as well as 4 above, keeping it off the
                // separator; without one only the top 4 is kept.
                tlBody.Margin = new Thickness(0, 4d, 0, 4d);
            }
            else
            {
                tlBody.Margin = new Thickness(0, 4d, 0, 0d);
            }

            this.Add(comp, tp);
        }

        /// <summary>
        /// A call with exactly these seven arguments binds to this overload, because C# prefers a
        /// candidate that needs no default values. It fixes Bottom placement with offsets 4 and -5
        /// and limits width on the body (150 to 254) instead of on the stack.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement comp, FrameworkElement yContainer, string headerText, string bodyText, string bodyKey, string headerHotKey, string url)
        {
            var tlHeader = new System.Windows.Controls.TextBlock()
            {
                IsHitTestVisible = false,
                FontWeight = FontWeights.Bold,
                Text = Stimulsoft.Base.StiHint.CreateHint(headerText),
            };

            if (!string.IsNullOrEmpty(headerHotKey))
            {
                tlHeader.Text += headerHotKey;
            }

            var tlBody = new System.Windows.Controls.TextBlock
            {
                MinWidth = 150,
                MaxWidth = 254,
                IsHitTestVisible = false,
                Margin = new Thickness(8, 0, 4, 0),
                TextWrapping = System.Windows.TextWrapping.WrapWithOverflow,
                TextAlignment = TextAlignment.Left,
                Text = string.IsNullOrEmpty(bodyKey) ? bodyText : Base.Localization.StiLocalization.Get("HelpDesigner", bodyKey)
            };

            var stack = new System.Windows.Controls.StackPanel();

            stack.Children.Add(tlHeader);
            stack.Children.Add(tlBody);

            var tp = new StiCloudToolTip(comp, yContainer, url)
            {
                Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                VerticalOffset = 4,
                HorizontalOffset = -5,
                Content = stack
            };
            tp.Resources.MergedDictionaries.Add(resDictionary);

            // Same footer rule as the other overload, but here the body margin stays the same
            // whether or not the footer is added.
            if (url != null && StiOptions.Appearance.ShowTooltipsHelp)
            {
                var imgHelp = new System.Windows.Controls.Image()
                {
                    IsHitTestVisible = false,
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = helpImage,
                };

                var tlHelp = new System.Windows.Controls.TextBlock()
                {
                    Text = Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new Thickness(6d, 0, 0, 0),
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Tag = tp
                };
                tlHelp.MouseLeftButtonDown += labelFooterClick;
                tlHelp.MouseEnter += labelFooterMouseEnter;
                tlHelp.MouseLeave += labelFooterMouseLeave;

                var stackSmall = new System.Windows.Controls.StackPanel()
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    Margin = new Thickness(0, 8d, 0, 0)
                };

                stackSmall.Children.Add(imgHelp);
                stackSmall.Children.Add(tlHelp);

                var rect = new System.Windows.Shapes.Rectangle()
                {
                    IsHitTestVisible = false,
                    Height = 1d,
                    Fill = ToolTipBorderBrush,
                    Margin = new Thickness(-8d, 0, -8d, 0),
                };

                stack.Children.Add(rect);
                stack.Children.Add(stackSmall);
            }

            this.Add(comp, tp);
        }

        /// <summary>
        /// The header comes from ServiceName and the body from the HelpComponents localization,
        /// keyed by the component's runtime type name, so a subclass looks up its own key and not
        /// its base's. The tooltip's url is the component's HelpUrl.
        /// </summary>
        public void SetCloudToolboxToolTip(
            FrameworkElement comp,
            StiComponent service,
            FrameworkElement yContainer = null, 
            bool dockBottom = false)
        {
            var componentName = service.GetType().Name;

            var tlHeader = new System.Windows.Controls.TextBlock()
            {
                IsHitTestVisible = false,
                Margin = new Thickness(2d, 2d, 2d, 2d),
                FontWeight = FontWeights.Bold,
                Text = service.ServiceName
            };

            var tlBody = new System.Windows.Controls.TextBlock
            {
                Width = 254,
                IsHitTestVisible = false,
                Margin = new Thickness(2d),
                TextWrapping = System.Windows.TextWrapping.WrapWithOverflow,
                TextAlignment = TextAlignment.Left,
                Text = Base.Localization.StiLocalization.Get("HelpComponents", componentName, false)
            };

            var stack = new System.Windows.Controls.StackPanel();

            stack.Children.Add(tlHeader);
            stack.Children.Add(tlBody);

            var tp = new StiCloudToolTip(comp, null, service.HelpUrl) { Content = stack };

            // When dockBottom is false, the default, the tooltip opens to the right with offsets
            // -5 and 5.
            if (dockBottom)
            {
                tp.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                tp.VerticalOffset = 5d;
                tp.HorizontalOffset = -4;
            }
            else
            {
                tp.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                tp.VerticalOffset = -5d;
                tp.HorizontalOffset = 5d;
            }
            tp.Resources.MergedDictionaries.Add(resDictionary);

            // Unlike the designer overloads, the footer here depends only on the global option,
            // not on whether HelpUrl is set.
            if (StiOptions.Appearance.ShowTooltipsHelp)
            {
                var imgHelp = new System.Windows.Controls.Image()
                {
                    IsHitTestVisible = false,
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = helpImage,
                };

                var tlHelp = new System.Windows.Controls.TextBlock()
                {
                    Text = Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new Thickness(6d, 0, 0, 0),
                    Cursor = System.Windows.Input.Cursors.Hand
                };
                tlHelp.MouseLeftButtonDown += labelFooterClick;
                tlHelp.MouseEnter += labelFooterMouseEnter;
                tlHelp.MouseLeave += labelFooterMouseLeave;

                var stackSmall = new System.Windows.Controls.StackPanel()
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    Margin = new Thickness(0, 8d, 0, 0)
                };

                stackSmall.Children.Add(imgHelp);
                stackSmall.Children.Add(tlHelp);

                var rect = new System.Windows.Shapes.Rectangle()
                {
                    Height = 1d,
                    IsHitTestVisible = false,
                    Fill = ToolTipBorderBrush,
                    Margin = new Thickness(-8d, 0, -8d, 0),
                };

                tlHelp.Tag = tp;

                stack.Children.Add(rect);
                stack.Children.Add(stackSmall);
            }
            
            this.Add(comp, tp);
        }


        private void labelFooterClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The press is marked handled so it goes no further. The url is read before Close, and
            // the help viewer opens only when it is non-empty.
            e.Handled = true;

            var tp = (StiCloudToolTip)((System.Windows.Controls.TextBlock)sender).Tag;
            string url = tp.Url;
            tp.Close();

            if (!string.IsNullOrEmpty(url))
            {
                Stimulsoft.Report.Wpf.Help.StiWpfHelpProvider.ShowHelpViewer(url);
            }
        }

        /// <summary>
        /// Enter and leave switch the underline on and off, so the footer text looks like a link
        /// only while the pointer is over it.
        /// </summary>
        private void labelFooterMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((System.Windows.Controls.TextBlock)sender).TextDecorations = null;
        }

        private void labelFooterMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((System.Windows.Controls.TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }
        #endregion
    }
}
