/*
 * Applies colors to WPF theme controls by loading a packaged theme XAML into a new
 * ResourceDictionary, overwriting the Color of named SolidColorBrush entries with values from a
 * color collection, table style or dashboard, and merging the result into the target control's
 * resources. Every method follows the same order: BeginInit, set Source, recolor brushes, EndInit,
 * then merge. All methods except LoadViewerTheme clear the control's merged dictionaries first, so
 * each call replaces whatever theme was merged before. LoadViewerTheme instead removes only the
 * dictionaries that StiWpfV3ThemeHelper does not recognize as current, and keeps those it does.
 * The helpers share no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Helpers
{
    internal static class StiWpfThemeControlsHelper
    {
        /// <summary>
        /// themeName picks the XAML file under the assembly's Themes folder, so it must match a
        /// packaged file name without the extension. Each key looked up here must exist in that
        /// file as a SolidColorBrush. A missing key gives null and the .Color assignment throws; an
        /// entry of another type makes the cast throw.
        /// </summary>
        public static void LoadTheme(FrameworkElement control, StiControlColorCollection colors, string themeName)
        {
            ResourceDictionary dct = new ResourceDictionary();
            dct.BeginInit();
            dct.Source = new Uri("/Stimulsoft.Dashboard.Viewer.Wpf;component/Themes/" + themeName + ".xaml", UriKind.RelativeOrAbsolute);

            // When colors is null, no brush is touched, so the control gets the colors defined in
            // the XAML file unchanged.
            if (colors != null)
            {
                ((SolidColorBrush)dct["StiOneTreeViewItem_Fill"]).Color = colors.BackColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_Foreground"]).Color = colors.ForeColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_GlyphColor_Fill"]).Color = colors.GlyphColor.ToWpfColor();

                ((SolidColorBrush)dct["StiOneTreeViewItem_Fill_Selected"]).Color = colors.SelectedBackColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_Foreground_Selected"]).Color = colors.SelectedForeColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_GlyphColor_Fill_Selected"]).Color = colors.SelectedGlyphColor.ToWpfColor();

                ((SolidColorBrush)dct["StiOneTreeViewItem_Fill_MO"]).Color = colors.HotBackColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_Foreground_MO"]).Color = colors.HotForeColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_GlyphColor_Fill_MO"]).Color = colors.HotGlyphColor.ToWpfColor();

                ((SolidColorBrush)dct["StiOneTreeViewItem_Fill_IsSelectedMO"]).Color = colors.HotSelectedBackColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_Foreground_SelectedMO"]).Color = colors.HotSelectedForeColor.ToWpfColor();
                ((SolidColorBrush)dct["StiOneTreeViewItem_GlyphColor_Fill_SelectedMO"]).Color = colors.HotSelectedGlyphColor.ToWpfColor();

                ((SolidColorBrush)dct["StiOneTreeViewItem_Separator_Fill"]).Color = colors.SeparatorColor.ToWpfColor();
            }

            dct.EndInit();
            // Clearing first leaves exactly one merged dictionary, so repeated calls do not pile
            // up themes.
            control.Resources.MergedDictionaries.Clear();
            control.Resources.MergedDictionaries.Add(dct);
        }

        /// <summary>
        /// The table style is not null-checked, so a null style throws at the first brush
        /// assignment. Only four brushes are recolored; other keys in the XAML keep their defaults.
        /// </summary>
        public static void LoadTableTheme(FrameworkElement control, StiTableElementStyle style, string themeName)
        {
            ResourceDictionary dct = new ResourceDictionary();
            dct.BeginInit();
            dct.Source = new Uri("/Stimulsoft.Dashboard.Viewer.Wpf;component/Themes/" + themeName + ".xaml", UriKind.RelativeOrAbsolute);

            ((SolidColorBrush)dct["HeaderBackColor"]).Color = style.HeaderBackColor.ToWpfColor();
            ((SolidColorBrush)dct["HotHeaderBackColor"]).Color = style.HotHeaderBackColor.ToWpfColor();
            ((SolidColorBrush)dct["HeaderForeColor"]).Color = style.HeaderForeColor.ToWpfColor();
            ((SolidColorBrush)dct["LineColor"]).Color = style.LineColor.ToWpfColor();

            dct.EndInit();
            control.Resources.MergedDictionaries.Clear();
            control.Resources.MergedDictionaries.Add(dct);
        }

        public static void LoadElementActionsTheme(FrameworkElement control, IStiElement element)
        {
            // The colors come from the element itself, unlike LoadDashboardActionsTheme, which
            // takes a color collection from the caller.
            var colors = StiControlColorCollection.GetActionColors(element);

            ResourceDictionary dct = new ResourceDictionary();
            dct.BeginInit();
            dct.Source = new Uri("/Stimulsoft.Dashboard.Viewer.Wpf;component/Themes/ElementActionsTheme.xaml", UriKind.RelativeOrAbsolute);

            // The four context-menu colors are fixed hex strings picked only by IsDarkMode; they
            // do not depend on the element's own colors.
            var backContextMenu = colors.IsDarkMode ? "2b2b2b" : "ffffff";
            var borderContextMenu = colors.IsDarkMode ? "a0a0a0" : "aaaaaa";
            var selectBackgroundContextMenu = colors.IsDarkMode ? "414141" : "e2e2e2";
            var foreMenu = colors.IsDarkMode ? "f8f8f8" : "333333";
            // The normal, mouse-over and pressed fills come from GetBackColor with the argument
            // pairs (false, false), (false, true) and (true, true).
            var back = colors.GetBackColor(false, false);
            var backOver = colors.GetBackColor(false, true);
            var backPress = colors.GetBackColor(true, true);

            // In light mode the pressed fill from the collection is discarded and replaced with a
            // fixed gray, so only dark mode uses the collection's pressed color.
            if (!colors.IsDarkMode)
            {
                backPress = StiColor.Get("bbbbbb");
            }

            ((SolidColorBrush)dct["ContextMenuBackground"]).Color = StiColor.Get(backContextMenu).ToWpfColor();
            ((SolidColorBrush)dct["ContextMenuBorderBrush"]).Color = StiColor.Get(borderContextMenu).ToWpfColor();
            ((SolidColorBrush)dct["MenuItemForeground"]).Color = StiColor.Get(foreMenu).ToWpfColor();
            ((SolidColorBrush)dct["MenuItemBackgroundSelected"]).Color = StiColor.Get(selectBackgroundContextMenu).ToWpfColor();
            ((SolidColorBrush)dct["ActionButton_Fill_Normal"]).Color = back.ToWpfColor();
            ((SolidColorBrush)dct["ActionButton_Fill_MouseOver"]).Color = backOver.ToWpfColor();
            ((SolidColorBrush)dct["ActionButton_Fill_Pressed"]).Color = backPress.ToWpfColor();

            dct.EndInit();
            control.Resources.MergedDictionaries.Clear();
            control.Resources.MergedDictionaries.Add(dct);
        }

        /// <summary>
        /// Uses the same recoloring steps and light-mode override as LoadElementActionsTheme, but
        /// with a caller-supplied collection and a different XAML file. A null collection throws at
        /// the IsDarkMode read.
        /// </summary>
        public static void LoadDashboardActionsTheme(FrameworkElement control, StiControlColorCollection colors)
        {
            ResourceDictionary dct = new ResourceDictionary();
            dct.BeginInit();
            dct.Source = new Uri("/Stimulsoft.Dashboard.Viewer.Wpf;component/Themes/DashboardActionsTheme.xaml", UriKind.RelativeOrAbsolute);

            var backContextMenu = colors.IsDarkMode ? "2b2b2b" : "ffffff";
            var borderContextMenu = colors.IsDarkMode ? "a0a0a0" : "aaaaaa";
            var selectBackgroundContextMenu = colors.IsDarkMode ? "414141" : "e2e2e2";
            var foreMenu = colors.IsDarkMode ? "f8f8f8" : "333333";
            var back = colors.GetBackColor(false, false);
            var backOver = colors.GetBackColor(false, true);
            var backPress = colors.GetBackColor(true, true);

            if (!colors.IsDarkMode)
            {
                backPress = StiColor.Get("bbbbbb");
            }

            ((SolidColorBrush)dct["ContextMenuBackground"]).Color = StiColor.Get(backContextMenu).ToWpfColor();
            ((SolidColorBrush)dct["ContextMenuBorderBrush"]).Color = StiColor.Get(borderContextMenu).ToWpfColor();
            ((SolidColorBrush)dct["MenuItemForeground"]).Color = StiColor.Get(foreMenu).ToWpfColor();
            ((SolidColorBrush)dct["MenuItemBackgroundSelected"]).Color = StiColor.Get(selectBackgroundContextMenu).ToWpfColor();
            ((SolidColorBrush)dct["ActionButton_Fill_Normal"]).Color = back.ToWpfColor();
            ((SolidColorBrush)dct["ActionButton_Fill_MouseOver"]).Color = backOver.ToWpfColor();
            ((SolidColorBrush)dct["ActionButton_Fill_Pressed"]).Color = backPress.ToWpfColor();

            dct.EndInit();
            control.Resources.MergedDictionaries.Clear();
            control.Resources.MergedDictionaries.Add(dct);
        }

        /// <summary>
        /// Pressed and Checked both use the (true, false) argument pair for back and fore colors,
        /// so those two states always look the same. CheckedMouseOver uses (true, true).
        /// </summary>
        public static void LoadTabPagesTheme(FrameworkElement control, StiControlColorCollection colors)
        {
            ResourceDictionary dct = new ResourceDictionary();
            dct.BeginInit();
            dct.Source = new Uri("/Stimulsoft.Dashboard.Viewer.Wpf;component/Themes/TabsPageTheme.xaml", UriKind.RelativeOrAbsolute);

            ((SolidColorBrush)dct["BackColor_Normal"]).Color = colors.GetBackColor(false, false).ToWpfColor();
            ((SolidColorBrush)dct["BackColor_MouseOver"]).Color = colors.GetBackColor(false, true).ToWpfColor();
            ((SolidColorBrush)dct["BackColor_Pressed"]).Color = colors.GetBackColor(true, false).ToWpfColor();
            ((SolidColorBrush)dct["BackColor_Checked"]).Color = colors.GetBackColor(true, false).ToWpfColor();
            ((SolidColorBrush)dct["BackColor_CheckedMouseOver"]).Color = colors.GetBackColor(true, true).ToWpfColor();

            ((SolidColorBrush)dct["ForeColor_Normal"]).Color = colors.GetForeColor(false, false).ToWpfColor();
            ((SolidColorBrush)dct["ForeColor_MouseOver"]).Color = colors.GetForeColor(false, true).ToWpfColor();
            ((SolidColorBrush)dct["ForeColor_Pressed"]).Color = colors.GetForeColor(true, false).ToWpfColor();
            ((SolidColorBrush)dct["ForeColor_Checked"]).Color = colors.GetForeColor(true, false).ToWpfColor();
            ((SolidColorBrush)dct["ForeColor_CheckedMouseOver"]).Color = colors.GetForeColor(true, true).ToWpfColor();

            dct.EndInit();
            control.Resources.MergedDictionaries.Clear();
            control.Resources.MergedDictionaries.Add(dct);
        }

        /// <summary>
        /// Only LabelForeground is recolored, using the dashboard-level fore color from
        /// StiDashboardStyleHelper.
        /// </summary>
        public static void LoadViewerTheme(FrameworkElement control, StiDashboard dashboard)
        {
            ResourceDictionary dct = new ResourceDictionary();
            dct.BeginInit();
            dct.Source = new Uri("/Stimulsoft.Dashboard.Viewer.Wpf;component/Themes/ViewerTheme.xaml", UriKind.RelativeOrAbsolute);
            ((SolidColorBrush)dct["LabelForeground"]).Color = StiDashboardStyleHelper.GetForeColor(dashboard).ToWpfColor();
            dct.EndInit();

            // The snapshot lets the loop remove entries from MergedDictionaries; removing while
            // enumerating the live collection would throw InvalidOperationException.
            var mergedDictionaries = control.Resources.MergedDictionaries.ToArray();
            foreach (var md in mergedDictionaries)
            {
                // Dictionaries that IsCurrentDictionary accepts stay merged, so this method keeps
                // the shared V3 theme, unlike the other loaders, which clear everything.
                if (!StiWpfV3ThemeHelper.IsCurrentDictionary(md))
                {
                    control.Resources.MergedDictionaries.Remove(md);
                }
            }
            // Appended last, so WPF lookup, which searches later merged dictionaries first, finds
            // LabelForeground here before any same-named key in the retained dictionaries.
            control.Resources.MergedDictionaries.Add(dct);
        }
    }
}
