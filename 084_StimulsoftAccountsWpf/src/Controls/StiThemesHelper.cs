/*
 * Builds the WPF theme resource dictionary, recolours it for an Office 2013 theme and style, and
 * merges it into the application, individual controls or windows. The theme and style come from
 * StiGuiParameters.LoadParameters when it returns an object; otherwise they come from the
 * "CloudTheme" section of StiSettings, defaulting to 0. InitThemes and GetOffice2013ThemeInfo
 * share one cache (currentTheme, currentStyle, isInitOffice2013Style) that is filled once, and
 * LoadTheme(Application) clears the flag so the next read loads the values again. Recolouring
 * loads a style XAML, copies its colours into the same-keyed brushes of the target dictionary,
 * then assigns a fixed set of button, tab and page colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Report;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    public static class StiThemesHelper
    {
        #region StiResourceDictionary
        /// <summary>
        /// Adds a public Tag string to ResourceDictionary; every dictionary created in this class
        /// sets it to "Office2013Theme", except in LoadTheme(Application) when the theme path lacks
        /// that name.
        /// </summary>
        public class StiResourceDictionary : ResourceDictionary
        {
            public string Tag;
        }
        #endregion

        #region Fields
        /// <summary>
        /// When true, LoadThemeControl does its work and GetCurrentStyle always returns Blue.
        /// </summary>
        internal static bool IsWinFormsMode = false;
        private static StiOffice2013Theme currentTheme;
        private static StiOffice2013ThemeStyle currentStyle;
        private static bool isInitOffice2013Style = false;
        /// <summary>
        /// When set, overrides the style read from settings inside InitResourcesForOffice2013Theme;
        /// the theme is still taken from settings.
        /// </summary>
        internal static StiOffice2013ThemeStyle? DefaultStyle = null;

        /// <summary>
        /// Built lazily on the first LoadThemeControl call, then merged as the same instance into
        /// every later control.
        /// </summary>
        private static StiResourceDictionary controlResourceDictionary;
        #endregion

        #region Events
        public static event System.Windows.RoutedEventHandler LoadedTheme;

        internal static event EventHandler LoadedOffice2013Theme
;
        #endregion

        #region Properties
        /// <summary>
        /// Both properties go through InitThemes, so the first read loads settings and later reads
        /// return the cached values.
        /// </summary>
        internal static StiOffice2013Theme CurrentOffice2013Theme
        {
            get
            {
                InitThemes();
                return currentTheme;
            }
        }

        internal static StiOffice2013ThemeStyle CurrentOffice2013Style
        {
            get
            {
                InitThemes();
                return currentStyle;
            }
        }
        #endregion

        #region Methods
        private static void InitThemes()
        {
            // Once set, settings are not read again until LoadTheme(Application) resets the flag.
            // Both branches below end with the flag set.
            if (isInitOffice2013Style) return;

            var guiParams = StiGuiParameters.LoadParameters();
            if (guiParams != null)
            {
                currentTheme = guiParams.Theme;
                currentStyle = guiParams.Style;
                isInitOffice2013Style = true;
            }
            else 
            {
                StiSettings.Load();
                currentTheme = (StiOffice2013Theme)StiSettings.GetInt("CloudTheme", "Theme", 0);
                currentStyle = (StiOffice2013ThemeStyle)StiSettings.GetInt("CloudTheme", "Style", 0);
                // Saves the fallback values so later LoadParameters calls have them.
                StiGuiParameters.SaveThemeAndStyle(currentTheme, currentStyle);
            }

            isInitOffice2013Style = true;
        }

        /// <summary>
        /// Reads settings afresh on every call and returns them, but seeds the shared cache only if
        /// it has not been filled yet.
        /// </summary>
        public static void GetOffice2013ThemeInfo(out StiOffice2013Theme theme, out StiOffice2013ThemeStyle style)
        {
            var guiParams = StiGuiParameters.LoadParameters();
            if (guiParams != null)
            {
                theme = guiParams.Theme;
                style = guiParams.Style;
            }
            else
            {
                StiSettings.Load();
                theme = (StiOffice2013Theme)StiSettings.GetInt("CloudTheme", "Theme", 0);
                style = (StiOffice2013ThemeStyle)StiSettings.GetInt("CloudTheme", "Style", 0);
            }

            if (!isInitOffice2013Style)
            {
                currentTheme = theme;
                currentStyle = style;
                isInitOffice2013Style = true;
            }
        }
        
        internal static void InitResourcesForOffice2013Theme(ResourceDictionary dict1)
        {
            StiOffice2013Theme theme;
            StiOffice2013ThemeStyle style;
            GetOffice2013ThemeInfo(out theme, out style);
            // The nullable value is unboxed here, so only the style changes; the theme still comes
            // from settings.
            if (DefaultStyle != null) style = (StiOffice2013ThemeStyle)DefaultStyle;

            // Appends the theme enum name, minus its first ten characters, to the style enum name
            // to form the XAML file name. String.Remove throws if the theme name is shorter than
            // ten characters.
            string styleName = style.ToString() + theme.ToString().Remove(0, 10);
            string element = "/Stimulsoft.Accounts.Wpf;component/Themes/Styles/" + styleName + ".xaml";
            var dict2 = new ResourceDictionary { Source = new Uri(element, UriKind.RelativeOrAbsolute) };

            // Every SolidColorBrush in the style file recolours the same-keyed brush in dict1 in
            // place. dict1 must hold a SolidColorBrush under each such key, or the cast fails.
            foreach (var key in dict2.Keys)
            {
                if (dict2[key] is SolidColorBrush)
                {
                    ((SolidColorBrush)dict1[key]).Color = ((SolidColorBrush)dict2[key]).Color;
                }
            }

            // The style file stores these entries as Color values, not brushes. A missing key
            // yields null, and unboxing null into Color throws.
            Color mmoColor = (Color)dict2["office15ColorButtonMOBackground"];
            Color presssColor = (Color)dict2["office15ColorButtonPRBackground"];
            ((SolidColorBrush)dict1["office15ButtonMOBackground"]).Color = (Color)dict2["office15ColorButtonMOBackground"];
            ((LinearGradientBrush)dict1["office15TabItemPressedBackground"]).GradientStops[0].Color = mmoColor;
            ((SolidColorBrush)dict1["office15ToolBarBtnMOBackground"]).Color = mmoColor;
            ((SolidColorBrush)dict1["office15ButtonPRBackground"]).Color = presssColor;
            ((SolidColorBrush)dict1["office15ToolBarBtnPRBackground"]).Color = presssColor;

            ((SolidColorBrush)dict1["office15AppColor1"]).Color = (Color)dict2["office15AppColor1"];
            ((SolidColorBrush)dict1["office15AppColor2"]).Color = (Color)dict2["office15AppColor2"];

            ((SolidColorBrush)dict1["PageBorderActiveColor"]).Color = (Color)dict2["PageBorderActiveColor"];
            ((SolidColorBrush)dict1["PageBorderInactiveColor"]).Color = (Color)dict2["PageBorderInactiveColor"];
        }

        internal static StiOffice2013ThemeStyle GetCurrentStyle()
        {
            StiOffice2013Theme theme;
            StiOffice2013ThemeStyle style;
            GetOffice2013ThemeInfo(out theme, out style);

            // The value read from settings is ignored in WinForms mode.
            if (IsWinFormsMode) style = StiOffice2013ThemeStyle.Blue;
            return style;
        }

        public static void ApplyCurrentThemeToApplication()
        {
            // With the option off, open windows are left unchanged.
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

        /// <summary>
        /// Walks the visual tree depth-first. Children that are not Controls reach
        /// LoadThemeToControl as null, which skips them, but their own children are still visited.
        /// </summary>
        private static void ApplyCurrentTheme(DependencyObject dependencyObject)
        {
            int count = VisualTreeHelper.GetChildrenCount(dependencyObject);
            for (int index = 0; index < count; ++index)
            {
                DependencyObject visual = VisualTreeHelper.GetChild(dependencyObject, index);
                if (visual != null)
                {
                    Control control = visual as Control;
                    LoadThemeToControl(control);

                    ApplyCurrentTheme(visual);
                    CheckThemeCustomInterface(visual);
                }
            }
        }

        /// <summary>
        /// Dictionaries without a Source never match, so dictionaries that only set Tag are not
        /// replaced here.
        /// </summary>
        private static bool IsThemeResource(ResourceDictionary dict)
        {
            return dict.Source != null && (dict.Source.OriginalString.EndsWith("/Themes/Theme.xaml") ||
                dict.Source.OriginalString.EndsWith("Office2013Theme.xaml"));
        }

        /// <summary>
        /// Replaces only the first matching theme dictionary with a new unrecoloured one, which
        /// LoadTheme(Control) appends at the end of the list. The break stops the loop from running
        /// on over the list it just changed.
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
                        break;
                    }
                }
            }
        }

        private static void CheckThemeCustomInterface(DependencyObject dependencyObject)
        {
        }

        /// <summary>
        /// Does nothing unless IsWinFormsMode is true.
        /// </summary>
        internal static void LoadThemeControl(Control control)
        {
            if (IsWinFormsMode)
            {
                StiWpfThemeInfo themeInfo = StiOptions.Wpf.GetThemeInfoForCurrentTheme();

                if (controlResourceDictionary == null)
                {
                    controlResourceDictionary = new StiResourceDictionary
                    {
                        Source = new Uri("/Stimulsoft.Accounts.Wpf;component/Themes/Theme.xaml", UriKind.RelativeOrAbsolute),
                        Tag = "Office2013Theme"
                    };

                    // IsWinFormsMode is always true inside this branch, so DefaultStyle becomes
                    // Blue and stays set for later recolouring calls.
                    DefaultStyle = IsWinFormsMode ? StiOffice2013ThemeStyle.Blue : StiOffice2013ThemeStyle.Dark;
                    InitResourcesForOffice2013Theme(controlResourceDictionary);

                    // LoadedTheme is raised only when the shared dictionary is first built.
                    // LoadedOffice2013Theme below is raised on every call.
                    if (LoadedTheme != null) LoadedTheme.Invoke(controlResourceDictionary, new System.Windows.RoutedEventArgs());
                }

                control.Resources.MergedDictionaries.Add(controlResourceDictionary);

                if (LoadedOffice2013Theme != null) LoadedOffice2013Theme(null, EventArgs.Empty);
            }
        }

        public static void LoadTheme(Application app)
        {
            // Clears the cache, so the next CurrentOffice2013Theme or CurrentOffice2013Style read
            // reloads from settings.
            isInitOffice2013Style = false;

            if (StiOptions.Wpf.LoadTheme)
            {
                StiWpfThemeInfo themeInfo = StiOptions.Wpf.GetThemeInfoForCurrentTheme();
                StiResourceDictionary dict = new StiResourceDictionary()
                {
                    Source = new Uri("/Stimulsoft.Accounts.Wpf;component/Themes/Theme.xaml", UriKind.RelativeOrAbsolute)
                };

                // Tag and recolouring apply only when the current theme info points at the Office
                // 2013 theme file.
                if (themeInfo.Path.Contains("Office2013Theme.xaml"))
                {
                    dict.Tag = "Office2013Theme";
                    InitResourcesForOffice2013Theme(dict);
                }

                // Raised before the dictionary is merged into the application, with the dictionary
                // as sender.
                if (LoadedTheme != null) LoadedTheme.Invoke(dict, new System.Windows.RoutedEventArgs());

                app.Resources.MergedDictionaries.Add(dict);

                if (LoadedOffice2013Theme != null) LoadedOffice2013Theme(null, EventArgs.Empty);
            }
            else
            {
                // With theme loading off, the base theme is still merged, but without recolouring
                // or events.
                var dict = new StiResourceDictionary()
                {
                    Tag = "Office2013Theme",
                    Source = new Uri("/Stimulsoft.Accounts.Wpf;component/Themes/Theme.xaml", UriKind.RelativeOrAbsolute)
                };
                app.Resources.MergedDictionaries.Add(dict);
            }

            // Set on both branches.
            StiOptions.Configuration.IsWPF = true;
        }

        /// <summary>
        /// Appends the base theme without recolouring or events. It is also used by
        /// LoadThemeToControl to restore a dictionary it removed.
        /// </summary>
        internal static void LoadTheme(Control control)
        {
            var dict = new StiResourceDictionary()
            {
                Tag = "Office2013Theme",
                Source = new Uri("/Stimulsoft.Accounts.Wpf;component/Themes/Theme.xaml", UriKind.RelativeOrAbsolute)
            };
            control.Resources.MergedDictionaries.Add(dict);

            StiOptions.Configuration.IsWPF = true;
        }
        #endregion

        #region Static helpers methods
        /// <summary>
        /// Returns defaultColor only when nothing is found. A found value that is not a Color makes
        /// the unboxing cast throw.
        /// </summary>
        public static Color GetColor(string name, Control control, Color defaultColor)
        {
            var result = GetResource(name, control);
            if (result == null) return defaultColor;
            else return (Color)result;
        }

        /// <summary>
        /// Returns defaultBrush when nothing is found or when the value found is not a Brush.
        /// </summary>
        public static Brush GetBrush(string name, Control control, Brush defaultBrush)
        {
            var result = GetResource(name, control) as Brush;
            if (result == null) return defaultBrush;
            else return result;
        }

        public static SolidColorBrush GetSolidBrush(string name, Control control, SolidColorBrush defaultBrush)
        {
            var result = GetResource(name, control) as SolidColorBrush;
            if (result == null) return defaultBrush;
            else return result;
        }

        public static object GetResource(string name, Control control)
        {
            if (control == null) return null;
            else return GetResource(name, control.Resources);
        }

        /// <summary>
        /// Checks the dictionary's own indexer first, then searches merged dictionaries recursively
        /// in list order. The first non-null value wins, and null means the key was found nowhere.
        /// </summary>
        public static object GetResource(string name, ResourceDictionary resource)
        {
            if (resource == null) return null;

            var res = resource[name];
            if (res != null) return res;

            foreach (ResourceDictionary dict in resource.MergedDictionaries)
            {
                var dres = GetResource(name, dict);
                if (dres != null) return dres;
            }

            return null;
        }
        #endregion
    }
}
