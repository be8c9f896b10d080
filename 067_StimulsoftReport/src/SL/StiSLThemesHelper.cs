/*
 * Merges a theme ResourceDictionary into the application resources and looks up colors and brushes
 * from them by key. LoadTheme prefers a configured custom dictionary and adds it only if it is not
 * yet merged. Otherwise it builds, once, a dictionary whose Source is the XAML for the chosen
 * built-in theme.
 */
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.SL
{
	public static class StiSLThemesHelper
	{
        #region Fields
        /// <summary>
        /// Built-in theme dictionary, cached after the first LoadTheme. While it is set, later
        /// calls merge nothing, even if CurrentTheme has since changed.
        /// </summary>
        private static ResourceDictionary dict;
        #endregion

        #region Methods
        public static void LoadTheme()
        {
            if (StiOptions.Silverlight.CustomTheme.UseCustomTheme && StiOptions.Silverlight.CustomTheme.CustomResourceDictionary != null)
            {
                // The Contains check keeps repeated calls from merging the same custom dictionary
                // twice.
                if (!Application.Current.Resources.MergedDictionaries.Contains(StiOptions.Silverlight.CustomTheme.CustomResourceDictionary))
                    Application.Current.Resources.MergedDictionaries.Add(StiOptions.Silverlight.CustomTheme.CustomResourceDictionary);
                return;
            }

            if (dict == null)
            {
                dict = new ResourceDictionary();

                // A theme value with no case here still merges a dictionary that has no Source
                // set.
                switch (StiOptions.Silverlight.Themes.CurrentTheme)
                {
                    case StiSilverlightThemes.Office2010Blue:
                        dict.Source = new System.Uri("/Stimulsoft.Controls.SL;component/Themes/Office2010BlueTheme.xaml", System.UriKind.RelativeOrAbsolute);
                        break;

                    case StiSilverlightThemes.Office2010Silver:
                        dict.Source = new System.Uri("/Stimulsoft.Controls.SL;component/Themes/Office2010SilverTheme.xaml", System.UriKind.RelativeOrAbsolute);
                        break;

                    case StiSilverlightThemes.Office2010Black:
                        dict.Source = new System.Uri("/Stimulsoft.Controls.SL;component/Themes/Office2010BlackTheme.xaml", System.UriKind.RelativeOrAbsolute);
                        break;

                    case StiSilverlightThemes.Office2007Blue:
                        dict.Source = new System.Uri("/Stimulsoft.Controls.SL;component/Themes/Office2007BlueTheme.xaml", System.UriKind.RelativeOrAbsolute);
                        break;

                    case StiSilverlightThemes.Office2007Silver:
                        dict.Source = new System.Uri("/Stimulsoft.Controls.SL;component/Themes/Office2007SilverTheme.xaml", System.UriKind.RelativeOrAbsolute);
                        break;
                }

                Application.Current.Resources.MergedDictionaries.Add(dict);
            }
        }

        public static Color GetColor(string name)
        {
            // Unboxing to Color throws when the key is missing or maps to something else, unlike
            // GetBrush, which returns null in those cases.
            return (Color)GetResource(name, Application.Current.Resources);
        }

        public static Brush GetBrush(string name)
        {
            return GetResource(name, Application.Current.Resources) as Brush;
        }

        public static object GetResource(string name, ResourceDictionary resource)
        {
            // Returns null for a null dictionary or for a key with no value.
            if (resource == null) return null;

            if (resource[name] != null) return resource[name];

            return null;
        }
        #endregion
    }
}
