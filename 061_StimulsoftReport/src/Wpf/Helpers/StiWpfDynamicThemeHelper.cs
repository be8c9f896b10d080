/*
 * Merges XAML theme dictionaries into the application's resources on demand, loading each control
 * identifier at most once, all beneath one shared root dictionary that is created on first use.
 */
namespace Stimulsoft.Report.Wpf.Helpers {
    using System;
    using System.Windows;

    internal static class StiWpfDynamicThemeHelper {
        #region Fields
        private static bool[] states = null;
        private static ResourceDictionary rootDictionary = null;
        #endregion

        #region Methods
        public static void Load(StiWpfDynamicControlIdent id) {
            var index = (int)id;
            // Indexing by the enum value assumes its members run from 0 to count minus one.
            if (states[index]) return;
            states[index] = true;

            if (rootDictionary == null) {
                rootDictionary = new ResourceDictionary();
                // Requires Application.Current; dictionaries added to this root later become
                // visible to the whole application.
                System.Windows.Application.Current.Resources.MergedDictionaries.Add(rootDictionary);
            }
            var rd = new ResourceDictionary {
                Source = new Uri($"/Stimulsoft.Report.Wpf;component/Themes/Dynamic/{id}.xaml", UriKind.RelativeOrAbsolute)
            };
            rootDictionary.MergedDictionaries.Add(rd);
        }
        #endregion

        #region Constructor
        static StiWpfDynamicThemeHelper() {
            var length = Enum.GetValues(typeof(StiWpfDynamicControlIdent)).Length;
            states = new bool[length];
        }
        #endregion
    }
}
