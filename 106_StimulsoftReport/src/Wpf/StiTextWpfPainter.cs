/*
 * Supplies WPF helpers for report rendering and the designer UI: a holder for text layout
 * settings, theme resource loading, tree view navigation, window lookup, fitting text into a
 * height, spline control points, pixel-snapped drawing and indicator icon images. Text is split by
 * measuring prefixes built from the text settings and keeping the longest prefix whose formatted
 * height fits. Theme loading walks every open window and its visual tree, replaces a merged theme
 * dictionary with a fresh one, and copies the selected theme's values onto the base dictionary
 * before merging it. Shared state is the static LoadedTheme event, the global options read through
 * StiOptions.Wpf, and a lazily cached assembly for embedded icons.
 */
#region usings
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using FontStyle = System.Drawing.FontStyle;
using Color = System.Windows.Media.Color;
using Brush = System.Windows.Media.Brush;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using Control = System.Windows.Controls.Control;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
#endregion

namespace Stimulsoft.Report.Wpf
{
	#region StiTextInfo
    /// <summary>
    /// Mutable bag of text layout settings. The font is kept as a size in WPF units plus four style
    /// flags and a name, so a System.Drawing Font can be rebuilt from it at any time. Defaults are
    /// Arial, size 12, centered both ways, wrapping on and character-ellipsis trimming.
    /// </summary>
    public class StiTextInfo
    {
        #region Properties
        /// <summary>
        /// Stored in WPF device-independent units (1/96 inch), not points; the default 12 reads
        /// back as 9 points through FontSizeInPoints.
        /// </summary>
        private double fontSize = 12;
        public double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                this.fontSize = value;
            }
        }

        /// <summary>
        /// Converts between WPF units and points, since a point is 1/72 inch and a WPF unit 1/96
        /// inch, a ratio of 3:4. For example, FontSize 16 reads as 12 points, and setting 12 points
        /// stores 16.
        /// </summary>
        public double FontSizeInPoints
        {
            get
            {
                return this.FontSize * 3.0 / 4.0;
            }
            set
            {
                this.FontSize = value * 4.0 / 3.0;
            }
        }

        /// <summary>
        /// Has no backing field: the value is assembled from the four bool flags on each read, and
        /// a write splits it back into them.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                FontStyle fontStyle = FontStyle.Regular;
                if (this.FontStyleBold)
                {
                    fontStyle |= FontStyle.Bold;
                }
                if (this.FontStyleItalic)
                {
                    fontStyle |= FontStyle.Italic;
                }
                if (this.FontStyleStrikeout)
                {
                    fontStyle |= FontStyle.Strikeout;
                }
                if (this.FontStyleUnderline)
                {
                    fontStyle |= FontStyle.Underline;
                }
                return fontStyle;
            }
            set
            {
                // Each flag is found by masking its bit, so assigning Regular (0) clears all four
                // flags.
                this.FontStyleBold = ((int)value & (int)FontStyle.Bold) > 0;
                this.FontStyleItalic = ((int)value & (int)FontStyle.Italic) > 0;
                this.FontStyleStrikeout = ((int)value & (int)FontStyle.Strikeout) > 0;
                this.FontStyleUnderline = ((int)value & (int)FontStyle.Underline) > 0;
            }
        }

        /// <summary>
        /// The getter builds a new System.Drawing Font on every call, which the caller then owns.
        /// The setter ignores null and keeps the previous settings; otherwise it copies style,
        /// family name and point size, the size going through the point-to-WPF conversion.
        /// </summary>
        public Font Font
        {
            get
            {
                // This Font constructor takes its size in points, which is why the point value is
                // passed and narrowed to float.
                return new Font(this.FontName, (float)this.FontSizeInPoints, this.FontStyle);
            }
            set
            {
                if (value != null)
                {
                    this.FontStyle = value.Style;
                    this.FontName = value.FontFamily.Name;
                    this.FontSizeInPoints = value.SizeInPoints;
                }
            }
        }

        private string fontName = "Arial";
        public string FontName
        {
            get
            {
                return this.fontName;
            }
            set
            {
                this.fontName = value;
            }
        }

        /// <summary>
        /// Defaults to LeftToRight, the zero value of the enum.
        /// </summary>
        private FlowDirection flowDirection;
        public FlowDirection FlowDirection
        {
            get
            {
                return this.flowDirection;
            }
            set
            {
                this.flowDirection = value;
            }
        }

        private TextTrimming textTrimming = TextTrimming.CharacterEllipsis;
        public TextTrimming TextTrimming
        {
            get
            {
                return this.textTrimming;
            }
            set
            {
                this.textTrimming = value;
            }
        }

        private TextWrapping textWrapping = TextWrapping.Wrap;
        public TextWrapping TextWrapping
        {
            get
            {
                return this.textWrapping;
            }
            set
            {
                this.textWrapping = value;
            }
        }

        private TextAlignment horizontalAlignment = TextAlignment.Center;
        public TextAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }
            set
            {
                this.horizontalAlignment = value;
            }
        }

        private VerticalAlignment verticalAlignment = VerticalAlignment.Center;
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }
            set
            {
                this.verticalAlignment = value;
            }
        }

        private bool fontStyleBold;
        public bool FontStyleBold
        {
            get
            {
                return this.fontStyleBold;
            }
            set
            {
                this.fontStyleBold = value;
            }
        }

        private bool fontStyleItalic;
        public bool FontStyleItalic
        {
            get
            {
                return this.fontStyleItalic;
            }
            set
            {
                this.fontStyleItalic = value;
            }
        }

        private bool fontStyleUnderline;
        public bool FontStyleUnderline
        {
            get
            {
                return this.fontStyleUnderline;
            }
            set
            {
                this.fontStyleUnderline = value;
            }
        }

        private bool fontStyleStrikeout;
        public bool FontStyleStrikeout
        {
            get
            {
                return this.fontStyleStrikeout;
            }
            set
            {
                this.fontStyleStrikeout = value;
            }
        }

        private double angle;
        public double Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
            }
        }

        private string text = string.Empty;
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Starts as Rect.Empty rather than a zero-sized rect, so an area that was never set can be
        /// told apart through IsEmpty.
        /// </summary>
        private Rect rect = Rect.Empty;
        public Rect Rect
        {
            get
            {
                return this.rect;
            }
            set
            {
                this.rect = value;
            }
        }

        /// <summary>
        /// Null until it is assigned or one of the SetColor overloads runs.
        /// </summary>
        private Brush brush;
        public Brush Brush
        {
            get
            {
                return this.brush;
            }
            set
            {
                this.brush = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces Brush with a new SolidColorBrush on every call; an earlier brush is not
        /// changed.
        /// </summary>
        public void SetColor(Color color)
        {
            this.Brush = new SolidColorBrush(color);
        }

        /// <summary>
        /// Same as the WPF overload, after converting the System.Drawing color through
        /// StiColorHelper.
        /// </summary>
        public void SetColor(System.Drawing.Color color)
        {
            this.Brush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(color));
        }
        #endregion
    }
	#endregion

	#region StiThemesHelper
    /// <summary>
    /// Loads theme resource dictionaries into controls and reads or writes single resources through
    /// a dictionary and all of its nested merged dictionaries.
    /// </summary>
    public static class StiThemesHelper
    {
        /// <summary>
        /// Raised with the freshly built theme dictionary as sender, before that dictionary is
        /// merged into the control, so handlers can still change its values.
        /// </summary>
        public static event RoutedEventHandler LoadedTheme;

        /// <summary>
        /// Does nothing when theme loading is turned off in the options; otherwise every window of
        /// the current application is processed in turn.
        /// </summary>
        public static void ApplyCurrentThemeToApplication()
        {
            if (StiOptions.Wpf.LoadTheme)
            {
                foreach (Window window in Application.Current.Windows)
                {
                    // Order per window: reload the window's own theme dictionary, then walk its
                    // visual descendants, then let the window refresh itself if it implements
                    // IStiThemeCustom.
                    LoadThemeToControl(window);
                    ApplyCurrentTheme(window);
                    CheckThemeCustomInterface(window);
                }
            }
        }

        /// <summary>
        /// Depth-first walk of the visual tree. A child's descendants are processed before the
        /// child's own IStiThemeCustom callback runs, so that callback sees already reloaded
        /// descendants. Children that are not Controls arrive as null and are skipped by
        /// LoadThemeToControl, but their descendants are still visited.
        /// </summary>
        private static void ApplyCurrentTheme(DependencyObject dependencyObject)
        {
            int count = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (int index = 0; index < count; index++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, index);
                if (child != null)
                {
                    Control control = child as Control;

                    LoadThemeToControl(control);

                    ApplyCurrentTheme(child);
                    CheckThemeCustomInterface(child);
                }
            }
        }

        /// <summary>
        /// A dictionary counts as the theme dictionary when its Source ends with the base theme's
        /// file name; the folder and assembly part of the URI are ignored.
        /// </summary>
        private static bool IsThemeResource(ResourceDictionary dict)
        {
            return dict.Source.OriginalString.EndsWith("Office2010WhiteTheme.xaml");
        }

        /// <summary>
        /// Reloads only controls that already carry a theme dictionary. The first matching entry is
        /// removed, LoadTheme appends a fresh one, and the method returns, so later matching
        /// entries stay. The new dictionary goes to the end of the merged list, where WPF gives it
        /// precedence over earlier merged dictionaries.
        /// </summary>
        private static void LoadThemeToControl(Control control)
        {
            if (control != null && control.Resources.MergedDictionaries.Count > 0)
            {
                for (int index = 0; index < control.Resources.MergedDictionaries.Count; index++)
                {
                    if (IsThemeResource(control.Resources.MergedDictionaries[index]))
                    {
                        control.Resources.MergedDictionaries.RemoveAt(index);
                        LoadTheme(control);
                        return;
                    }
                }
            }
        }

        private static void CheckThemeCustomInterface(DependencyObject dependencyObject)
        {
            IStiThemeCustom themeControl = dependencyObject as IStiThemeCustom;
            if (themeControl != null)
            {
                themeControl.ApplyCurrentTheme();
            }
        }

        /// <summary>
        /// Builds a new dictionary and merges it into the control. With theme loading on, the base
        /// theme is used, overlaid with the current theme's values when that theme has a path; with
        /// it off, the Default dictionary is used. StiConfig.IsWPF is set on both branches.
        /// </summary>
        public static void LoadTheme(Control control)
        {
            if (StiOptions.Wpf.LoadTheme)
            {
                var resources = new ResourceDictionary();
                resources.Source = new Uri("/Stimulsoft.Report.Xbap;component/Themes/Office2010WhiteTheme.xaml", UriKind.RelativeOrAbsolute);

                var themeInfo = StiOptions.Wpf.GetThemeInfoForCurrentTheme();
                // An empty or null path means the base theme is merged unchanged.
                if (!string.IsNullOrEmpty(themeInfo.Path))
                {
                    // If the theme's dictionary fails with an IOException, the current theme is
                    // reset to the default theme and the base dictionary is still raised and
                    // merged.
                    try
                    {
                        var resourcesColors = new ResourceDictionary();
                        resourcesColors.Source = new Uri(themeInfo.Path, UriKind.RelativeOrAbsolute);
                        StiThemesHelper.ApplyTheme(resources, resourcesColors);
                    }
                    catch (System.IO.IOException)
                    {
                        StiOptions.Wpf.CurrentTheme = StiOptions.Wpf.Themes.DefaultTheme;
                    }
                }

                if (LoadedTheme != null) LoadedTheme(resources, new RoutedEventArgs());
                control.Resources.MergedDictionaries.Add(resources);
            }
            else
            {
                var resources = new ResourceDictionary();
                resources.Source = new Uri("/Stimulsoft.Report.Wpf;component/Themes/Default.xaml", UriKind.RelativeOrAbsolute);
                control.Resources.MergedDictionaries.Add(resources);
            }

            StiConfig.IsWPF = true;
        }

        #region Methods
        /// <summary>
        /// Only keys that already exist with a non-null value somewhere in defaultThemeDictionary
        /// are overwritten, since SetResource never adds keys; extra keys in the applied theme are
        /// dropped.
        /// </summary>
        public static void ApplyTheme(ResourceDictionary defaultThemeDictionary, ResourceDictionary themeDictionaryToApply)
        {
            var values = new System.Collections.Hashtable();

            // Step 1 Fill keys
            FillKeys(themeDictionaryToApply, values);

            // Step 2 Apply Keys to Default ThemeDictionary
            foreach (string key in values.Keys)
            {
                SetResource(key, values[key], defaultThemeDictionary);
            }
        }

        /// <summary>
        /// Collects every key of the dictionary and of its merged dictionaries, recursively. Later
        /// writes win, so for a repeated key a merged dictionary overrides its parent, and a later
        /// merged dictionary overrides an earlier one. Keys are enumerated as strings.
        /// </summary>
        private static void FillKeys(ResourceDictionary dict, System.Collections.Hashtable values)
        {
            foreach (string key in dict.Keys)
            {
                values[key] = dict[key];
            }

            foreach (ResourceDictionary d in dict.MergedDictionaries)
            {
                FillKeys(d, values);
            }
        }

        /// <summary>
        /// The resource is unboxed as a Color, so it must hold a Color; only a missing resource
        /// falls back to defaultColor.
        /// </summary>
        public static Color GetColor(string name, Control control, Color defaultColor)
        {
            object obj = StiThemesHelper.GetResource(name, control);
            if (obj == null) return defaultColor;
            return (Color)obj;
        }

        /// <summary>
        /// Uses an "as" cast, so both a missing resource and one of another type yield
        /// defaultBrush.
        /// </summary>
        public static Brush GetBrush(string name, Control control, Brush defaultBrush)
        {
            var brush = StiThemesHelper.GetResource(name, control) as Brush;
            if (brush == null) return defaultBrush;
            return brush;
        }

        /// <summary>
        /// A null control gives null, the same result as a missing key.
        /// </summary>
        public static object GetResource(string name, Control control)
        {
            if (control == null) return null;
            return GetResource(name, control.Resources);
        }

        /// <summary>
        /// Searches this dictionary first, then its merged dictionaries in list order and
        /// depth-first; the first non-null value is returned. A key stored with a null value counts
        /// as missing.
        /// </summary>
        public static object GetResource(string name, ResourceDictionary resource)
        {
            if (resource == null) return null;
            if (resource[name] != null) return resource[name];
            foreach (ResourceDictionary d in resource.MergedDictionaries)
            {
                var obj = GetResource(name, d);
                if (obj != null) return obj;
            }
            return null;
        }

        /// <summary>
        /// A null control is ignored without error.
        /// </summary>
        public static void SetResource(string name, object value, Control control)
        {
            if (control == null) return;
            SetResource(name, value, control.Resources);
        }

        /// <summary>
        /// Replaces the value wherever the key already holds a non-null value, in this dictionary
        /// and in each nested merged dictionary, so one key present in three places is changed in
        /// all three. A key that exists nowhere is not added.
        /// </summary>
        public static void SetResource(string name, object value, ResourceDictionary resource)
        {
            if (resource == null) return;
            if (resource[name] != null) resource[name] = value;
            foreach (ResourceDictionary d in resource.MergedDictionaries)
            {
                StiThemesHelper.SetResource(name, value, d);
            }
        }
        #endregion
    }
	#endregion

	#region StiTreeViewHelper
    /// <summary>
    /// Searching, selecting and expanding TreeView items by walking their Items collections
    /// recursively.
    /// </summary>
    public static class StiTreeViewHelper
    {
        public static System.Windows.Controls.TreeViewItem GetTreeViewItemUnderMouse(System.Windows.Controls.TreeView treeView)
        {
            return GetTreeViewItemUnderMouse(treeView.Items);
        }

        public static System.Windows.Controls.TreeViewItem GetTreeViewItemUnderMouse(System.Windows.Controls.ItemCollection items)
        {
            // Assumes every item is a TreeViewItem; data-bound items make the cast throw. A parent
            // also reports mouse-over while the mouse is on a child, so the child is sought first.
            foreach (System.Windows.Controls.TreeViewItem node in items)
            {
                if (node.IsMouseOver)
                    return GetTreeViewItemUnderMouse(node.Items) ?? node;

                // Nodes that do not report mouse-over are still searched, so a hovered descendant
                // is found even when an ancestor does not report it.
                var item = GetTreeViewItemUnderMouse(node.Items);
                if (item != null)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Returns the item after this one in depth order without descending into children. When an
        /// item is the last among its siblings, the search climbs to the parent's next sibling.
        /// This returns null at the end of the tree, and for an item that sits under no TreeView in
        /// the logical tree.
        /// </summary>
        public static System.Windows.Controls.TreeViewItem GetNextVisibleItem(System.Windows.Controls.TreeViewItem item)
        {
            // Each pass of the loop either returns the next sibling under a TreeViewItem parent or
            // moves item up one level; it ends once the parent is the TreeView itself. For
            // example, with top-level A (children A1, A2) followed by B: A1 gives A2, while A2 is
            // last, so item becomes A, the loop ends, and B is returned.
            System.Windows.Controls.TreeViewItem parentTreeItem = null;
            System.Windows.Controls.TreeView parentTree = null;
            int num = -1;
            do
            {
                parentTreeItem = item.Parent as System.Windows.Controls.TreeViewItem;
                parentTree = item.Parent as System.Windows.Controls.TreeView;
                if (parentTreeItem == null && parentTree == null)
                    return null;
                if (parentTreeItem != null)
                {
                    // We are in a leaf node
                    num = parentTreeItem.Items.IndexOf(item);
                    if (num == -1 || num == parentTreeItem.Items.Count - 1)
                    {
                        // This item is not found in local siblings (shouldn't happen) or
                        // this item is the last sibling of the local siblings, navigate up for parent's sibling
                        item = parentTreeItem;
                    }
                    else
                    {
                        // than we are in the next item
                        return parentTreeItem.Items[num + 1] as System.Windows.Controls.TreeViewItem;
                    }
                }
            }
            while (parentTree == null);

            // Here item is a top-level item, and its index in the TreeView's own Items decides the
            // result.
            num = parentTree.Items.IndexOf(item);
            if (num == -1 || num == parentTree.Items.Count - 1)
                return null; // This item is the last tree item

            // The "as" cast gives null when the next item is not a TreeViewItem container.
            return parentTree.Items[num + 1] as System.Windows.Controls.TreeViewItem;
        }

        /// <summary>
        /// Pre-order depth-first search; the first match wins. Tags are compared with the object ==
        /// operator, which is reference equality, so a separately boxed value or an equal string
        /// held in a different instance does not match.
        /// </summary>
        public static System.Windows.Controls.TreeViewItem GetNodeByTag(System.Windows.Controls.ItemCollection nodes, object tag)
        {
            foreach (System.Windows.Controls.TreeViewItem node in nodes)
            {
                if (node.Tag == tag)
                    return node;

                var item = GetNodeByTag(node.Items, tag);
                if (item != null)
                    return item;
            }

            return null;
        }
        
        public static System.Windows.Controls.TreeViewItem GetNodeByTag(System.Windows.Controls.TreeView treeView, object tag)
        {
            return GetNodeByTag(treeView.Items, tag);
        }
        /// <summary>
        /// Selects the found node and asks it to scroll into view; when no node carries the tag,
        /// nothing changes.
        /// </summary>
        public static void SelectNodeByTag(System.Windows.Controls.TreeView treeView, object tag)
        {
            var node = GetNodeByTag(treeView, tag);
            if (node != null)
            {
                node.IsSelected = true;
                node.BringIntoView();
            }
        }
        /// <summary>
        /// Sets IsExpanded on every node at every depth, bracketed by BeginInit and EndInit on the
        /// tree.
        /// </summary>
        public static void ExpandAll(System.Windows.Controls.TreeView treeView)
        {
            treeView.BeginInit();
            ExpandAll(treeView.Items);
            treeView.EndInit();
        }

        public static void ExpandAll(System.Windows.Controls.ItemCollection items)
        {
            // Each node is expanded before its children are visited.
            for (int index = 0; index < items.Count; index++)
            {
                System.Windows.Controls.TreeViewItem node = items[index] as System.Windows.Controls.TreeViewItem;

                node.IsExpanded = true;
                ExpandAll(node.Items);
            }
        }

        /// <summary>
        /// Same walk as ExpandAll, clearing IsExpanded on every node at every depth.
        /// </summary>
        public static void CollapseAll(System.Windows.Controls.TreeView treeView)
        {
            treeView.BeginInit();
            CollapseAll(treeView.Items);
            treeView.EndInit();
        }

        public static void CollapseAll(System.Windows.Controls.ItemCollection items)
        {
            foreach (System.Windows.Controls.TreeViewItem node in items)
            {
                node.IsExpanded = false;
                CollapseAll(node.Items);
            }
        }

        /// <summary>
        /// Plain label: with no text before or after, the text shows in a single non-bold
        /// TextBlock.
        /// </summary>
        public static System.Windows.Controls.StackPanel GetNodeContent(string text, string imagePath)
        {
            return GetNodeContent(null, text, null, imagePath);
        }

        /// <summary>
        /// Builds a horizontal StackPanel holding an optional image followed by one TextBlock with
        /// a 2-unit left margin. When textBefore or textAfter is given, the TextBlock gets three
        /// inlines, plain, bold and plain; for example, ("Sum of ", "Total", null) shows "Sum of "
        /// then bold "Total". Otherwise textBold is shown without bold.
        /// </summary>
        public static System.Windows.Controls.StackPanel GetNodeContent(string textBefore, string textBold, string textAfter, string imagePath)
        {
            var nodePan = new System.Windows.Controls.StackPanel();
            nodePan.Orientation = System.Windows.Controls.Orientation.Horizontal;
            if (imagePath != null && imagePath.Length > 0)
            {
                // imagePath is a file name relative to the designer assembly's Dictionary/Images
                // folder; Stretch None shows the image at its own size.
                var bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Dictionary/Images/{0}", imagePath), UriKind.RelativeOrAbsolute));
                var image = new System.Windows.Controls.Image();
                image.Stretch = System.Windows.Media.Stretch.None;
                image.Source = bitmapImage;
                nodePan.Children.Add(image);
            }
            if (textBefore == null && textAfter == null)
            {
                var textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Margin = new Thickness(2, 0, 0, 0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = textBold;

                nodePan.Children.Add(textBlock);
            }
            else
            {
                var textBlock = new System.Windows.Controls.TextBlock();
                textBlock.Margin = new Thickness(2, 0, 0, 0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Inlines.Add(new System.Windows.Documents.Run(textBefore));
                textBlock.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(textBold)));
                textBlock.Inlines.Add(new System.Windows.Documents.Run(textAfter));

                nodePan.Children.Add(textBlock);
            }

            return nodePan;
        }
    }
	#endregion

	#region StiWindowHelper
    public static class StiWindowHelper
    {
        /// <summary>
        /// Type.Name carries no namespace, so LastIndexOf usually returns -1 and Substring(0)
        /// returns the whole name, such as "MainWindow"; a dot inside the name itself would trim
        /// everything up to the last dot.
        /// </summary>
        public static string GetName(System.Windows.Window window)
        {
            string str = window.GetType().Name;
            int indexOfDot = str.LastIndexOf(".", StringComparison.InvariantCulture);
            return str.Substring(indexOfDot + 1);
        }

        public static string GetName(Stimulsoft.Report.Xbap.StiWindow window)
        {
            string str = window.GetType().Name;
            int indexOfDot = str.LastIndexOf(".", StringComparison.InvariantCulture);
            return str.Substring(indexOfDot + 1);
        }

        /// <summary>
        /// Climbs the logical tree, not the visual tree, until it meets a Window. When GetParent
        /// returns null the loop continues once more, and the null check at its top returns null,
        /// so an element with no Window ancestor yields null.
        /// </summary>
        public static System.Windows.Window FindWindow(System.Windows.FrameworkElement element)
        {
            if (element == null)
                return null;

            if (element is System.Windows.Window)
                return element as System.Windows.Window;

            System.Windows.DependencyObject obj = element;
            do
            {
                if (obj == null)
                    return null;

                obj = System.Windows.LogicalTreeHelper.GetParent(obj);                
            }
            while (!(obj is System.Windows.Window));

            return obj as System.Windows.Window;
        }
    }
	#endregion

	#region StiWpfBreakTextHelper
    /// <summary>
    /// Splits a text component's text at a given height: the returned string is the part that fits,
    /// and the ref text receives the remainder.
    /// </summary>
    public class StiWpfBreakTextHelper : IStiWpfBreakTextHelper
    {
        #region IStiWpfBreakTextHelper.BreakText()
        public String BreakText(RectangleD rect, ref String text, StiText textComp)
        {
            // The text settings come from the component for this rectangle; the checks below
            // return an empty string and leave the ref text unchanged when no settings or no text
            // come back.
            var textInfo = StiTextWpfPainter.GetTextInfoFromText(textComp, new Rect(rect.X, rect.Y, rect.Width, rect.Height));
            if (textInfo != null && textInfo.Text != null && textInfo.Text.Length > 0)
            {
                var ft = StiTextHelper.GetFormattedText(textInfo);
                StiTextHelper.SetWrapping(ft, textInfo.TextWrapping);
                // When the whole formatted text fits, all of it is returned and the remainder is
                // empty.
                if (ft.Height <= rect.Height)
                {
                    text = string.Empty;
                    return textInfo.Text;
                }

                // Binary search over prefix length: a prefix of startum characters fits (0 counts
                // as fitting) and one of endum does not, until they are adjacent. With 100
                // characters and a fit up to 37, the probes are 50 (too tall), 25, 37, 43, 40, 38
                // (too tall), ending at startum 37. Each probe overwrites textInfo.Text.
                int startum = 0;
                int endum = textInfo.Text.Length;
                string stringToBreak = textInfo.Text;
                while ((endum - startum) > 1)
                {
                    int size = (startum + endum) / 2;

                    textInfo.Text = stringToBreak.Substring(0, size);
                    var ft2 = StiTextHelper.GetFormattedText(textInfo);
                    StiTextHelper.SetWrapping(ft2, textInfo.TextWrapping);

                    if (ft2.Height > rect.Height)
                        endum = size;
                    else
                        startum = size;
                }
                // endum keeps the fitted length as the fallback. The break then moves left while
                // both characters around it are letters or digits, so no word is split. In "Hello
                // world" fitted at 8, it moves from 8 to 6, returning "Hello " and leaving
                // "world". If it reaches 0, a single word is too long and the hard break at endum
                // is used.
                endum = startum;
                while ((startum > 0) && (char.IsLetterOrDigit(stringToBreak, startum) &&
                    char.IsLetterOrDigit(stringToBreak, startum - 1)))
                {
                    startum--;
                }
                // If not even one character fits, startum and endum are both 0, so an empty string
                // is returned and the whole text becomes the remainder.
                if (startum == 0)
                    startum = endum;
                text = stringToBreak.Substring(startum);
                return stringToBreak.Substring(0, startum);
            }
            return string.Empty;
        }
        #endregion
    }
	#endregion

	#region StiWpfCurveHelper
    /// <summary>
    /// Turns a list of points into a cubic Bezier point sequence through them: point, control,
    /// control, point, and so on.
    /// </summary>
    public static class StiWpfCurveHelper
    {
        #region CardinalSpline
        /// <summary>
        /// Layout is [P0, c0+, c1-, P1, c1+, c2-, P2, ...]. Open curves need at least two points
        /// and give 3n-2 entries; three points give 7. Closed curves give 3n+1 entries, adding a
        /// segment back to P0, and the last entry repeats the first. Tension 1/6 puts each control
        /// a sixth of the chord between the neighbouring points away, the usual Catmull-Rom to
        /// Bezier conversion.
        /// </summary>
        public static PointCollection CardinalSpline(Point[] pts, bool closed)
        {
            double t = 1.0 / 6.0;
            int npts;
            int i;

            if (closed)
                npts = (pts.Length + 1) * 3 - 2;
            else npts = pts.Length * 3 - 2;

            var result = new Point[npts];

            for (i = 0; i < npts; i++)
                result[i] = new Point();

            if (!closed)
            {
                Point p1;
                // The open start gets its outgoing control from P0 and P1 only, as it has no
                // previous point.
                CalcCurveEnd(pts[0], pts[1], t, out p1);
                result[0] = new Point(pts[0].X, pts[0].Y);
                result[1] = p1;
            }

            // Open curves run the inner points P1 to P(n-2); closed curves also include P(n-1),
            // whose next neighbour wraps to P0 through the modulo.
            for (i = 0; i < (pts.Length - (closed ? 1 : 2)); i++)
            {
                Point p1;
                Point p2;
                Point p3 = new Point(pts[i + 1].X, pts[i + 1].Y);

                CalcCurve(new Point[] { new Point(pts[i % pts.Length].X, pts[i % pts.Length].Y), p3, new Point(pts[(i + 2) % pts.Length].X, pts[(i + 2) % pts.Length].Y) }, t, out p1, out p2);

                // Slot 3i+3 holds point i+1, with its incoming control just before it and its
                // outgoing control just after.
                result[3 * i + 2] = p1;
                result[3 * i + 3] = p3;
                result[3 * i + 4] = p2;
            }

            // Closed: P0 is treated like an inner point with neighbours P(n-1) and P1, filling
            // slots 0, 1 and npts-2, and the last slot repeats P0 to close the figure.
            if (closed)
            {
                Point p1;
                Point p2;
                Point p3 = new Point(pts[0].X, pts[0].Y);
                CalcCurve(new Point[] { new Point(pts[pts.Length - 1].X, pts[pts.Length - 1].Y), p3, new Point(pts[1].X, pts[1].Y) }, t, out p1, out p2);

                result[npts - 2] = p1;
                result[0] = p3;
                result[1] = p2;
                result[npts - 1] = result[0];
            }
            else
            {
                Point p1;
                Point p2 = new Point(pts[pts.Length - 1].X, pts[pts.Length - 1].Y);
                // The open end mirrors the start, taking its incoming control from the last two
                // points.
                CalcCurveEnd(p2, new Point(pts[pts.Length - 2].X, pts[pts.Length - 2].Y), t, out p1);

                result[npts - 2] = p1;
                result[npts - 1] = p2;
            }

            return new PointCollection(result);
        }

        /// <summary>
        /// Computes a Cardinal spline through a series of points. 
        /// </summary>
        public static PointCollection CardinalSpline(System.Drawing.PointF[] pts, bool closed)
        {
            // Same construction as the Point overload, with each float PointF widened to a
            // double-precision WPF Point as it is read.
            double t = 1.0 / 6.0;
            int npts;
            int i;

            if (closed)
                npts = (pts.Length + 1) * 3 - 2;
            else npts = pts.Length * 3 - 2;

            var result = new Point[npts];

            for (i = 0; i < npts; i++)
                result[i] = new Point();

            if (!closed)
            {
                Point p1;
                var p2 = new Point(pts[0].X, pts[0].Y);
                CalcCurveEnd(p2, new Point(pts[1].X, pts[1].Y), t, out p1);
                result[0] = p2;
                result[1] = p1;
            }

            for (i = 0; i < (pts.Length - (closed ? 1 : 2)); i++)
            {
                Point p1;
                Point p2;
                Point p3 = new Point(pts[i + 1].X, pts[i + 1].Y);

                CalcCurve(new Point[] { new Point(pts[i % pts.Length].X, pts[i % pts.Length].Y), p3, new Point(pts[(i + 2) % pts.Length].X, pts[(i + 2) % pts.Length].Y) }, t, out p1, out p2);

                result[3 * i + 2] = p1;
                result[3 * i + 3] = p3;
                result[3 * i + 4] = p2;
            }

            if (closed)
            {
                Point p1;
                Point p2;
                var p3 = new Point(pts[0].X, pts[0].Y);
                CalcCurve(new Point[] { new Point(pts[pts.Length - 1].X, pts[pts.Length - 1].Y), p3, new Point(pts[1].X, pts[1].Y) }, t, out p1, out p2);

                result[npts - 2] = p1;
                result[0] = p3;
                result[1] = p2;
                result[npts - 1] = result[0];
            }
            else
            {
                Point p1;
                Point p2 = new Point(pts[pts.Length - 1].X, pts[pts.Length - 1].Y);
                CalcCurveEnd(p2, new Point(pts[pts.Length - 2].X, pts[pts.Length - 2].Y), t, out p1);

                result[npts - 2] = p1;
                result[npts - 1] = p2;
            }

            return new PointCollection(result);
        }

        /// <summary>
        /// Computes control points for the end-points, given the second point from the end.
        /// </summary>
        private static void CalcCurveEnd(Point end, Point adj, double tension, out Point p1)
        {
            // Places the control a fraction tension of the way from end toward adj. With end
            // (0,0), adj (6,12) and tension 1/6, p1 is (1,2).
            p1 = new Point(tension * (adj.X - end.X) + end.X,
                tension * (adj.Y - end.Y) + end.Y);
        }

        /// <summary>
        /// Computes control points given three points in a succession.
        /// </summary>
        private static void CalcCurve(Point[] pts, double tenstion, out Point p1, out Point p2)
        {
            // Both controls lie on a line through the middle point parallel to the chord from the
            // first to the third point, offset by tension times that chord either way. With (0,0),
            // (3,3), (6,0) and tension 1/6, the chord is (6,0), p1 is (2,3) and p2 is (4,3).
            double xa = pts[2].X - pts[0].X;
            double ya = pts[2].Y - pts[0].Y;

            p1 = new Point(pts[1].X - tenstion * xa, pts[1].Y - tenstion * ya);
            p2 = new Point(pts[1].X + tenstion * xa, pts[1].Y + tenstion * ya);
        }
        #endregion
    }
	#endregion

	#region StiWpfDrawing
    /// <summary>
    /// Each drawing call is wrapped in a GuidelineSet so WPF snaps the shape's edges to device
    /// pixels. Every method pushes exactly one set and pops it after drawing, keeping the
    /// DrawingContext stack balanced.
    /// </summary>
    public class StiWpfDrawing
    {
        public static void DrawRectangle(DrawingContext dc, Brush brush, Pen pen, System.Windows.Rect rect)
        {
            // A pen's stroke is centred on the geometry edge, so guidelines are shifted by half
            // the pen thickness: a 1-unit pen at x = 10 gives a guideline at 10.5. Without a pen
            // the offset is 0.
            var constant = pen != null ? pen.Thickness / 2 : 0;
            var guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(rect.Left + constant);
            guidelineSet.GuidelinesX.Add(rect.Right + constant);
            guidelineSet.GuidelinesY.Add(rect.Top + constant);
            guidelineSet.GuidelinesY.Add(rect.Bottom + constant);

            dc.PushGuidelineSet(guidelineSet);
            dc.DrawRectangle(brush, pen, rect);
            dc.Pop();
        }

        public static void DrawRoundedRectangle(DrawingContext dc, Brush brush, Pen pen, System.Windows.Rect rect, double radiusX, double radiusY)
        {
            var constant = pen != null ? pen.Thickness / 2 : 0;
            var guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(rect.Left + constant);
            guidelineSet.GuidelinesX.Add(rect.Right + constant);
            guidelineSet.GuidelinesY.Add(rect.Top + constant);
            guidelineSet.GuidelinesY.Add(rect.Bottom + constant);

            dc.PushGuidelineSet(guidelineSet);
            dc.DrawRoundedRectangle(brush, pen, rect, radiusX, radiusY);
            dc.Pop();
        }

        /// <summary>
        /// The three points only place the guidelines; the shape drawn is pathGeometry, so the
        /// points must match its corners.
        /// </summary>
        public static void DrawTriangle(DrawingContext dc, Brush brush, Pen pen, PathGeometry pathGeometry, Point point1, Point point2, Point point3)
        {
            var constant = pen != null ? pen.Thickness / 2 : 0;
            var guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(point1.X + constant);
            guidelineSet.GuidelinesY.Add(point1.Y + constant);
            guidelineSet.GuidelinesX.Add(point2.X + constant);
            guidelineSet.GuidelinesY.Add(point2.Y + constant);
            guidelineSet.GuidelinesX.Add(point3.X + constant);
            guidelineSet.GuidelinesY.Add(point3.Y + constant);

            dc.PushGuidelineSet(guidelineSet);
            dc.DrawGeometry(brush, pen, pathGeometry);            
            dc.Pop();
        }

        /// <summary>
        /// Convenience overload that packs the coordinates into points.
        /// </summary>
        public static void DrawLine(DrawingContext dc, Pen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
        }

        public static void DrawLine(DrawingContext dc, Pen pen, Point point1, Point point2)
        {
            var constant = pen != null ? pen.Thickness / 2 : 0;
            var guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(point1.X + constant);
            guidelineSet.GuidelinesY.Add(point1.Y + constant);
            guidelineSet.GuidelinesX.Add(point2.X + constant);
            guidelineSet.GuidelinesY.Add(point2.Y + constant);

            dc.PushGuidelineSet(guidelineSet);
            dc.DrawLine(pen, point1, point2); 
            dc.Pop();
        }

        /// <summary>
        /// No pen is involved, so the guidelines sit on the exact image bounds.
        /// </summary>
        public static void DrawImage(DrawingContext dc, ImageSource imageSource, System.Windows.Rect rect)
        {
            var guidelineSet = new GuidelineSet();
            guidelineSet.GuidelinesX.Add(rect.Left);
            guidelineSet.GuidelinesX.Add(rect.Right);
            guidelineSet.GuidelinesY.Add(rect.Top);
            guidelineSet.GuidelinesY.Add(rect.Bottom);

            dc.PushGuidelineSet(guidelineSet);
            dc.DrawImage(imageSource, rect);
            dc.Pop();
        }
    }
	#endregion

	#region StiWpfIconSetHelper
    /// <summary>
    /// Builds WPF images for indicator icon sets from PNG resources embedded in the report
    /// assembly.
    /// </summary>
    public static class StiWpfIconSetHelper
    {
        /// <summary>
        /// Assembly holding the icon resources, resolved on first use by InitAssembly and then
        /// reused.
        /// </summary>
        private static System.Reflection.Assembly assembly;

        /// <summary>
        /// The result has one entry per icon in the set, in the same order; StiIcon.None entries
        /// stay null.
        /// </summary>
        public static System.Windows.Controls.Image[] GetIcons(StiIconSet iconSet)
        {
            var icons = Stimulsoft.Report.Components.StiIconSetHelper.GetIconSet(iconSet);
            var imageSets = new System.Windows.Controls.Image[icons.Length];

            int index = 0;
            foreach (StiIcon icon in icons)
            {
                imageSets[index] = GetImage(icon);
                index++;
            }

            return imageSets;
        }

        public static System.Windows.Controls.Image GetImage(StiIcon icon)
        {
            // StiIcon.None gives null instead of an Image; any other icon is shown at a fixed 18
            // by 18 size.
            if (icon == StiIcon.None) return null;
            return new System.Windows.Controls.Image()
            {
                Source = GetImageSource(icon.ToString()),
                Width = 18,
                Height = 18
            };
        }

        /// <summary>
        /// The manifest resource name is built from the enum value's name, so each StiIcon member
        /// must have a PNG of that name. The resource is read into a System.Drawing Bitmap and
        /// converted to a WPF bitmap.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource GetImageSource(StiIcon icon)
        {
            if (assembly == null)
                InitAssembly();

            var stream = assembly.GetManifestResourceStream(string.Format("Stimulsoft.Report.Components.Indicators.Images.{0}.png", icon.ToString()));
            var imageReport = new System.Drawing.Bitmap(stream);
            return StiImageHelper.GetWpfBitmapImageFromImage(imageReport);
        }

        /// <summary>
        /// Same lookup as the public overload, keyed by an already formatted icon name.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource GetImageSource(string name)
        {            
            if (assembly == null)
                InitAssembly();

            var stream = assembly.GetManifestResourceStream(string.Format("Stimulsoft.Report.Components.Indicators.Images.{0}.png", name));
            var imageReport = new System.Drawing.Bitmap(stream);
            return StiImageHelper.GetWpfBitmapImageFromImage(imageReport);
        }

        /// <summary>
        /// The assembly that defines StiReport is the one searched for the icon resources.
        /// </summary>
        private static void InitAssembly()
        {
            Type type = typeof(StiReport);
            assembly = type.Assembly;
        }

    }
	#endregion
}
