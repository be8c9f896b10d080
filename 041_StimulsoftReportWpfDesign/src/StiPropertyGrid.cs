/*
 * Hosts the designer's property grid as a WPF control that turns the selected objects into a tree
 * of StiItem rows and keeps its view modes in user settings. Setting SelectedObjects runs
 * OnSelectedObjectsChanged, which builds a StiPropertyCollection and publishes its Items through
 * Properties. RefreshPropertyGrid forces that rebuild by clearing and then restoring the
 * selection. OnPropertyChanged keeps the two mode pairs, categorized/alphabetical and
 * properties/events, opposite to each other and saves them, guarded by the shared locked flag. A
 * settings button placed in the template's toolbar, and an optional right-click menu, switch
 * localization and the property level, and both end in a rebuild.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using ListBox = Stimulsoft.Controls.Wpf.ControlsV3.StiFlexibleListBox;
using DropDownArrow = Stimulsoft.Report.Wpf.DropDownArrow;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiPropertyGrid : Control
    {
        #region StiContextMenu.Config

        /// <summary>
        /// Re-entrancy guard. While it is true, OnPropertyChanged returns at once, so setting one
        /// mode flag from inside that callback does not bounce back. It also lets the constructor
        /// restore stored flags without saving or flipping them. OnLocalizableClick uses it too,
        /// and drops a click that arrives while the guard is held.
        /// </summary>
        private bool locked = false;
        /// <summary>
        /// Right-click menu with the three property levels. It is created only when
        /// AllowShowConfiguration is on; otherwise it and its three items stay null.
        /// </summary>
        private StiContextMenu cmMenu;
        private StiMenuItem miConfigBasic;
        private StiMenuItem miConfigStandard;
        private StiMenuItem miConfigProfessional;

        /// <summary>
        /// Settings button built in the constructor and put into the template's "Header" toolbar by
        /// OnApplyTemplate.
        /// </summary>
        private Button btSettings;

        #endregion

        /// <summary>
        /// Set to true when a main grid's selection changes while the properties panel service is
        /// inactive, in place of a rebuild. This class never clears it.
        /// </summary>
        internal bool updatePanel;

        /// <summary>
        /// Null when the grid is made with the parameterless constructor.
        /// </summary>
        internal StiWpfDesignerControl Designer { get; }

        /// <summary>
        /// Static map shared by every grid instance, from a type to the property names registered
        /// through HideProperty. Each name appears at most once per type.
        /// </summary>
        internal static Dictionary<Type, List<string>> hideProperties = new Dictionary<Type, List<string>>();
        /// <summary>
        /// When true, selection changes rebuild the rows only while StiWpfPropertiesPanelService is
        /// active. A grid set to false rebuilds on every change.
        /// </summary>
        public bool IsMainPropertyGrid { get; set; } = true;

        /// <summary>
        /// These label texts are read from localization on each get, so they follow the current
        /// language rather than a value fixed at construction.
        /// </summary>
        public string IsCategorizedString
        {
            get
            {
                return StiLocalization.Get("Report", "Categorized");
            }
        }

        public string IsAlphabeticalString
        {
            get
            {
                return StiLocalization.Get("Report", "Alphabetical");
            }
        }

        public string IsPropertiesString
        {
            get
            {
                return StiLocalization.Get("Report", "PropertiesTab");
            }
        }

        public string IsEventsString
        {
            get
            {
                return StiLocalization.Get("Report", "EventsTab");
            }
        }

        /// <summary>
        /// Typed as object so that any content can be shown. The constructor fills all four icons
        /// with images.
        /// </summary>
        public object IconCategorized
        {
            get
            {
                return this.GetValue(IconCategorizedProperty);
            }
            set
            {
                this.SetValue(IconCategorizedProperty, value);
            }
        }

        public static readonly DependencyProperty IconCategorizedProperty =
                   DependencyProperty.Register("IconCategorized", typeof(object), typeof(StiPropertyGrid));
        
        public object IconAlphabetical
        {
            get
            {
                return this.GetValue(IconAlphabeticalProperty);
            }
            set
            {
                this.SetValue(IconAlphabeticalProperty, value);
            }
        }

        public static readonly DependencyProperty IconAlphabeticalProperty =
                   DependencyProperty.Register("IconAlphabetical", typeof(object), typeof(StiPropertyGrid));

        public object IconProperties
        {
            get
            {
                return this.GetValue(IconPropertiesProperty);
            }
            set
            {
                this.SetValue(IconPropertiesProperty, value);
            }
        }

        public static readonly DependencyProperty IconPropertiesProperty =
                   DependencyProperty.Register("IconProperties", typeof(object), typeof(StiPropertyGrid));

        public object IconEvents
        {
            get
            {
                return this.GetValue(IconEventsProperty);
            }
            set
            {
                this.SetValue(IconEventsProperty, value);
            }
        }

        public static readonly DependencyProperty IconEventsProperty =
                   DependencyProperty.Register("IconEvents", typeof(object), typeof(StiPropertyGrid));

        /// <summary>
        /// Shares OnPropertyChanged with the mode flags. No branch there matches this property, yet
        /// a change still saves the four mode flags and rebuilds the rows.
        /// </summary>
        public bool IsShowToolBar
        {
            get
            {
                return (bool)this.GetValue(IsShowToolBarProperty);
            }
            set
            {
                this.SetValue(IsShowToolBarProperty, value);
            }
        }

        public static readonly DependencyProperty IsShowToolBarProperty =
           DependencyProperty.Register("IsShowToolBar", typeof(bool), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(true, OnPropertyChanged));

        public bool IsCategorized
        {
            get
            {
                return (bool)this.GetValue(IsCategorizedProperty);
            }
            set
            {
                this.SetValue(IsCategorizedProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, opposite to IsAlphabetical's false; OnPropertyChanged keeps the two
        /// opposite after each change.
        /// </summary>
        public static readonly DependencyProperty IsCategorizedProperty =
           DependencyProperty.Register("IsCategorized", typeof(bool), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(true, OnPropertyChanged));

        public bool IsAlphabetical
        {
            get
            {
                return (bool)this.GetValue(IsAlphabeticalProperty);
            }
            set
            {
                this.SetValue(IsAlphabeticalProperty, value);
            }
        }

        public static readonly DependencyProperty IsAlphabeticalProperty =
            DependencyProperty.Register("IsAlphabetical", typeof(bool), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(false, OnPropertyChanged));

        public bool IsProperties
        {
            get
            {
                return (bool)this.GetValue(IsPropertiesProperty);
            }
            set
            {
                this.SetValue(IsPropertiesProperty, value);
            }
        }

        /// <summary>
        /// Defaults to true, opposite to IsEvents's false; OnPropertyChanged keeps this pair
        /// opposite as well.
        /// </summary>
        public static readonly DependencyProperty IsPropertiesProperty =
            DependencyProperty.Register("IsProperties", typeof(bool), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(true, OnPropertyChanged));

        public bool IsEvents
        {
            get
            {
                return (bool)this.GetValue(IsEventsProperty);
            }
            set
            {
                this.SetValue(IsEventsProperty, value);
            }
        }

        public static readonly DependencyProperty IsEventsProperty =
            DependencyProperty.Register("IsEvents", typeof(bool), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// Rows shown by the grid. Each selection change replaces the whole collection; nothing
        /// here edits it in place.
        /// </summary>
        public ObservableCollection<StiItem> Properties
        {
            get
            {
                return (ObservableCollection<StiItem>)this.GetValue(PropertiesProperty);
            }
            set
            {
                this.SetValue(PropertiesProperty, value);
            }
        }

        public static readonly DependencyProperty PropertiesProperty =
            DependencyProperty.Register("Properties", typeof(ObservableCollection<StiItem>), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(new ObservableCollection<StiItem>()));

        /// <summary>
        /// Setting a different array runs OnSelectedObjectsChanged. Assigning the same array
        /// reference again does not, which is why RefreshPropertyGrid passes through null.
        /// </summary>
        public object[] SelectedObjects
        {
            get
            {
                return (object[])this.GetValue(SelectedObjectsProperty);
            }
            set
            {
                this.SetValue(SelectedObjectsProperty, value);
            }
        }

        /// <summary>
        /// The one object the grid shows (null: none), as the first of SelectedObjects.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                var objects = this.SelectedObjects;
                return objects != null && objects.Length > 0 ? objects[0] : null;
            }
            set
            {
                this.SelectedObjects = value != null ? new[] { value } : null;
            }
        }

        public static readonly DependencyProperty SelectedObjectsProperty =
            DependencyProperty.Register("SelectedObjects", typeof(object[]), typeof(StiPropertyGrid), new FrameworkPropertyMetadata(null, OnSelectedObjectsChanged));
        
        /// <summary>
        /// An empty selection gives an empty collection. Any other selection is turned into rows by
        /// StiPropertyCollection, using the current categorized and events flags, so those flags
        /// must be set before the selection. A main grid does this only while the panel service is
        /// active; otherwise it just sets updatePanel.
        /// </summary>
        public static void OnSelectedObjectsChanged(DependencyObject dependency, DependencyPropertyChangedEventArgs e)
        {
            StiPropertyGrid propertyGrid = dependency as StiPropertyGrid;

            if (propertyGrid.IsMainPropertyGrid)
            {
                if (StiWpfPropertiesPanelService.IsActive)
                {
                    // Empty means null, a zero-length array, or a single null element. For
                    // example, new object[] { null } counts as empty, while new object[] { null, x
                    // } goes on to StiPropertyCollection.
                    if (e.NewValue == null || ((object[])e.NewValue).Length == 0 || (((object[])e.NewValue).Length == 1 && ((object[])e.NewValue)[0] == null))
                    {
                        propertyGrid.Properties = new ObservableCollection<StiItem>();
                    }
                    else
                    {
                        StiPropertyCollection properties = new StiPropertyCollection(e.NewValue as object[], propertyGrid.IsCategorized, propertyGrid.IsEvents, true, propertyGrid);
                        propertyGrid.Properties = properties.Items;
                    }
                }
                else
                {
                    propertyGrid.updatePanel = true;
                }
            }
            else
            {
                if (e.NewValue == null || ((object[])e.NewValue).Length == 0 || (((object[])e.NewValue).Length == 1 && ((object[])e.NewValue)[0] == null))
                {
                    propertyGrid.Properties = new ObservableCollection<StiItem>();
                }
                else
                {
                    StiPropertyCollection properties = new StiPropertyCollection(e.NewValue as object[], propertyGrid.IsCategorized, propertyGrid.IsEvents, true, propertyGrid);
                    propertyGrid.Properties = properties.Items;
                }
            }
        }

        #region Methods.Override

        /// <summary>
        /// Only the settings button tooltip is relocalized here. The right-click menu headers are
        /// refreshed each time that menu opens.
        /// </summary>
        public void Localize()
        {
            if (this.btSettings != null)
                this.btSettings.ToolTip = StiHint.CreateHint(StiLocalization.Get("Export", "Settings"));
        }

        /// <summary>
        /// When the template part named "Header" is a ToolBar, a separator and the settings button
        /// are appended to it. The Contains check stops a second template application from adding
        /// them twice. A template without that part shows no settings button.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ToolBar toolBar = GetTemplateChild("Header") as ToolBar;
            if (toolBar != null && !toolBar.Items.Contains(this.btSettings))
            {
                toolBar.Items.Add(new StiMenuItemSeparator());
                toolBar.Items.Add(this.btSettings);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lays the icon and a drop-down arrow side by side. Hit testing is off, so clicks land on
        /// the containing button.
        /// </summary>
        private StackPanel GetScaleDropIcon(StiScaleImage scaleImage)
        {
            var image = new StackPanel();
            image.IsHitTestVisible = false;
            image.Orientation = Orientation.Horizontal;
            image.Children.Add(scaleImage.ToImage());
            image.Children.Add(new DropDownArrow());

            return image;
        }

        #endregion

        #region Events

        public event StiPropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the property name and both values. Nothing happens when no
        /// handler is attached.
        /// </summary>
        public void InvokePropertyChanged(string property, object oldValue, object newValue)
        {
            this.PropertyChanged?.Invoke(
                this,
                new StiPropertyChangedEventArgs(property, oldValue, newValue));
        }

        public event EventHandler SelectedObjectsChanged;

        /// <summary>
        /// Subscribers run first. Then every binding in the current rows is refreshed, nested ones
        /// included.
        /// </summary>
        public void InvokeSelectedObjectsChanged()
        {
            this.SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);

            this.RefreshBinding(this.Properties);
        }
        #endregion

        #region Methods

        /// <summary>
        /// With localization on, the name is looked up under "PropertyMain", falling back to the
        /// raw name when the lookup returns null. With localization off, the name is returned
        /// unchanged.
        /// </summary>
        public string GetLocalizeProperty(string propertyName)
        {
            if (StiPropertyGridOptions.Localizable)
            {
                var res = StiLocalization.Get("PropertyMain", propertyName, false);
                return res ?? propertyName;
            }

            return propertyName;
        }

        /// <summary>
        /// Adds a name to hide for a type in the shared hideProperties map, creating that type's
        /// list on first use. For example, calling it twice with the same type and "Name" leaves a
        /// single entry.
        /// </summary>
        public static void HideProperty(Type type, string propertyName)
        {
            List<string> hiders;
            if (!hideProperties.ContainsKey(type))
            {
                hiders = new List<string>();
                hideProperties.Add(type, hiders);
            }
            else
            {
                hiders = hideProperties[type];
            }

            if (!hiders.Contains(propertyName))
                hiders.Add(propertyName);
        }

        /// <summary>
        /// Walks the rows depth-first. Each item that implements IStiBindingRefresh refreshes
        /// itself, and the children of composite and expandable items are then visited the same
        /// way.
        /// </summary>
        public void RefreshBinding(ObservableCollection<StiItem> items)
        {
            foreach (var it in items)
            {
                var propertyItem = it as IStiBindingRefresh;
                if (propertyItem != null)
                    propertyItem.RefreshBinding();

                StiCompositeItem compositeItem = it as StiCompositeItem;
                if (compositeItem != null)
                    this.RefreshBinding(compositeItem.Items);
                
                var stiExpandable = it as StiExpandableProperty;
                if (stiExpandable != null)
                    this.RefreshBinding(stiExpandable.Items);
            }

        }

        #endregion

        /// <summary>
        /// Handles each mode flag change under the locked guard; setting the partner flag re-enters
        /// this method, which returns at once. For example, when IsCategorized is set to false,
        /// IsAlphabetical becomes true, all four flags are written to settings, and the rows are
        /// rebuilt in the new layout.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var propertyGrid = sender as StiPropertyGrid;

            if (propertyGrid.locked)
                return;

            propertyGrid.locked = true;

            if (e.Property == IsCategorizedProperty)
            {
                propertyGrid.IsAlphabetical = !propertyGrid.IsCategorized;
            }
            else if (e.Property == IsAlphabeticalProperty)
            {
                propertyGrid.IsCategorized = !propertyGrid.IsAlphabetical;
            }
            else if (e.Property == IsPropertiesProperty)
            {
                propertyGrid.IsEvents = !propertyGrid.IsProperties;
            }
            else if (e.Property == IsEventsProperty)
            {
                propertyGrid.IsProperties = !propertyGrid.IsEvents;
            }

            StiSettings.Load();
            StiSettings.Set("PropertyGrid", "IsCategorized", propertyGrid.IsCategorized);
            StiSettings.Set("PropertyGrid", "IsAlphabetical", propertyGrid.IsAlphabetical);
            StiSettings.Set("PropertyGrid", "IsProperties", propertyGrid.IsProperties);
            StiSettings.Set("PropertyGrid", "IsEvents", propertyGrid.IsEvents);
            StiSettings.Save();


            // The rebuild runs while locked is still true. OnSelectedObjectsChanged does not check
            // that flag, so the rebuild is not blocked.
            propertyGrid.RefreshPropertyGrid();

            propertyGrid.locked = false;
        }

        /// <summary>
        /// When SelectedObjects is already null, both assignments leave it null and nothing is
        /// rebuilt. Otherwise, clearing to null first guarantees a real change, so
        /// OnSelectedObjectsChanged runs twice: once to empty the rows and once to rebuild them.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            // force redraw PropertyGrid !
            var objects = this.SelectedObjects;
            this.SelectedObjects = null;
            this.SelectedObjects = objects;
        }

        #region StiContextMenu.Handlers

        /// <summary>
        /// Right-click menu handler. It finds the level by comparing the sender with the stored
        /// items, then rebuilds so the level takes effect. A sender that matches none of them still
        /// triggers the rebuild.
        /// </summary>
        private void miConfig_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.miConfigBasic)
            {
                StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Basic;
            }
            else if (sender == this.miConfigStandard)
            {
                StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Standard;
            }
            else if (sender == this.miConfigProfessional)
            {
                StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Professional;
            }

            this.RefreshPropertyGrid();
        }

        /// <summary>
        /// Runs on every opening, so the check marks follow changes made through the settings
        /// button and the headers follow the current language.
        /// </summary>
        private void cmMenu_Opened(object sender, RoutedEventArgs e)
        {
            this.miConfigBasic.IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Basic;
            this.miConfigStandard.IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Standard;
            this.miConfigProfessional.IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Professional;

            this.miConfigBasic.Header = StiLocalization.Get("Report", "Basic");
            this.miConfigStandard.Header = StiLocalization.Get("Report", "Standard");
            this.miConfigProfessional.Header = StiLocalization.Get("Report", "Professional");
        }

        /// <summary>
        /// Builds a fresh menu on each click, so its check marks always match the current options.
        /// Marking the event handled keeps the click from reaching later handlers. Each level item
        /// carries its StiLevel in Tag for OnSettingsConfigClick.
        /// </summary>
        private void OnSettingsClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            StiContextMenu cm = new StiContextMenu();

            StiMenuItem miLocalize = new StiMenuItem()
            {
                IsCheckable = true,
                IsChecked = StiPropertyGridOptions.Localizable,
                Header = StiLocalization.Get("FormDesigner", "LocalizePropertyGrid"),
            };

            miLocalize.Click += OnLocalizableClick;
            
            var propertyLevel = StiOptions.Designer.PropertyGrid.PropertyLevel;
            StiMenuItem miBasic = new StiMenuItem()
            {
                IsCheckable = true,
                IsChecked = propertyLevel != null ? propertyLevel == StiLevel.Basic : false,
                Tag = StiLevel.Basic,
                Header = StiLocalization.Get("Report", "Basic")
            };

            miBasic.Click += OnSettingsConfigClick;

            StiMenuItem miStandard = new StiMenuItem()
            {
                IsCheckable = true,
                IsChecked = propertyLevel != null ? propertyLevel == StiLevel.Standard : false,
                Tag = StiLevel.Standard,
                Header = StiLocalization.Get("Report", "Standard")
            };

            miStandard.Click += OnSettingsConfigClick;

            StiMenuItem miProfessional = new StiMenuItem()
            {
                IsCheckable = true,
                IsChecked = propertyLevel != null ? propertyLevel == StiLevel.Professional : false,
                Tag = StiLevel.Professional,
                Header = StiLocalization.Get("Report", "Professional")
            };

            miProfessional.Click += OnSettingsConfigClick;

            cm.Items.Add(miLocalize);
            cm.Items.Add(new StiMenuItemSeparator());
            cm.Items.Add(miBasic);
            cm.Items.Add(miStandard);
            cm.Items.Add(miProfessional);
            // Opens the menu just below the settings button.
            cm.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            cm.PlacementTarget = this.btSettings;
            cm.IsOpen = true;
        }

        /// <summary>
        /// Toggles localization of property names for every grid and rebuilds. A click that comes
        /// while locked is held is ignored, and holding the lock keeps OnPropertyChanged inactive
        /// during the rebuild.
        /// </summary>
        private void OnLocalizableClick(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                locked = true;

                StiPropertyGridOptions.Localizable = !StiPropertyGridOptions.Localizable;

                this.RefreshPropertyGrid();

                locked = false;
            }
        }

        /// <summary>
        /// Reads the level from the item's Tag, which OnSettingsClick sets, then rebuilds.
        /// </summary>
        private void OnSettingsConfigClick(object sender, RoutedEventArgs e)
        {
            StiMenuItem StiMenuItem = (StiMenuItem)sender;
            StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)StiMenuItem.Tag;

            this.RefreshPropertyGrid();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters. Icons and theme come first. Then the four flags are restored with locked
        /// set, so each set neither saves nor flips its partner; the values are taken as stored.
        /// Without stored values the defaults stay: categorized and properties. The button is built
        /// last, before Localize and before the template adds it to the toolbar.
        /// </summary>
        /// <summary>
        /// The grid that the editor windows' layouts make, without a designer.
        /// </summary>
        public StiPropertyGrid() : this(null)
        {
        }

        public StiPropertyGrid(StiWpfDesignerControl designer)
        {
            this.Designer = designer;

            this.IconCategorized = StiDesignerWpfImages.PropertyGrid.Categorized().ToImage();
            this.IconAlphabetical = StiDesignerWpfImages.Actions.SortAZ().ToImage();
            this.IconProperties = StiDesignerWpfImages.Actions.Properties().ToImage();
            this.IconEvents = StiDesignerWpfImages.Actions.Events().ToImage();

            string themePath = "/Stimulsoft.Report.WpfDesign;component/PropertyGrid/StiPropertyGridTheme.xaml";
            // The theme dictionary is merged into this control's own resources, so its styles
            // apply to this grid and the elements inside it.
            ResourceDictionary theme = new ResourceDictionary() { Source = new Uri(themePath, UriKind.RelativeOrAbsolute) };
            this.Resources.MergedDictionaries.Add(theme);

            this.locked = true;
            StiSettings.Load();
            this.IsCategorized = StiSettings.GetBool("PropertyGrid", "IsCategorized", this.IsCategorized);
            this.IsAlphabetical = StiSettings.GetBool("PropertyGrid", "IsAlphabetical", this.IsAlphabetical);
            this.IsProperties = StiSettings.GetBool("PropertyGrid", "IsProperties", this.IsProperties);
            this.IsEvents = StiSettings.GetBool("PropertyGrid", "IsEvents", this.IsEvents);
            this.locked = false;

            // Without AllowShowConfiguration there is no right-click menu and the miConfig fields
            // stay null; the settings button still offers the three levels.
            if (StiOptions.Designer.PropertyGrid.AllowShowConfiguration)
            {
                this.cmMenu = new StiContextMenu();
                this.cmMenu.Opened += cmMenu_Opened;

                this.miConfigBasic = new StiMenuItem() { Header = StiLocalization.Get("Report", "Basic") };
                this.miConfigBasic.Click += miConfig_Click;
                this.cmMenu.Items.Add(this.miConfigBasic);

                this.miConfigStandard = new StiMenuItem() { Header = StiLocalization.Get("Report", "Standard") };
                this.miConfigStandard.Click += miConfig_Click;
                this.cmMenu.Items.Add(this.miConfigStandard);

                this.miConfigProfessional = new StiMenuItem() { Header = StiLocalization.Get("Report", "Professional") };
                this.miConfigProfessional.Click += miConfig_Click;
                this.cmMenu.Items.Add(this.miConfigProfessional);

                this.cmMenu.PlacementTarget = this;
                this.ContextMenu = this.cmMenu;
            }

            this.btSettings = new StiButton() { Content = GetScaleDropIcon(StiDesignerWpfImages.Actions.Settings()) };
            this.btSettings.Click += OnSettingsClick;

            this.Localize();
        }

        #endregion
    }
}
