/*
 * Loads the XAML themes of the account controls and recolors them for the current skin.
 * LoadControlTheme merges one theme file per control ID into a shared
 * StiAccountV2ResourceDictionary, and InitResourcesForOffice2013Theme first copies colors into
 * that file from a skin file. The states and isWin11Support arrays record which files were loaded,
 * so SkinHelper_SkinChanged can rebuild the same set against a new skin. Resources loads a few
 * styles on demand and caches them outside the shared dictionary.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    static internal class StiAccountV2ThemeHelper
    {
        /// <summary>
        /// Both arrays are indexed by the integer value of StiAccountV2ControlID. This assumes
        /// every ID's value is below the member count. states marks IDs already merged, and it is
        /// never reset.
        /// </summary>
        static bool[] states;
        static bool[] isWin11Support;

        static StiAccountV2ThemeHelper()
        {
            var values = Enum.GetValues(typeof(StiAccountV2ControlID));
            states = new bool[values.Length];
            isWin11Support = new bool[values.Length];
            Base.Wpf.StiWpfSkinHelper.SkinChanged += SkinHelper_SkinChanged;
        }

        /// <summary>
        /// currentResourceDictionary holds every merged control theme. styleResourceDictionary
        /// caches the skin file that supplies colors, and it is rebuilt on each skin change.
        /// </summary>
        static StiAccountV2ResourceDictionary currentResourceDictionary = null;
        static ResourceDictionary styleResourceDictionary = null;

        /// <summary>
        /// A repeat call for an ID that is already loaded merges nothing and returns null, and the
        /// mode passed in that later call is ignored.
        /// </summary>
        internal static ResourceDictionary LoadControlTheme(IStiAccountV2Control control, StiAccountV2ThemeMode mode = StiAccountV2ThemeMode.Default)
        {
            var enumValue = control.GetV2ID();
            if (states[(int)enumValue]) return null;

            states[(int)enumValue] = true;
            // Set from the requested mode and the OS; a skin change reloads the _Win11 file whenever
            // this flag is set.
            isWin11Support[(int)enumValue] = mode == StiAccountV2ThemeMode.Win11 && StiOSVersion.IsWindows11();

            // The private StiAccountV2ResourceDictionary type marks the dictionary this helper
            // owns, so the search finds only that one among the application's top-level merged
            // dictionaries. If none is found, a new one is created and added.
            if (currentResourceDictionary == null)
            {
                if (Application.Current != null)
                {
                    foreach (ResourceDictionary rd in Application.Current.Resources.MergedDictionaries)
                    {
                        if (rd is StiAccountV2ResourceDictionary)
                        {
                            currentResourceDictionary = (StiAccountV2ResourceDictionary) rd;
                            break;
                        }
                    }
                    
                    if (currentResourceDictionary == null)
                    {
                        currentResourceDictionary = new StiAccountV2ResourceDictionary();
                        Application.Current.Resources.MergedDictionaries.Add(currentResourceDictionary);
                    }
                }
                else
                {
                    // Without an Application the dictionary is not attached anywhere here.
                    // InitTheme adds it to the resources of individual controls.
                    currentResourceDictionary = new StiAccountV2ResourceDictionary();
                }
            }

            // For example, AccountListView in Win11 mode on Windows 11 gives
            // .../Themes/V2/AccountListView_Win11.xaml, and in any other case
            // .../Themes/V2/AccountListView.xaml.
            string theme = enumValue.ToString();
            if(mode == StiAccountV2ThemeMode.Win11 && StiOSVersion.IsWindows11())
                theme += "_Win11";

            var dict = new ResourceDictionary {
                Source = new System.Uri("/Stimulsoft.Accounts.Wpf;component/Themes/V2/" + theme + ".xaml", System.UriKind.RelativeOrAbsolute)
            };

            InitResourcesForOffice2013Theme(dict);
            currentResourceDictionary.MergedDictionaries.Add(dict);

            return dict;
        }

        /// <summary>
        /// Overwrites the brush colors in dict1 in place with colors from the skin dictionary, and
        /// loads the skin file on first use. The skin file name joins the foreground and background
        /// names, and WinForms mode always uses the Light foreground.
        /// </summary>
        static void InitResourcesForOffice2013Theme(ResourceDictionary dict1)
        {
            if (styleResourceDictionary == null)
            {
                var background = Base.Wpf.StiWpfSkinHelper.CurrentBackground;
                var foreground = Base.Wpf.StiWpfSkinHelper.CurrentForeground;
                if (styleResourceDictionary == null)
                {
                    if (Base.Wpf.StiWpfSkinHelper.IsWinFormsMode) foreground = Base.Wpf.StiSkinForeground.Light;
                    string sourcePath = string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/Skins/{0}{1}.xaml", foreground, background);
                    styleResourceDictionary = new System.Windows.ResourceDictionary
                    {
                        Source = new System.Uri(sourcePath, System.UriKind.RelativeOrAbsolute)
                    };
                }
            }


            // The generic pass takes each skin key that dict1 also defines and whose skin value is
            // a SolidColorBrush, and copies that brush's Color into dict1. dict1's entry must also
            // be a SolidColorBrush, or the cast throws.
            foreach (var key in styleResourceDictionary.Keys)
            {
                if (dict1.Contains(key) && styleResourceDictionary[key] is System.Windows.Media.SolidColorBrush)
                {
                    ((SolidColorBrush)dict1[key]).Color = ((SolidColorBrush)styleResourceDictionary[key]).Color;
                }
            }

            // These skin entries are Color values, not brushes. They must exist in the skin file,
            // or the unboxing cast throws.
            var buttonMoveOverColor = (System.Windows.Media.Color)styleResourceDictionary["office15ColorButtonMOBackground"];
            var buttonPressColor = (System.Windows.Media.Color)styleResourceDictionary["office15ColorButtonPRBackground"];

            if (dict1.Contains("office15ButtonMOBackground")) ((System.Windows.Media.SolidColorBrush)dict1["office15ButtonMOBackground"]).Color = buttonMoveOverColor;
            // Only the first gradient stop takes the mouse-over color, and any further stops keep
            // their XAML values.
            if (dict1.Contains("office15TabItemPressedBackground")) ((LinearGradientBrush)dict1["office15TabItemPressedBackground"]).GradientStops[0].Color = buttonMoveOverColor;
            if (dict1.Contains("office15ToolBarBtnMOBackground")) ((System.Windows.Media.SolidColorBrush)dict1["office15ToolBarBtnMOBackground"]).Color = buttonMoveOverColor;
            if (dict1.Contains("office15ButtonPRBackground")) ((System.Windows.Media.SolidColorBrush)dict1["office15ButtonPRBackground"]).Color = buttonPressColor;
            if (dict1.Contains("office15ToolBarBtnPRBackground")) ((System.Windows.Media.SolidColorBrush)dict1["office15ToolBarBtnPRBackground"]).Color = buttonPressColor;
            if (dict1.Contains("office15AppColor1")) ((System.Windows.Media.SolidColorBrush)dict1["office15AppColor1"]).Color = (System.Windows.Media.Color)styleResourceDictionary["office15AppColor1"];
            if (dict1.Contains("office15AppColor2")) ((System.Windows.Media.SolidColorBrush)dict1["office15AppColor2"]).Color = (System.Windows.Media.Color)styleResourceDictionary["office15AppColor2"];
            if (dict1.Contains("PageBorderActiveColor")) ((System.Windows.Media.SolidColorBrush)dict1["PageBorderActiveColor"]).Color = (System.Windows.Media.Color)styleResourceDictionary["PageBorderActiveColor"];
            if (dict1.Contains("PageBorderInactiveColor")) ((System.Windows.Media.SolidColorBrush)dict1["PageBorderInactiveColor"]).Color = (System.Windows.Media.Color)styleResourceDictionary["PageBorderInactiveColor"];
        }

        /// <summary>
        /// Does nothing when an Application exists, because LoadControlTheme has already placed the
        /// shared dictionary in application resources. Otherwise it adds the shared dictionary,
        /// creating it if needed, to this control's own resources so the control's lookups reach
        /// the themes.
        /// </summary>
        internal static void InitTheme(System.Windows.Controls.Control control)
        {
            if (control == null)
                return;

            if (Application.Current == null)
            {
                if (currentResourceDictionary == null)
                    currentResourceDictionary = new StiAccountV2ResourceDictionary();

                control.Resources.MergedDictionaries.Add(currentResourceDictionary);
            }
        }

        /// <summary>
        /// Clears the shared dictionary, reloads the skin file, and reloads the theme file of every
        /// ID marked in states. The _Win11 file is chosen by the flag stored at first load, not by
        /// a new OS check.
        /// </summary>
        private static void SkinHelper_SkinChanged(object sender, EventArgs e)
        {
            var values = Enum.GetValues(typeof(StiAccountV2ControlID));
            // With no shared dictionary nothing has been merged yet, so dropping the caches is
            // enough, and the next load reads the new skin.
            if (currentResourceDictionary == null)
            {
                styleResourceDictionary = null;
                Resources.Clean();
                return;
            }

            currentResourceDictionary.BeginInit();
            currentResourceDictionary.MergedDictionaries.Clear();

            styleResourceDictionary = null;

            var foreground = Base.Wpf.StiWpfSkinHelper.CurrentForeground;
            var background = Base.Wpf.StiWpfSkinHelper.CurrentBackground;
            if (Base.Wpf.StiWpfSkinHelper.IsWinFormsMode) foreground = Base.Wpf.StiSkinForeground.Light;
            
            // The skin dictionary is built here rather than left null, so
            // InitResourcesForOffice2013Theme in the loop reuses this one instance for every
            // control ID.
            string sourcePath = string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/Skins/{0}{1}.xaml", foreground, background);
            styleResourceDictionary = new System.Windows.ResourceDictionary
            {
                Source = new System.Uri(sourcePath, System.UriKind.RelativeOrAbsolute)
            };

            foreach (StiAccountV2ControlID enumValue in values)
            {
                if (!states[(int)enumValue]) continue;

                var dict = new System.Windows.ResourceDictionary();

                if (isWin11Support[(int)enumValue])
                    dict.Source = new Uri(string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/V2/{0}_Win11.xaml", enumValue), UriKind.RelativeOrAbsolute);
                else
                    dict.Source = new Uri(string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/V2/{0}.xaml", enumValue), UriKind.RelativeOrAbsolute);

                InitResourcesForOffice2013Theme(dict);
                currentResourceDictionary.MergedDictionaries.Add(dict);
            }

            currentResourceDictionary.EndInit();

            // Style caches are reset last, so the getters load with the new skin on their next
            // call.
            Resources.Clean();
        }

        private class StiAccountV2ResourceDictionary : System.Windows.ResourceDictionary
        {
            public StiAccountV2ResourceDictionary() { }
        }

        /// <summary>
        /// Styles here are loaded from their own theme files, recolored by the current skin and
        /// cached in static fields. They are not merged into the shared dictionary.
        /// </summary>
        public static class Resources
        {
            static Style viewerAccountDropDownButtonStyle = null;
            static Style ribbonTabControlAccountDropDownButton2016Style = null;
            static Style cloudPasswordBoxStyle = null;
            static Style ribbonTabControlAccountButton2016Style = null;

            /// <summary>
            /// Clears only the viewer drop-down and ribbon drop-down caches. The password box and
            /// ribbon account button styles stay cached as they were first loaded.
            /// </summary>
            internal static void Clean()
            {
                viewerAccountDropDownButtonStyle = null;
                ribbonTabControlAccountDropDownButton2016Style = null;
            }

            public static Style GetViewerAccountDropDownButtonStyle()
            {
                if (viewerAccountDropDownButtonStyle == null)
                {
                    var rd = new ResourceDictionary
                    {
                        Source = new System.Uri(string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/V2/{0}.xaml", StiAccountV2ControlID.ViewerAccountDropDownButtonStyle), System.UriKind.RelativeOrAbsolute)
                    };
                    InitResourcesForOffice2013Theme(rd);
                    // as gives null when the key is missing or holds no Style. A null result
                    // leaves the cache empty, so the next call loads the file again.
                    viewerAccountDropDownButtonStyle = rd["ViewerAccountDropDownButtonStyle"] as Style;
                }
                return viewerAccountDropDownButtonStyle;
            }

            public static Style GetRibbonTabControlAccountDropDownButton2016Style()
            {
                if (ribbonTabControlAccountDropDownButton2016Style == null)
                {
                    // The _Win11 file is picked by the OS check alone, with no theme mode
                    // involved, and the account button getter below chooses the same way.
                    string theme = StiOSVersion.IsWindows11() ? "_Win11" : "";
                    var rd = new ResourceDictionary
                    {
                        Source = new System.Uri(string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/V2/{0}{1}.xaml", StiAccountV2ControlID.RibbonTabControlAccountDropDownButton2016Style, theme), System.UriKind.RelativeOrAbsolute)
                    };
                    InitResourcesForOffice2013Theme(rd);
                    ribbonTabControlAccountDropDownButton2016Style = rd["RibbonTabControlAccountDropDownButton2016Style"] as Style;
                }
                return ribbonTabControlAccountDropDownButton2016Style;
            }

            public static Style GetCloudPasswordBoxStyle()
            {
                if (cloudPasswordBoxStyle == null)
                {
                    var rd = new ResourceDictionary
                    {
                        Source = new System.Uri(string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/V2/{0}.xaml", StiAccountV2ControlID.CloudPasswordBoxStyle), System.UriKind.RelativeOrAbsolute)
                    };
                    InitResourcesForOffice2013Theme(rd);
                    cloudPasswordBoxStyle = rd["CloudPasswordBoxStyle"] as Style;
                }
                return cloudPasswordBoxStyle;
            }

            public static Style GetRibbonTabControlAccountButton2016Style()
            {
                if (ribbonTabControlAccountButton2016Style == null)
                {
                    string theme = StiOSVersion.IsWindows11() ? "_Win11" : "";
                    var rd = new ResourceDictionary
                    {
                        Source = new System.Uri(string.Format("/Stimulsoft.Accounts.Wpf;component/Themes/V2/{0}{1}.xaml", StiAccountV2ControlID.RibbonTabControlAccountButton2016Style, theme), System.UriKind.RelativeOrAbsolute)
                    };
                    InitResourcesForOffice2013Theme(rd);
                    ribbonTabControlAccountButton2016Style = rd["RibbonTabControlAccountButton2016Style"] as Style;
                }
                return ribbonTabControlAccountButton2016Style;
            }
        }
    }
}
