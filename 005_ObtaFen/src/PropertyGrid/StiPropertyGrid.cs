#region Usings
using Stimulsoft.Report.PropertyGrid;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Design;
using ObtaFen.Visuals;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    [ContentProperty("Content")]
    internal sealed class StiPropertyGrid : Control, IStiPropertyGrid
    {
        #region Fields
        /// <summary>
        /// Defaults to true, so properties are built unless a caller turns this off.
        /// </summary>
        internal bool IsBuildProperties = true;
        internal bool IsBuildExpressions = false;
        /// <summary>
        /// Set instead of rebuilding when the main grid's properties panel is inactive; the rebuild
        /// is deferred until this flag is acted on.
        /// </summary>
        internal bool UpdatePanel = false;
        private bool isMainPropertyGrid = true;
        private bool isLocalizePropertyGrid = true;
        private readonly StiPropertiesHelper propertiesHelper = new StiPropertiesHelper();
        internal StiDesignerControl designerControl;
        private object[] selectedObjects;
        private object selectedObject;
        private BitmapImage[] cacheImages;

        /// <summary>
        /// PropertyGrid Content DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(StiPropertyGrid), null);

        /// <summary>
        /// Gets or sets Content of the control.
        /// </summary>
        public object Content
        {
            get
            {
                return this.GetValue(ContentProperty);
            }
            set
            {
                this.SetValue(ContentProperty, value);
            }
        }
        #endregion

        #region Constructor
        public StiPropertyGrid(StiDesignerControl designerControl)
        {
            this.designerControl = designerControl;

            // In the designer surface the image cache and theme are skipped, so GetImage must not
            // be called there because cacheImages stays null.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // One slot per enum name, indexed by the enum's int value in GetImage; this assumes
            // the StiPropertyGridImage values run from 0 without gaps.
            this.cacheImages = new BitmapImage[Enum.GetNames(typeof(StiPropertyGridImage)).Count()];
            InitTheme();
        }
        #endregion

        #region StiComponent.Common.IStiPropertyGrid
        /// <summary>
        /// Gets a designer control.
        /// </summary>
        public IStiDesignerBase DesignerControl => designerControl;

        /// <summary>
        /// Gets or sets main status at PropertyGrid. Main PropertyGrid processes expressions and can change Report.
        /// </summary>
        public bool IsMainPropertyGrid
        {
            get
            {
                return isMainPropertyGrid;
            }
            set
            {
                isMainPropertyGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets Array of selected object for PropertyGrid.
        /// </summary>
        public object[] SelectedObjects
        {
            get
            {
                return selectedObjects;
            }
            set
            {
                selectedObjects = value;
                // The main grid skips the costly rebuild while its panel is hidden and only marks
                // it stale; any other grid rebuilds at once.
                if (isMainPropertyGrid && !designerControl.PropertiesPanelService.IsActive)
                    UpdatePanel = true;
                else
                    Build();
            }
        }

        /// <summary>
        /// Gets or sets selected object for PropertyGrid.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return selectedObject;
            }
            set
            {
                selectedObject = value;
                // Goes through the SelectedObjects setter so the single object gets the same
                // deferred or immediate rebuild; a null object becomes a one-element array holding
                // null.
                SelectedObjects = new[] { selectedObject };
            }
        }

        /// <summary>
        /// Gets or sets localization status at PropertyGrid.
        /// By default property is true. If false all localizations must be processed externally.
        /// </summary>
        public bool IsLocalizePropertyGrid
        {
            get
            {
                return isLocalizePropertyGrid;
            }
            set
            {
                isLocalizePropertyGrid = value;
                StiPropertyGridHelper.IsLocalizePropertyGrid = value;
                Build();
            }
        }

        /// <summary>
        /// Gets instance of PropertiesHelper.
        /// </summary>
        public IStiPropertiesHelper PropertiesHelper => propertiesHelper;

        /// <summary>
        /// Gets an image.
        /// </summary>
        /// <param name="id">ID of image.</param>
        public BitmapImage GetImage(StiPropertyGridImage id)
        {
            int idValue = (int)id;
            // Each image is loaded once and then reused, so every control asking for the same id
            // shares one BitmapImage.
            if (cacheImages[idValue] != null)
                return cacheImages[idValue];

            // The pack URI is built from the enum member name, so each image file must be named
            // exactly as its StiPropertyGridImage member with a .png extension.
            var img = new BitmapImage(new Uri("/ObtaFen;component/PropertyGrid/Images/" + id.ToString() + ".png", UriKind.RelativeOrAbsolute));
            cacheImages[idValue] = img;
            return img;
        }

        /// <summary>
        /// Gets an image control.
        /// </summary>
        /// <param name="imageId">ID of image.</param>
        public Image GetImageControl(StiPropertyGridImage imageId)
        {
            return new Image
            {
                Stretch = System.Windows.Media.Stretch.None,
                Source = GetImage(imageId)
            };
        }

        /// <summary>
        /// Refresh the rendering of the PropertyGrid use current selected object.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            // Assigning the same array back is enough to run the setter again, and with it the
            // rebuild or the stale mark.
            var obj = SelectedObjects;
            SelectedObjects = obj;
        }

        /// <summary>
        /// Update report and designer control.
        /// </summary>
        /// <param name="updatePage">Is page need update.</param>
        /// <param name="updateOnlyComponents">Is need redraw only components in current page. If this parameter is true the parameter <i>updatePage</i> ignored.</param>
        /// <param name="updatePropertyGrid">Is refresh property grid.</param>
        public void UpdateReport(bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid, bool updateSelection, bool allowAnimation = false)
        {
            // The report is marked modified even when this is not the main grid or no redraw
            // follows.
            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            // Only the main grid may redraw the designer, rebuild itself or update the selection
            // below.
            if (this.designerControl == null || !this.IsMainPropertyGrid)
			{
				return;
			}
			
            // updateOnlyComponents wins: when it is true updatePage is never looked at.
            if (updateOnlyComponents)
                this.designerControl.SimpleRedraw();
            else if (updatePage)
                this.designerControl.Refresh(allowAnimation);

            if (updatePropertyGrid)
                this.Build();

            if (updateSelection)
                StiCloudUpdater.SimpleUpdateOnlySelection(this.designerControl);
        }

        /// <summary>
        /// Build PropertyGrid for all selected components.
        /// </summary>
		private void Build()
        {
            // Content is cleared first so the helper always starts from an empty grid and never
            // shows old rows next to new ones.
            Content = null;
            StiPropertyGridHelper.BuildPropertyGrid(this);
        }

        /// <summary>
        /// Frees resources.
        /// </summary>
        public void Dispose()
        {
            // After this, GetImage throws because the cache array is gone.
            this.cacheImages = null;
        }
        #endregion

        #region Methods

        internal void InitTheme()
        {
            var dict = new ResourceDictionary
            {
                Source = new Uri("/ObtaFen;component/PropertyGrid/Themes/StiPropertyGridTheme.xaml", UriKind.RelativeOrAbsolute)
            };

            InitResourcesForOffice2013Theme(dict);

            // Clearing first keeps repeated calls from stacking theme dictionaries, so only the
            // latest one holds.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// Copies the button colors of the current Office 2013 theme into the grid's own brushes,
        /// so dict1 must already contain every brush key named here.
        /// </summary>
        internal static void InitResourcesForOffice2013Theme(ResourceDictionary dict1)
        {
            StiThemesHelper.GetOffice2013ThemeInfo(out var theme, out var themeStyle);

            // Remove(0, 10) drops the first ten characters of the theme name; the rest together
            // with themeStyle names the style file, so theme names must keep that prefix length.
            var resourcePackName = $"/Stimulsoft.Report.Wpf;component/Themes/Styles/{themeStyle}{theme.ToString().Remove(0, 10)}.xaml";

            var dict2 = new ResourceDictionary
            {
                Source = new System.Uri(resourcePackName, System.UriKind.RelativeOrAbsolute)
            };

            var names = new[]
            {
                "office15ButtonMOBorderBrush",
                "office15ButtonPRBorderBrush",
                "office15ButtonMouseOver",
                "office15ButtonPressed",
                "office15ButtonChecked"
            };


            // The brushes are changed in place rather than replaced, so anything that already
            // holds these brush objects picks up the new colors.
            foreach (string name in names)
            {
                ((SolidColorBrush)dict1[name]).Color = ((SolidColorBrush)dict2[name]).Color;
            }

            // These two keys hold Color values rather than brushes, so they are cast to Color and
            // then set on the matching dict1 brushes.
            var color1 = (System.Windows.Media.Color)dict2["office15ColorButtonMOBackground"];
            var color2 = (System.Windows.Media.Color)dict2["office15ColorButtonPRBackground"];
            ((SolidColorBrush)dict1["office15ButtonMOBackground"]).Color = color1;
            ((SolidColorBrush)dict1["office15ButtonPRBackground"]).Color = color2;

            dict2 = null;
        }
        #endregion

        #region Events
        public event PropertyGridValueChanged ValueChanged;

        /// <summary>
        /// On change value global.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="oldValue">The old value of property.</param>
        /// <param name="newValue">The new value of property.</param>
        public void OnGlobalChangeValue(string propertyName, object oldValue, object newValue)
        {
            // Unlike OnChangeValue, this also marks the report modified before raising
            // ValueChanged.
            if (this.designerControl != null && this.designerControl.Report != null)
            {               
                this.designerControl.Report.IsModified = true;
            }

            ValueChanged?.Invoke(this, new PropertyGridValueArgs(propertyName, oldValue, newValue));
        }

        /// <summary>
        /// On change value.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="oldValue">The old value of property.</param>
        /// <param name="newValue">The new value of property.</param>
        public void OnChangeValue(string propertyName, object oldValue, object newValue)
        {
            // Raises ValueChanged only; the report's modified flag is left as it is.
            ValueChanged?.Invoke(this, new PropertyGridValueArgs(propertyName, oldValue, newValue));
        }
        #endregion
    }
}
