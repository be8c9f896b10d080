/*
 * Backs a property-grid editor for a text format value with eight boolean dependency properties
 * (one per format kind), an icon for each kind and a "..." button. When one of the flags is set,
 * OnPropertyChanged replaces Value with a new format service of that kind, calls
 * RefreshPropertyGrid and then ReadParameters. ReadParameters works the other way: it derives the
 * flags from the runtime type of Value, leaving exactly one true. It raises the locked field while
 * it writes, so those writes are not mistaken for user choices. The button opens a format editor
 * window and writes its result back into Value.
 */
namespace Stimulsoft.Report.WpfDesign
{
    public class StiTextFormatProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Guard shared by ReadParameters and OnPropertyChanged: while true, flag changes are
        /// ignored by the callback. It is raised and cleared only inside ReadParameters.
        /// </summary>
        internal bool locked = false;
        #endregion

        #region Properties
        /// <summary>
        /// Public way to bring the eight flags back in line with Value after Value was changed by
        /// other means. It runs the same ReadParameters step used after every flag change and at
        /// construction.
        /// </summary>
        public void RefreshBinding()
        {
            ReadParameters();
        }

        /// <summary>
        /// Image objects exposed for binding next to each format choice; the constructor fills all
        /// eight once, and nothing in this class changes them afterwards.
        /// </summary>
        public object IconGeneral
        {
            get
            {
                return this.GetValue(IconGeneralProperty);
            }
            set
            {
                this.SetValue(IconGeneralProperty, value);
            }
        }

        public object IconNumber
        {
            get
            {
                return this.GetValue(IconNumberProperty);
            }
            set
            {
                this.SetValue(IconNumberProperty, value);
            }
        }

        public object IconCurrency
        {
            get
            {
                return this.GetValue(IconCurrencyProperty);
            }
            set
            {
                this.SetValue(IconCurrencyProperty, value);
            }
        }

        public object IconDate
        {
            get
            {
                return this.GetValue(IconDateProperty);
            }
            set
            {
                this.SetValue(IconDateProperty, value);
            }
        }

        public object IconTime
        {
            get
            {
                return this.GetValue(IconTimeProperty);
            }
            set
            {
                this.SetValue(IconTimeProperty, value);
            }
        }

        public object IconPercentage
        {
            get
            {
                return this.GetValue(IconPercentageProperty);
            }
            set
            {
                this.SetValue(IconPercentageProperty, value);
            }
        }

        public object IconBoolean
        {
            get
            {
                return this.GetValue(IconBooleanProperty);
            }
            set
            {
                this.SetValue(IconBooleanProperty, value);
            }
        }

        public object IconCustom
        {
            get
            {
                return this.GetValue(IconCustomProperty);
            }
            set
            {
                this.SetValue(IconCustomProperty, value);
            }
        }

        /// <summary>
        /// Flags that UI elements bind to; after ReadParameters exactly one of the eight is true.
        /// Writing any of them while locked is false goes through OnPropertyChanged and can replace
        /// Value.
        /// </summary>
        public bool IsGeneral
        {
            get
            {
                return (bool)this.GetValue(IsGeneralProperty);
            }
            set
            {
                this.SetValue(IsGeneralProperty, value);
            }
        }

        public bool IsNumber
        {
            get
            {
                return (bool)this.GetValue(IsNumberProperty);
            }
            set
            {
                this.SetValue(IsNumberProperty, value);
            }
        }

        public bool IsCurrency
        {
            get
            {
                return (bool)this.GetValue(IsCurrencyProperty);
            }
            set
            {
                this.SetValue(IsCurrencyProperty, value);
            }
        }

        public bool IsDate
        {
            get
            {
                return (bool)this.GetValue(IsDateProperty);
            }
            set
            {
                this.SetValue(IsDateProperty, value);
            }
        }

        public bool IsTime
        {
            get
            {
                return (bool)this.GetValue(IsTimeProperty);
            }
            set
            {
                this.SetValue(IsTimeProperty, value);
            }
        }

        public bool IsPercentage
        {
            get
            {
                return (bool)this.GetValue(IsPercentageProperty);
            }
            set
            {
                this.SetValue(IsPercentageProperty, value);
            }
        }

        public bool IsBoolean
        {
            get
            {
                return (bool)this.GetValue(IsBooleanProperty);
            }
            set
            {
                this.SetValue(IsBooleanProperty, value);
            }
        }

        public bool IsCustom
        {
            get
            {
                return (bool)this.GetValue(IsCustomProperty);
            }
            set
            {
                this.SetValue(IsCustomProperty, value);
            }
        }

        /// <summary>
        /// Created and wired in the constructor; clicking it opens the format editor for the first
        /// selected object.
        /// </summary>
        public Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 Button { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Shared change callback for all eight flag properties. The branch is chosen only by which
        /// property changed, not by its new value, so a flag turning false also selects its branch.
        /// Each branch assigns a new default instance of the matching format service, replacing the
        /// previous format object instead of editing it, and then asks the grid to refresh.
        /// </summary>
        private static void OnPropertyChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var textFormatProperty = sender as StiTextFormatProperty;
            // Returns early when the change comes from ReadParameters writing the flags. Without
            // this, clearing the old flag there would itself replace Value with a new format of
            // that kind.
            if (textFormatProperty.locked) return;
            
            if (e.Property == IsGeneralProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsNumberProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiNumberFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsCurrencyProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsDateProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiDateFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsTimeProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiTimeFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsPercentageProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsBooleanProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiBooleanFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            else if (e.Property == IsCustomProperty)
            {
                textFormatProperty.Value = new Stimulsoft.Report.Components.TextFormats.StiCustomFormatService();
                textFormatProperty.RefreshPropertyGrid();
            }
            
            // Runs after every unlocked change, so the flags are rebuilt from the new Value.
            // Example: turning IsDate on while IsNumber was true sets Value to a date format, then
            // ReadParameters clears IsNumber and leaves only IsDate true.
            textFormatProperty.ReadParameters();
        }

        /// <summary>
        /// Derives the flags from the runtime type of Value. All eight are cleared first and then
        /// exactly one is set.
        /// </summary>
        private void ReadParameters()
        {
            // Raised before any flag write; each SetValue below that actually changes a flag fires
            // OnPropertyChanged, which must see this as true and return.
            this.locked = true;

            this.IsGeneral = false;
            this.IsPercentage = false;
            this.IsCurrency = false;
            this.IsNumber = false;
            this.IsDate = false;
            this.IsTime = false;
            this.IsBoolean = false;
            this.IsCustom = false;

			// The first matching type test wins, so the order of these tests decides the flag when
			// Value matches more than one type. A Value matching none of the seven tests,
			// including null because the is operator is false for null, ends with IsCustom true.
			if (this.Value is Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService)
                this.IsGeneral = true;

            else if (this.Value is Stimulsoft.Report.Components.TextFormats.StiPercentageFormatService)
                this.IsPercentage = true;

            else if (this.Value is Stimulsoft.Report.Components.TextFormats.StiCurrencyFormatService)
                this.IsCurrency = true;

            else if (this.Value is Stimulsoft.Report.Components.TextFormats.StiNumberFormatService)
                this.IsNumber = true;

            else if (this.Value is Stimulsoft.Report.Components.TextFormats.StiDateFormatService)
                this.IsDate = true;

            else if (this.Value is Stimulsoft.Report.Components.TextFormats.StiTimeFormatService)
                this.IsTime = true;

            else if (this.Value is Stimulsoft.Report.Components.TextFormats.StiBooleanFormatService)
                this.IsBoolean = true;

            else
                this.IsCustom = true;

            // Cleared only after all flags are written; if it stayed true, later user changes to
            // the flags would be ignored.
            this.locked = false;
        }
        #endregion

        /// <summary>
        /// Builds the button and the icons, and finally derives the initial flags from the Value
        /// set up by the base constructor.
        /// </summary>
        public StiTextFormatProperty(object[] values, System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor> properties)
            : base(values, properties)
        {
            #region ButtonBorder
            this.Button = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3();

            // Edits through the first selected object only, which is expected to implement
            // IStiTextFormat. The dialog is owned by the window that contains the button. On any
            // result other than true, such as cancel or close, the handler returns and Value is
            // left unchanged.
            this.Button.Click += (sender, e) =>
            {
                var textFormat = values[0] as Stimulsoft.Report.Components.IStiTextFormat;

                var form = new StiTextFormatEditorWindow(textFormat);
                form.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this.Button);
                if (form.ShowDialog() != true) return;

                // Reached only when the dialog returns true. The result is read back from the same
                // object the window was given, and Value receives a clone of its TextFormat.
                this.Value = textFormat.TextFormat.Clone();
                this.RefreshPropertyGrid();
            };

            // A fixed 20 by 20 button kept out of the tab order, so keyboard focus moves past it.
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.IsTabStop = false;
            this.Button.Content = "...";
            #endregion

            #region IconNew (Color)
            // Each icon is a small designer format image converted with ToImage; the custom choice
            // uses the generic Format image.
            this.IconGeneral = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.General(Base.StiImageSize.Small));
            this.IconNumber = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Number(Base.StiImageSize.Small));
            this.IconCurrency = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Currency(Base.StiImageSize.Small));
            this.IconDate = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Date(Base.StiImageSize.Small));
            this.IconTime = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Time(Base.StiImageSize.Small));
            this.IconPercentage = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Percentage(Base.StiImageSize.Small));
            this.IconBoolean = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Boolean(Base.StiImageSize.Small));
            this.IconCustom = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Formats.Format(Base.StiImageSize.Small));
            #endregion

            // Runs last, after the button and icons exist, so the initial flags match the starting
            // Value. The locked guard keeps this first pass from replacing that Value.
            this.ReadParameters();
        }

        #region Dependency Property

        /// <summary>
        /// Each flag defaults to false and binds two-way by default, so a bound toggle writes back
        /// without an explicit Mode. A change invalidates layout and rendering and goes to the
        /// shared OnPropertyChanged callback.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsGeneralProperty =
            System.Windows.DependencyProperty.Register("IsGeneral", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsNumberProperty =
            System.Windows.DependencyProperty.Register("IsNumber", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsCurrencyProperty =
            System.Windows.DependencyProperty.Register("IsCurrency", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsDateProperty =
            System.Windows.DependencyProperty.Register("IsDate", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsTimeProperty =
            System.Windows.DependencyProperty.Register("IsTime", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsPercentageProperty =
            System.Windows.DependencyProperty.Register("IsPercentage", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsBooleanProperty =
            System.Windows.DependencyProperty.Register("IsBoolean", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));

        public static readonly System.Windows.DependencyProperty IsCustomProperty =
            System.Windows.DependencyProperty.Register("IsCustom", typeof(bool), typeof(StiTextFormatProperty),
            new System.Windows.FrameworkPropertyMetadata(
                false,
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextFormatProperty.OnPropertyChanged)));
        
        /// <summary>
        /// Icon properties are registered without metadata, so they default to null and have no
        /// change callback.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IconGeneralProperty =
            System.Windows.DependencyProperty.Register("IconGeneral", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconNumberProperty =
            System.Windows.DependencyProperty.Register("IconNumber", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconCurrencyProperty =
            System.Windows.DependencyProperty.Register("IconCurrency", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconDateProperty =
            System.Windows.DependencyProperty.Register("IconDate", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconTimeProperty =
            System.Windows.DependencyProperty.Register("IconTime", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconPercentageProperty =
            System.Windows.DependencyProperty.Register("IconPercentage", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconBooleanProperty =
            System.Windows.DependencyProperty.Register("IconBoolean", typeof(object), typeof(StiTextFormatProperty));

        public static readonly System.Windows.DependencyProperty IconCustomProperty =
            System.Windows.DependencyProperty.Register("IconCustom", typeof(object), typeof(StiTextFormatProperty));

        #endregion
    }
}
