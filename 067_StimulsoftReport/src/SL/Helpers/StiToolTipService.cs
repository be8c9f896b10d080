/*
 * Builds rich tooltips for designer controls and keeps at most one tooltip registered per control.
 * Each public Set method assembles its own visual tree: a title, body text, an optional image and,
 * in most variants, a separator line plus a clickable help link. It then wraps that tree in a
 * StiToolTip, or in a Mac-styled subclass, and registers it through AddToolTip, which disposes any
 * tooltip the control already had. Every help link routes clicks to
 * labelFooterMouseLeftButtonDown, which reads the target URL back from the label's Tag. Remove,
 * Clean and Dispose release registered tooltips, and Dispose leaves the instance unusable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SL.Helpers
{
    /// <summary>
    /// Owns the tooltips it creates: each one lives in tpService until it is replaced, removed or
    /// cleaned, and only then is it disposed.
    /// </summary>
    public sealed class StiToolTipService
    {
        #region Fields
        /// <summary>
        /// Maps each control to the single tooltip currently attached to it. AddToolTip keeps this
        /// one-to-one by disposing an older entry before adding a new one.
        /// </summary>
        private Dictionary<FrameworkElement, Stimulsoft.Controls.SL.StiToolTip> tpService = new Dictionary<FrameworkElement, Stimulsoft.Controls.SL.StiToolTip>();
        /// <summary>
        /// Help icon shown beside every help link. It is static, so it is loaded once in the static
        /// constructor and shared by all instances.
        /// </summary>
        private static BitmapImage helpImage;
        /// <summary>
        /// Foreground for the help link text in non-Mac tooltips. It is static and built once from
        /// explicit ARGB components in the static constructor.
        /// </summary>
        private static Brush ToolTipFooterForeground;
        /// <summary>
        /// Separator line brush, read from the current theme when each instance is constructed.
        /// Instances created under different themes can therefore hold different brushes.
        /// </summary>
        private Brush toolTipBorderBrush;
        #endregion

        #region Methods
        /// <summary>
        /// Disposes every registered tooltip, then drops the dictionary and the brush. After this,
        /// any Remove, Clean or Set call would dereference the null dictionary, so the instance
        /// must not be reused.
        /// </summary>
        public void Dispose()
        {
            this.Clean();
            this.tpService = null;
            this.toolTipBorderBrush = null;
        }

        /// <summary>
        /// Detaches and disposes the tooltip for one control. A control with no registered tooltip
        /// is ignored rather than raising an error.
        /// </summary>
        public void Remove(FrameworkElement control)
        {
            if (tpService.ContainsKey(control))
            {
                var toolTip = this.tpService[control];
                toolTip.Dispose();
                toolTip = null;
                this.tpService.Remove(control);
            }
        }

        /// <summary>
        /// Disposes and unregisters every tooltip while keeping the service usable, unlike Dispose.
        /// </summary>
        public void Clean()
        {
            // Copies the keys to an array first, because removing entries from a Dictionary while
            // enumerating its live Keys collection throws InvalidOperationException.
            var keys = this.tpService.Keys.ToArray();
            for (int index = 0; index < keys.Length; index++)
            {
                var key = keys[index];
                var toolTip = this.tpService[key];
                toolTip.Dispose();
                toolTip = null;
                this.tpService.Remove(key);
            }
        }

        /// <summary>
        /// Single registration point for all Set methods, so replacing a control's tooltip always
        /// disposes the old instance instead of leaving it attached.
        /// </summary>
        private void AddToolTip(FrameworkElement control, Stimulsoft.Controls.SL.StiToolTip toolTip)
        {
            if (this.tpService.ContainsKey(control))
            {
                var tp = this.tpService[control];
                tp.Dispose();
                tp = null;
                this.tpService.Remove(control);
            }

            this.tpService.Add(control, toolTip);
        }

        /// <summary>
        /// Builds a right-side tooltip for a report component from its runtime type. The type name
        /// selects both the picture and the localized description, and service.HelpUrl becomes the
        /// help link target.
        /// </summary>
        public void SetComponentToolTip(FrameworkElement control, Stimulsoft.Report.Components.StiComponent service, bool isMac)
        {
            #region Header
            var headerIcon = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = helpImage
            };

            // The label's Tag carries the help URL; the shared click handler reads it back from
            // there.
            var headerLabel = new TextBlock
            {
                Tag = service.HelpUrl,
                Cursor = Cursors.Hand,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                Margin = new Thickness(6, 0, 0, 0)
            };
            // Clicks on the label reach ShowHelpViewer through this handler; the icon beside it is
            // not hit-testable, so only the text reacts.
            headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

            var headerPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 4, 0, 0)
            };
            headerPanel.Children.Add(headerIcon);
            headerPanel.Children.Add(headerLabel);

            // Row 3 holds the help link and spans both columns. The grid layout is: row 0 title,
            // row 1 image and description, row 2 separator, row 3 link.
            Grid.SetRow(headerPanel, 3);
            Grid.SetColumnSpan(headerPanel, 2);

            // One-pixel separator line; its negative horizontal margin stretches it 8 units past
            // the content on each side. Its Fill is chosen later, depending on isMac.
            var border = new Rectangle
            {
                IsHitTestVisible = false,
                Height = 1,
                Margin = new Thickness(-8, 0, -8, 0)
            };

            Grid.SetRow(border, 2);
            Grid.SetColumnSpan(border, 2);
            #endregion

            // Rows 0 and 3 size to their content; rows 1 and 2 use star sizing (row 1 through the
            // RowDefinition default). Column 0 sizes to the image and column 1 takes the rest for
            // the description.
            var headerGrid = new Grid();
            var row0 = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
            var row1 = new RowDefinition();
            var row2 = new RowDefinition { Height = new GridLength(1, GridUnitType.Star), };
            var row3 = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
            headerGrid.RowDefinitions.Add(row0);
            headerGrid.RowDefinitions.Add(row1);
            headerGrid.RowDefinitions.Add(row2);
            headerGrid.RowDefinitions.Add(row3);

            var column0 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) };
            var column1 = new ColumnDefinition();
            headerGrid.ColumnDefinitions.Add(column0);
            headerGrid.ColumnDefinitions.Add(column1);

            var type = service.GetType();

            #region Header-Image
            // Picture path is built from the component's type name; for a type named Sample it
            // ends in Images/ToolTip/Sample.png. The image sits in row 1, column 0, top-aligned
            // next to the description.
            Image image = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Stimulsoft.Report.SLDesign;component/Images/ToolTip/" + type.Name + ".png", UriKind.Relative)),
                Margin = new Thickness(2, 3, 3, 3),
                VerticalAlignment = VerticalAlignment.Top
            };
            Grid.SetRow(image, 1);
            #endregion

            #region Header-TextBlock
            // Title from service.ServiceName spans both columns in row 0.
            TextBlock textBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(1, 2, 2, 2),
                FontWeight = FontWeights.SemiBold,
                TextWrapping = TextWrapping.Wrap,
                Text = service.ServiceName
            };
            Grid.SetColumnSpan(textBlock, 2);

            // Description text is looked up under the HelpComponents category, keyed by the type
            // name, and wraps at a width of 264.
            TextBlock textBlock1 = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(4, 0, 2, 2),
                TextAlignment = TextAlignment.Left,
                MaxWidth = 264,
                TextWrapping = TextWrapping.Wrap,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpComponents", type.Name, false)
            };
            Grid.SetRow(textBlock1, 1);
            Grid.SetColumn(textBlock1, 1);

            #region Header Grid Children
            // Children are only added here; their grid cells come from the attached properties set
            // above, so the order of these calls does not affect layout.
            headerGrid.Children.Add(textBlock);
            headerGrid.Children.Add(textBlock1);
            headerGrid.Children.Add(border);
            headerGrid.Children.Add(headerPanel);
            headerGrid.Children.Add(image);
            #endregion
            #endregion

            Stimulsoft.Controls.SL.StiToolTip toolTip;
            // The Mac variant uses a different tooltip class, shifts it 12 units up relative to
            // its constructed offset, and paints the separator and link white. The other branch
            // takes both colors from the theme brush and the static footer brush.
            if (isMac)
            {
                toolTip = new Stimulsoft.Controls.SL.StiMacRightToolTip(control);
                toolTip.VerticalOffset -= 12;

                border.Fill = Brushes.White;
                headerLabel.Foreground = Brushes.White;
            }
            else
            {
                toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
                border.Fill = toolTipBorderBrush;
                headerLabel.Foreground = ToolTipFooterForeground;
            }
            // Both variants open to the right and move 4 units further right. For example, a
            // HorizontalOffset of 0 becomes 4.
            toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            toolTip.Content = headerGrid;
            toolTip.HorizontalOffset += 4;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Compact tooltip with a bold header, separator and help link, but no body text. Placement
        /// defaults to Bottom, and offset is used unchanged as VerticalOffset (default -3, so it
        /// sits 3 units up).
        /// </summary>
        public void SetToolTipEx(FrameworkElement control, string header, string url, int offset = -3,
                PlacementMode placement = System.Windows.Controls.Primitives.PlacementMode.Bottom)
        {
            #region Header
            var headerIcon = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = helpImage
            };

            var headerLabel = new TextBlock
            {
                Tag = url,
                Cursor = Cursors.Hand,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                Foreground = ToolTipFooterForeground,
                Margin = new Thickness(6, 0, 0, 0)
            };
            headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

            var headerPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 4, 0, 0)
            };
            headerPanel.Children.Add(headerIcon);
            headerPanel.Children.Add(headerLabel);

            var border = new Rectangle
            {
                IsHitTestVisible = false,
                Height = 1,
                Margin = new Thickness(-8, 0, -8, 0),
                Fill = toolTipBorderBrush
            };
            #endregion

            var titleTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Text = header,
                FontWeight = FontWeights.Bold,
                Margin = new Thickness(0, 0, 0, 2),
            };

            // Caps the width at 264, the same limit the other variants apply to their body text.
            var panel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                MaxWidth = 264
            };
            panel.Children.Add(titleTextBlock);
            panel.Children.Add(border);
            panel.Children.Add(headerPanel);

            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
            toolTip.Placement = placement;
            toolTip.VerticalOffset = offset;
            toolTip.Content = panel;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Header, body text, separator and help link. Placement is always Bottom with a fixed
        /// VerticalOffset of 5, whatever the caller wants.
        /// </summary>
        public void SetToolTipEx(FrameworkElement control, string header, string bodyText, string url)
        {
            #region Header
            var headerIcon = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = helpImage
            };

            var headerLabel = new TextBlock
            {
                Tag = url,
                Cursor = Cursors.Hand,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                Foreground = ToolTipFooterForeground,
                Margin = new Thickness(6, 0, 0, 0)
            };
            headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

            var headerPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 4, 0, 0)
            };
            headerPanel.Children.Add(headerIcon);
            headerPanel.Children.Add(headerLabel);

            var border = new Rectangle
            {
                IsHitTestVisible = false,
                Height = 1,
                Margin = new Thickness(-8, 0, -8, 0),
                Fill = toolTipBorderBrush
            };
            #endregion

            // Unlike the other variants, the title and body here keep hit testing enabled and do
            // not wrap.
            var titleTextBlock = new TextBlock
            {
                Text = header,
                FontWeight = FontWeights.Bold
            };

            var bodyTextBlock = new TextBlock
            {
                Text = bodyText,
                Margin = new Thickness(0, 4, 0, 4),
                TextAlignment = TextAlignment.Left
            };

            var panel = new StackPanel
            {
                Orientation = Orientation.Vertical,
                MaxWidth = 264
            };
            panel.Children.Add(titleTextBlock);
            panel.Children.Add(bodyTextBlock);
            panel.Children.Add(border);
            panel.Children.Add(headerPanel);

            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
            toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            toolTip.VerticalOffset = 5;
            toolTip.Content = panel;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Title, wrapping body, separator and help link, shown below the control. VerticalOffset
        /// is offset minus one, so the default of 4 gives 3.
        /// </summary>
        public void SetDesignerToolTip(FrameworkElement control, string title, string body, string url, int offset = 4)
        {
            #region Header
            var headerIcon = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = helpImage
            };

            var headerLabel = new TextBlock
            {
                Cursor = Cursors.Hand,
                Tag = url,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                Foreground = ToolTipFooterForeground,
                Margin = new Thickness(6, 0, 0, 0)
            };
            headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

            var headerPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 4, 0, 0)
            };
            headerPanel.Children.Add(headerIcon);
            headerPanel.Children.Add(headerLabel);

            var border = new Rectangle
            {
                IsHitTestVisible = false,
                Height = 1,
                Margin = new Thickness(-8, 0, -8, 0),
                Fill = toolTipBorderBrush
            };
            #endregion

            var panel = new StackPanel();

            var titleTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(1, 2, 2, 2),
                FontWeight = FontWeights.SemiBold,
                TextWrapping = TextWrapping.Wrap,
                Text = title
            };

            // Body indent depends on the theme: 1 under the Office 2013 theme, 5 otherwise.
            var leftMarginValue = Stimulsoft.Controls.SL.StiWindowInternalHelper.Options.IsOffice2013Theme ? 1.0 : 5.0;
            var bodyTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(leftMarginValue, 2, 1, 0),
                TextAlignment = TextAlignment.Left,
                MaxWidth = 264,
                TextWrapping = TextWrapping.Wrap,
                Text = body
            };

            panel.Children.Add(titleTextBlock);
            panel.Children.Add(bodyTextBlock);
            panel.Children.Add(border);
            panel.Children.Add(headerPanel);

            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
            toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            toolTip.VerticalOffset = offset - 1;
            toolTip.Content = panel;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Like SetDesignerToolTip, but the body sits beside a picture. toolTipImage is appended to
        /// the Images/StiToolTip/ folder path as given, so it must include the file extension.
        /// </summary>
        public void SetToolTip(FrameworkElement control, string title, string body, string toolTipImage, string url, int offset = 4)
        {
            #region Header
            var headerIcon = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = helpImage
            };

            var headerLabel = new TextBlock
            {
                Cursor = Cursors.Hand,
                Tag = url,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                Foreground = ToolTipFooterForeground,
                Margin = new Thickness(6, 0, 0, 0)
            };
            headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

            var headerPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 4, 0, 0)
            };
            headerPanel.Children.Add(headerIcon);
            headerPanel.Children.Add(headerLabel);

            var border = new Rectangle
            {
                IsHitTestVisible = false,
                Height = 1,
                Margin = new Thickness(-8, 0, -8, 0),
                Fill = toolTipBorderBrush
            };
            #endregion

            var panel = new StackPanel();

            // Horizontal row that puts the picture to the left of the body text beneath the title.
            var imagePanel = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };

            var titleTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(1, 2, 2, 2),
                FontWeight = FontWeights.SemiBold,
                TextWrapping = TextWrapping.Wrap,
                Text = title
            };

            var bodyTextBlock = new TextBlock
            {
                MaxWidth = 264,
                Margin = new Thickness(4, 0, 2, 2),
                TextAlignment = TextAlignment.Left,
                TextWrapping = TextWrapping.Wrap,
                Text = body
            };

            // Relative component URI into the designer assembly; a name that does not match a
            // packaged resource leaves the image without visible content.
            var img = new Image
            {
                Source = new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("/Stimulsoft.Report.SLDesign;component/Images/StiToolTip/" + toolTipImage, UriKind.Relative)),
                Stretch = System.Windows.Media.Stretch.None,
                Margin = new Thickness(0, 2, 0, 2)
            };

            imagePanel.Children.Add(img);
            imagePanel.Children.Add(bodyTextBlock);

            panel.Children.Add(titleTextBlock);
            panel.Children.Add(imagePanel);
            panel.Children.Add(border);
            panel.Children.Add(headerPanel);

            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
            toolTip.Content = panel;
            toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            // Unlike SetDesignerToolTip, offset is applied as is, so the default 4 gives a
            // VerticalOffset of 4.
            toolTip.VerticalOffset = offset;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Top-placed tooltip with the same four-row grid as SetComponentToolTip, but the title,
        /// body and optional image come from the caller instead of a component type.
        /// </summary>
        public void SetTopToolTip(FrameworkElement control, string title, string body, Image bodyImage, bool isMac, string url)
        {
            #region Header
            var headerIcon = new Image
            {
                IsHitTestVisible = false,
                Stretch = System.Windows.Media.Stretch.None,
                Source = helpImage
            };

            var headerLabel = new TextBlock
            {
                Tag = url,
                Cursor = Cursors.Hand,
                Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeights.Bold,
                Margin = new Thickness(6, 0, 0, 0)
            };
            headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

            // Top margin of 5 here, against 4 in the other link panels.
            var headerPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 5, 0, 0)
            };
            headerPanel.Children.Add(headerIcon);
            headerPanel.Children.Add(headerLabel);

            Grid.SetRow(headerPanel, 3);
            Grid.SetColumnSpan(headerPanel, 2);

            var border = new Rectangle
            {
                IsHitTestVisible = false,
                Height = 1,
                Margin = new Thickness(-8, 0, -8, 0)
            };

            Grid.SetRow(border, 2);
            Grid.SetColumnSpan(border, 2);
            #endregion

            var headerGrid = new Grid();
            var row0 = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
            var row1 = new RowDefinition();
            var row2 = new RowDefinition { Height = new GridLength(1, GridUnitType.Star), };
            var row3 = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
            headerGrid.RowDefinitions.Add(row0);
            headerGrid.RowDefinitions.Add(row1);
            headerGrid.RowDefinitions.Add(row2);
            headerGrid.RowDefinitions.Add(row3);

            var column0 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) };
            var column1 = new ColumnDefinition();
            headerGrid.ColumnDefinitions.Add(column0);
            headerGrid.ColumnDefinitions.Add(column1);

            #region Header-TextBlock
            TextBlock textBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(1, 2, 2, 2),
                FontWeight = FontWeights.SemiBold,
                TextWrapping = TextWrapping.Wrap,
                Text = title
            };
            Grid.SetColumnSpan(textBlock, 2);

            TextBlock textBlock1 = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(4, 0, 2, 2),
                TextAlignment = TextAlignment.Left,
                MaxWidth = 264,
                TextWrapping = TextWrapping.Wrap,
                Text = body
            };
            Grid.SetRow(textBlock1, 1);
            Grid.SetColumn(textBlock1, 1);

            #region Header Grid Children
            headerGrid.Children.Add(textBlock);
            headerGrid.Children.Add(textBlock1);
            headerGrid.Children.Add(border);
            headerGrid.Children.Add(headerPanel);
            // The caller's image is added only when it exists and has a Source. It is restyled and
            // placed in place, so the same Image instance must not already belong to another
            // parent.
            if (bodyImage != null && bodyImage.Source != null)
            {
                bodyImage.IsHitTestVisible = false;
                bodyImage.Margin = new Thickness(2, 3, 3, 3);
                Grid.SetRow(bodyImage, 1);
                bodyImage.VerticalAlignment = VerticalAlignment.Top;
                headerGrid.Children.Add(bodyImage);
            }
            #endregion
            #endregion

            Stimulsoft.Controls.SL.StiToolTip toolTip;
            // The Mac class sets HorizontalOffset to -12 outright, while SetComponentToolTip
            // adjusts the offset relatively. Both variants then get a fixed VerticalOffset of 4
            // below.
            if (isMac)
            {
                toolTip = new Stimulsoft.Controls.SL.StiMacTopToolTip(control);
                toolTip.HorizontalOffset = -12;

                border.Fill = Brushes.White;
                headerLabel.Foreground = Brushes.White;
            }
            else
            {
                toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
                border.Fill = toolTipBorderBrush;
                headerLabel.Foreground = ToolTipFooterForeground;
            }

            toolTip.Placement = PlacementMode.Top;
            toolTip.Content = headerGrid;
            toolTip.VerticalOffset = 4;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Shortcut for the full overload: Bottom placement, the given offset, and no help link.
        /// </summary>
        public void SetToolTipOld(FrameworkElement control, string title, string body, int offset = 4)
        {
            this.SetToolTipOld(control, title, body, PlacementMode.Bottom, offset, null);
        }

        /// <summary>
        /// Title and body with an optional help section. A null url omits both the separator and
        /// the link; any other value, even an empty string, adds them.
        /// </summary>
        public void SetToolTipOld(FrameworkElement control, string title, string body, 
            PlacementMode placement, int verticalOffset, string url)
        {
            var titleTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(1, 2, 2, 2),
                FontWeight = FontWeights.SemiBold,
                TextWrapping = TextWrapping.Wrap,
                Text = title
            };

            var leftMarginValue = Stimulsoft.Controls.SL.StiWindowInternalHelper.Options.IsOffice2013Theme ? 1.0 : 5.0;
            var bodyTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(leftMarginValue, 2, 1, 2),
                TextAlignment = TextAlignment.Left,
                MaxWidth = 264,
                TextWrapping = TextWrapping.Wrap,
                Text = body
            };

            var panel = new StackPanel();
            panel.Children.Add(titleTextBlock);
            panel.Children.Add(bodyTextBlock);

            if (url != null)
            {
                #region Header
                var headerIcon = new Image
                {
                    IsHitTestVisible = false,
                    Stretch = System.Windows.Media.Stretch.None,
                    Source = helpImage
                };

                // Unlike the other link labels, this one sets no hand cursor, but clicks still
                // reach the shared handler.
                var headerLabel = new TextBlock
                {
                    Tag = url,
                    Text = Stimulsoft.Base.Localization.StiLocalization.Get("HelpDesigner", "TellMeMore"),
                    VerticalAlignment = VerticalAlignment.Center,
                    FontWeight = FontWeights.Bold,
                    Foreground = ToolTipFooterForeground,
                    Margin = new Thickness(6, 0, 0, 0)
                };
                headerLabel.MouseLeftButtonDown += new MouseButtonEventHandler(labelFooterMouseLeftButtonDown);

                var headerPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new Thickness(0, 4, 0, 0)
                };
                headerPanel.Children.Add(headerIcon);
                headerPanel.Children.Add(headerLabel);

                var border = new Rectangle
                {
                    IsHitTestVisible = false,
                    Height = 1,
                    Margin = new Thickness(-8, 0, -8, 0),
                    Fill = toolTipBorderBrush
                };
                #endregion

                panel.Children.Add(border);
                panel.Children.Add(headerPanel);
            }

            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, true);
            toolTip.Placement = placement;

            // The offset sign follows the placement, so the gap grows away from the control. For
            // example, verticalOffset 4 gives +4 for Bottom and -4 for Top, and any other
            // placement keeps the tooltip's own default.
            if (placement == PlacementMode.Bottom)
                toolTip.VerticalOffset = verticalOffset;
            else if (placement == PlacementMode.Top)
                toolTip.VerticalOffset = -verticalOffset;

            toolTip.Content = panel;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Body-only tooltip without a title or link. The tooltip is built with false as its second
        /// argument, unlike the link-bearing variants, which pass true.
        /// </summary>
        public void SetToolTipOld(FrameworkElement control, string body, PlacementMode placement = System.Windows.Controls.Primitives.PlacementMode.Bottom)
        {
            var bodyTextBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Margin = new Thickness(2, 1, 1, 1),
                TextAlignment = TextAlignment.Left,
                MaxWidth = 264,
                TextWrapping = TextWrapping.Wrap,
                Text = body
            };

            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, false);
            toolTip.Placement = placement;
            toolTip.Content = bodyTextBlock;

            // A 4-unit gap is applied along the placement direction for Bottom and Right only;
            // other placements keep the default offsets.
            if (placement == PlacementMode.Bottom) toolTip.VerticalOffset = 4;
            else if (placement == PlacementMode.Right) toolTip.HorizontalOffset = 4;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Plainest form: the body string itself is the tooltip content, with no TextBlock,
        /// wrapping or width limit, and the same 4-unit gap rules as the body-only SetToolTipOld.
        /// </summary>
        public void SetSimpleToolTip(FrameworkElement control, string body, 
            PlacementMode placement = PlacementMode.Bottom)
        {
            var toolTip = new Stimulsoft.Controls.SL.StiToolTip(control, false);
            toolTip.Content = body;
            toolTip.Placement = placement;

            if (placement == PlacementMode.Bottom) toolTip.VerticalOffset = 4;
            else if (placement == PlacementMode.Right) toolTip.HorizontalOffset = 4;

            this.AddToolTip(control, toolTip);
        }

        /// <summary>
        /// Shared click handler for every help link. It marks the event handled so the press does
        /// not bubble on to elements beneath the tooltip.
        /// </summary>
        private void labelFooterMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // The sender is always one of the TextBlock labels wired above, and its Tag holds the
            // URL passed to the Set method, or HelpUrl in SetComponentToolTip.
            var label = (TextBlock)sender;
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer((string)label.Tag);
        }
        #endregion
        
        #region ctor
        /// <summary>
        /// Reads the separator brush from the active theme once, so a later theme change does not
        /// reach an existing instance.
        /// </summary>
        public StiToolTipService()
        {
            toolTipBorderBrush = StiThemesHelper.GetBrush("SuperToolTipBorderBrush");
        }

        /// <summary>
        /// Runs once per application domain, before the first use of the class, to set up the
        /// resources that every instance shares.
        /// </summary>
        static StiToolTipService()
        {
            helpImage = new BitmapImage(new Uri("/Stimulsoft.Controls.SL;component/Images/Help.png", UriKind.Relative));
            ToolTipFooterForeground = new SolidColorBrush(Color.FromArgb(255, 51, 102, 153));
        }
        #endregion
    }
}
