/*
 * Loads and tracks the XAML theme dictionaries of V3 controls. LoadControlTheme builds one
 * dictionary per StiWpfV3ControlID, from a path named after the ID, the first time that ID is
 * requested. It merges each dictionary into one shared StiV3ResourceDictionary, which is placed in
 * the application resources or kept detached when there is no Application. The states and dicts
 * arrays, indexed by the enum's integer value, record what has been loaded. On
 * ThemeInternalChanged the shared dictionary is emptied, the skin reinitialized and every loaded
 * ID reloaded. Resources offers typed getters for styles, brushes and lazily cached fonts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Media = System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    #region helper

    public static class StiWpfV3ThemeHelper
    {
        /// <summary>
        /// states[i] becomes true once ID i is loaded and is never reset, so a theme change reloads
        /// exactly the IDs used so far.
        /// </summary>
        private static bool[] states;
        /// <summary>
        /// The dictionary last loaded for each ID; an entry is null until that ID is first loaded.
        /// </summary>
        private static ResourceDictionary[] dicts;
        /// <summary>
        /// Shared container into which every per-ID dictionary is merged; it is set up on the first
        /// LoadControlTheme or InitTheme call.
        /// </summary>
        private static StiV3ResourceDictionary currentResourceDictionary;

        static StiWpfV3ThemeHelper()
        {
            // Indexing by (int)id needs every StiWpfV3ControlID value to be below the count of
            // values, that is, numbered from 0 without gaps.
            var enums = Enum.GetValues(typeof(StiWpfV3ControlID));
            states = new bool[enums.Length];
            dicts = new ResourceDictionary[enums.Length];

            // Subscribed once, in the static constructor, for the lifetime of the process.
            Base.Theme.StiUXTheme.ThemeInternalChanged += StiUXTheme_ThemeInternalChanged;
        }

        internal static bool IsCurrentDictionary(ResourceDictionary dict)
        {
            return dict == currentResourceDictionary;
        }

        internal static ResourceDictionary LoadControlTheme(IStiWpfV3Control control)
        {
            return LoadControlTheme(control.GetV3ID());
        }

		internal static ResourceDictionary LoadControlTheme(StiWpfV3ControlID id)
        {
            // A repeat request for the same ID returns the cached dictionary without touching the
            // shared container.
            if(states[(int)id])
            {
                return dicts[(int)id];
            }

            // The flag is set before loading, so if reading the XAML throws, later calls return
            // dicts[id], which is still null.
            states[(int)id] = true;
            // An StiV3ResourceDictionary already merged into the application is reused before a
            // new one is created and added. Without an Application the new container stays
            // detached.
            if (currentResourceDictionary == null)
            {
                if (Application.Current != null)
                {
                    foreach (var current in Application.Current.Resources.MergedDictionaries)
                    {
                        if (current is StiV3ResourceDictionary)
                        {
                            currentResourceDictionary = (StiV3ResourceDictionary)current;
                            break;
                        }
                    }

                    if (currentResourceDictionary == null)
                    {
                        currentResourceDictionary = new StiV3ResourceDictionary();
                        Application.Current.Resources.MergedDictionaries.Add(currentResourceDictionary);
                    }
                }
                else
                {
                    currentResourceDictionary = new StiV3ResourceDictionary();
                }
            }

            var idName = id.ToString();
            // For example, the StiLabel ID resolves to Themes/V3/StiLabel.xaml inside the
            // Stimulsoft.Controls.Wpf assembly.
            var resultDictionary = new ResourceDictionary
            {
                Source = new Uri("/Stimulsoft.Controls.Wpf;component/Themes/V3/" + idName + ".xaml", UriKind.RelativeOrAbsolute)
            };
            
            dicts[(int)id] = resultDictionary;
            // Merging makes the keys resolvable through the shared container, while the Resources
            // getters read the returned dictionary directly.
            currentResourceDictionary.MergedDictionaries.Add(resultDictionary);

            return resultDictionary;
        }

        /// <summary>
        /// Returns null for an ID not yet loaded; this does not trigger a load.
        /// </summary>
        internal static ResourceDictionary GetDictionary(StiWpfV3ControlID id)
        {
            return dicts[(int)id];
        }

        /// <summary>
        /// Only makes sure the shared container exists and is reachable; unlike LoadControlTheme,
        /// it loads no per-ID dictionary. With no Application, the container is merged into this
        /// control's own resources.
        /// </summary>
        public static void InitTheme(Control control)
        {
            if (control == null)
                return;

            if (Application.Current == null)
            {
                if (currentResourceDictionary == null)
                {
                    currentResourceDictionary = new StiV3ResourceDictionary();
                }
                control.Resources.MergedDictionaries.Add(currentResourceDictionary);
                return;
            }
            
            // Rescanned on every call. A container found in the application replaces the current
            // one; when the application holds none, an existing container is kept and is not added
            // to the application.
            foreach (var current in Application.Current.Resources.MergedDictionaries)
            {
                if (current is StiV3ResourceDictionary)
                {
                    currentResourceDictionary = (StiV3ResourceDictionary)current;
                    break;
                }
            }

            if (currentResourceDictionary == null)
            {
                currentResourceDictionary = new StiV3ResourceDictionary();
                Application.Current.Resources.MergedDictionaries.Add(currentResourceDictionary);
            }
        }

        private static void StiUXTheme_ThemeInternalChanged(object sender, EventArgs e)
        {
            var enums = Enum.GetValues(typeof(StiWpfV3ControlID));
            
            // Needs currentResourceDictionary to be set, which holds once LoadControlTheme or
            // InitTheme has run. BeginInit and EndInit bracket the clear and reload.
            currentResourceDictionary.BeginInit();
            currentResourceDictionary.MergedDictionaries.Clear();

            // The skin is reinitialized after clearing and before the dictionaries are rebuilt
            // from their XAML.
            StiThemeSkinV3.Init();

            // A new array, so GetDictionary and the Resources getters return the freshly loaded
            // dictionaries; IDs never loaded stay null.
            dicts = new ResourceDictionary[enums.Length];
            
            foreach (StiWpfV3ControlID id in enums)
            {
                if (states[(int)id])
                {
                    var resultDictionary = new ResourceDictionary
                    {
                        Source = new Uri($"/Stimulsoft.Controls.Wpf;component/Themes/V3/{id}.xaml", UriKind.RelativeOrAbsolute)
                    };

                    dicts[(int)id] = resultDictionary;
                    currentResourceDictionary.MergedDictionaries.Add(resultDictionary);
                }
            }

            currentResourceDictionary.EndInit();

            Resources.Clean();
        }

        /// <summary>
        /// Used as a marker type: an `is` check finds the shared container among the application's
        /// merged dictionaries.
        /// </summary>
        private class StiV3ResourceDictionary : ResourceDictionary
        {
            public StiV3ResourceDictionary()
            {

            }
        }
        
        /// <summary>
        /// Typed access to theme resources. The style and brush getters load their ID's dictionary
        /// on demand, so they work before any control with that ID exists. A missing key gives
        /// null.
        /// </summary>
        public static class Resources
        {
            #region Signature Fonts

            private static Media.FontFamily signatureFontDenistina;
            private static Media.FontFamily signatureFontMADELikesScript;
            private static Media.FontFamily signatureFontTeddyBear;

            #endregion

            #region Stimulsoft Font

            private static Media.FontFamily stimulsoftFontFamily;

            #endregion

            #region Methods

            internal static void Clean()
            {
            }

            public static Style GetScrollViewerStyle()
            {
                var resourceDict = StiWpfV3ThemeHelper.LoadControlTheme(StiWpfV3ControlID.StiScrollViewer);
                return resourceDict["StiScrollViewerStyle"] as Style;
            }

            public static Style GetPasswordBoxStyle()
            {
                var resourceDict = StiWpfV3ThemeHelper.LoadControlTheme(StiWpfV3ControlID.PasswordBoxStyle);
                return resourceDict["StiPasswordBoxStyle"] as Style;
            }

            public static Style GetLoginPasswordBoxStyle()
            {
                var resourceDict = StiWpfV3ThemeHelper.LoadControlTheme(StiWpfV3ControlID.LoginPasswordBoxStyle);
                return resourceDict["StiLoginPasswordBoxStyle"] as Style;
            }

            /// <summary>
            /// The brush of a selected list box item, from the list box item's theme (the drop marks of the
            /// wizards' and scheduler's drag and drop); null where the theme holds none.
            /// </summary>
            public static Media.Brush GetListBoxItemSelected()
            {
                var resourceDict = StiWpfV3ThemeHelper.LoadControlTheme(StiWpfV3ControlID.StiListBoxItem);
                return resourceDict["StiListBoxItemSelectedBrush"] as Media.Brush;
            }

            public static Style DataGridV2CheckBoxCellStyle()
            {
                var resourceDict = StiWpfV3ThemeHelper.LoadControlTheme(StiWpfV3ControlID.StiDataGridV2);
                return resourceDict["StiDataGridV2_CheckBoxCellStyle"] as Style;
            }

            public static Media.Brush GetWindowBrush()
            {
                // Unknown appearances fall back to white. LightGray uses RGB 243,242,241 and Dark
                // uses 51,51,51, each as a new brush per call.
                switch (Base.Theme.StiUXTheme.ActualAppTheme)
                {
                    case Base.Theme.StiAppThemeAppearance.Light: return Media.Brushes.White;
                    case Base.Theme.StiAppThemeAppearance.LightGray: return new Media.SolidColorBrush(Media.Color.FromRgb(243, 242, 241));
                    case Base.Theme.StiAppThemeAppearance.Dark: return new Media.SolidColorBrush(Media.Color.FromRgb(51, 51, 51));

                    default: return Media.Brushes.White;
                }
            }

            /// <summary>
            /// The brush of description texts (the hints beside a page's fields): a mid gray on the light appearances,
            /// a light gray on the dark one.
            /// </summary>
            public static Media.Brush GetDescriptionForeground()
            {
                switch (Base.Theme.StiUXTheme.ActualAppTheme)
                {
                    case Base.Theme.StiAppThemeAppearance.Dark: return new Media.SolidColorBrush(Media.Color.FromRgb(170, 170, 170));

                    default: return new Media.SolidColorBrush(Media.Color.FromRgb(102, 102, 102));
                }
            }

            public static Media.FontFamily GetStimulsoftFontFamily()
            {
                // The font dictionary is built standalone rather than through LoadControlTheme. It
                // is therefore not merged into the shared container and not reloaded on a theme
                // change. If the key is missing, the cache stays null and the load is retried on
                // the next call.
                if (stimulsoftFontFamily == null)
                {
                    var resourceDict = new ResourceDictionary
                    {
                        Source = new Uri($"/Stimulsoft.Controls.Wpf;component/Themes/V3/{StiWpfV3ControlID.Fonts}.xaml", UriKind.RelativeOrAbsolute)
                    };

                    stimulsoftFontFamily = resourceDict["stimulsoftFont"] as Media.FontFamily;
                }
                return stimulsoftFontFamily;
            }

            public static Media.FontFamily GetSignatureFontDenistina()
            {
                // Each signature font getter builds its own dictionary from the same
                // SignatureFonts path on first use, so that file may be parsed up to three times.
                if (signatureFontDenistina == null)
                {
                    var resourceDict = new ResourceDictionary
                    {
                        Source = new Uri($"/Stimulsoft.Controls.Wpf;component/Themes/V3/{StiWpfV3ControlID.SignatureFonts}.xaml", UriKind.RelativeOrAbsolute)
                    };

                    signatureFontDenistina = resourceDict["signatureFontDenistina"] as Media.FontFamily;
                }
                return signatureFontDenistina;
            }

            public static Media.FontFamily GetSignatureFontMADELikesScript()
            {
                if (signatureFontMADELikesScript == null)
                {
                    var resourceDict = new ResourceDictionary
                    {
                        Source = new Uri($"/Stimulsoft.Controls.Wpf;component/Themes/V3/{StiWpfV3ControlID.SignatureFonts}.xaml", UriKind.RelativeOrAbsolute)
                    };

                    signatureFontMADELikesScript = resourceDict["signatureFontMADELikesScript"] as Media.FontFamily;
                }
                return signatureFontMADELikesScript;
            }

            public static Media.FontFamily GetSignatureFontTeddyBear()
            {
                if (signatureFontTeddyBear == null)
                {
                    var resourceDict = new ResourceDictionary
                    {
                        Source = new Uri($"/Stimulsoft.Controls.Wpf;component/Themes/V3/{StiWpfV3ControlID.SignatureFonts}.xaml", UriKind.RelativeOrAbsolute)
                    };

                    signatureFontTeddyBear = resourceDict["signatureFontTeddyBear"] as Media.FontFamily;
                }
                return signatureFontTeddyBear;
            }
            #endregion
        }
    }
    #endregion
}
