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

namespace Stimulsoft.Report.Wpf
{
    public static class StiThemesHelper
    {
        public static event RoutedEventHandler LoadedTheme;

        /// <summary>A theme dictionary marked with its kind (the options window finds the Office 2013 one by its Tag).</summary>
        public class StiResourceDictionary : ResourceDictionary
        {
            public string Tag;
        }

        /// <summary>While set, LoadTheme leaves controls alone (a theme dictionary is being swapped).</summary>
        public static bool SkipLoadingThemeForControls { get; set; }

        /// <summary>The Office 2013 colour scheme and style the designer options keep in the settings (White and Blue when none).</summary>
        public static void GetOffice2013ThemeInfo(out StiOffice2013Theme theme, out StiOffice2013ThemeStyle style)
        {
            StiSettings.Load();
            theme = (StiOffice2013Theme)StiSettings.GetInt("CloudTheme", "Theme", 0);
            style = (StiOffice2013ThemeStyle)StiSettings.GetInt("CloudTheme", "Style", 0);
        }

        public static void SetOffice2013ThemeInfo(StiOffice2013Theme theme, StiOffice2013ThemeStyle style)
        {
            StiSettings.Load();
            StiSettings.Set("CloudTheme", "Theme", (int)theme);
            StiSettings.Set("CloudTheme", "Style", (int)style);
            StiSettings.Save();
        }

        /// <summary>Loads the theme into each window of the application.</summary>
        public static void LoadTheme(Application application)
        {
            foreach (Window window in application.Windows)
            {
                LoadTheme(window);
            }
        }

        /// <summary>
        /// Reapplies the theme to every open window and its visual tree. This does nothing when
        /// theme loading is off.
        /// </summary>
        public static void ApplyCurrentThemeToApplication()
        {
            if (StiOptions.Wpf.LoadTheme)
            {
                foreach (Window window in Application.Current.Windows)
                {
                    LoadThemeToControl(window);
                    ApplyCurrentTheme(window);
                    CheckThemeCustomInterface(window);
                }
            }
        }

        private static void ApplyCurrentTheme(DependencyObject dependencyObject)
        {
            // Depth first walk: a control's theme is replaced before its children are visited.
            int count = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (int index = 0; index < count; index++)
            {
                var child = VisualTreeHelper.GetChild(dependencyObject, index);
                if (child != null)
                {
                    Control control = child as Control;

                    // Non-control children pass null here, which LoadThemeToControl ignores.
                    LoadThemeToControl(control);

                    ApplyCurrentTheme(child);
                    CheckThemeCustomInterface(child);
                }
            }
        }

        private static bool IsThemeResource(ResourceDictionary dict)
        {
            // Matches by file name only, so any dictionary ending with the theme file name counts
            // as the theme, whatever its assembly. This throws if a merged dictionary has no
            // Source.
            return dict.Source.OriginalString.EndsWith("Office2010WhiteTheme.xaml");
        }

        private static void LoadThemeToControl(Control control)
        {
            if (control != null && control.Resources.MergedDictionaries.Count > 0)
            {
                // Only the first theme dictionary is removed and reloaded. The return stops the
                // loop, so indices are not used after RemoveAt.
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
        /// Merges a newly built theme dictionary into the control's resources. Calling it again
        /// adds another copy, because nothing already merged is removed here.
        /// </summary>
        public static void LoadTheme(Control control)
        {
            if (SkipLoadingThemeForControls) return;

            if (StiOptions.Wpf.LoadTheme)
            {
                var resources = new ResourceDictionary();
                resources.Source = new Uri("/Stimulsoft.Report.Xbap;component/Themes/Office2010WhiteTheme.xaml", UriKind.RelativeOrAbsolute);

                var themeInfo = StiOptions.Wpf.GetThemeInfoForCurrentTheme();
                // Colour overrides from the current theme are copied onto the base theme. If the
                // theme file cannot be read, the current theme falls back to the default and the
                // base colours stay.
                if (!string.IsNullOrEmpty(themeInfo.Path))
                {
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

                // Subscribers get the dictionary as sender before it is merged, so they can adjust
                // it first.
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
        /// Copies every key found in the theme dictionary into the default dictionary, but only
        /// where the default already defines that key.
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
        /// Merged dictionaries are visited after the dictionary's own keys, so a merged
        /// dictionary's value overrides an outer value with the same key.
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

        public static Color GetColor(string name, Control control, Color defaultColor)
        {
            object obj = StiThemesHelper.GetResource(name, control);
            if (obj == null) return defaultColor;
            // Throws if the resource exists but is not a Color.
            return (Color)obj;
        }

        /// <summary>
        /// The brush of the application's theme under the name, or null.
        /// </summary>
        public static Brush GetBrush(string name)
        {
            return GetResource(name, Application.Current?.Resources) as Brush;
        }

        public static Brush GetBrush(string name, Control control, Brush defaultBrush)
        {
            var brush = StiThemesHelper.GetResource(name, control) as Brush;
            if (brush == null) return defaultBrush;
            return brush;
        }

        public static object GetResource(string name, Control control)
        {
            if (control == null) return null;
            return GetResource(name, control.Resources);
        }

        /// <summary>
        /// The dictionary's own entry wins; otherwise merged dictionaries are searched depth first
        /// in order, and the first non-null value is returned.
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

        public static void SetResource(string name, object value, Control control)
        {
            if (control == null) return;
            SetResource(name, value, control.Resources);
        }

        /// <summary>
        /// Only keys that already have a value are replaced, so no new keys are added. Every level
        /// that defines the key gets the value, not just the first.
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
}
