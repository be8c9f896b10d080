/*
 * A modal dialog that lets the user pick the Beginner, Creator or Developer designer
 * specification. Outside the designer, the constructor builds the XAML, loads the theme, and
 * arranges to hide the minimize and maximize buttons once the native window exists. It also
 * localizes the texts, highlights the specification passed in, and loads the three images. A level
 * button stores its choice in DesignerSpecification and sets DialogResult to true. Later and
 * Escape close the dialog without a result, so ShowDialog returns false and DesignerSpecification
 * keeps its previous value.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Server;
using Stimulsoft.Accounts.Wpf.Controls;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    /// <summary>
    /// Логика взаимодействия для StiСhooseSkillLevel.xaml
    /// </summary>
    public partial class StiСhooseSkillLevelWindow : Window, IStiСhooseSkillLevelWindow
    {        
        #region IStiСhooseSkillLevelWindow.Properties

        public StiDesignerSpecification? DesignerSpecification { get; set; } = null;

        #endregion

        #region IStiСhooseSkillLevelWindow.Methods

        /// <summary>
        /// The interface version shows the dialog without setting an owner or a position here.
        /// </summary>
        bool? IStiСhooseSkillLevelWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            this.intPtr = intPtr;

            // Centers the window on the given point using Width and Height, so both need explicit
            // values. For example, the point (800, 600) with a 400×300 window gives Left 600 and
            // Top 450.
            this.Left = centerOwner.X - this.Width / 2;
            this.Top = centerOwner.Y - this.Height / 2;

            var wih = new WindowInteropHelper(this);
            // Uses a native window handle as the owner, which lets a non-WPF host own the dialog.
            wih.Owner = intPtr;

            return this.ShowDialog();
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            this.intPtr = intPtr;
            var wih = new WindowInteropHelper(this);
            wih.Owner = intPtr;

            // Unlike the overload that takes a point, this one places the dialog at the center of
            // the screen.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            return this.ShowDialog();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormDesigner", "title");

            this.textChooseSkillLevel.Text = StiLocalization.Get("Desktop", "ChooseYourSkillLevel");
            this.textBlockBasic.Text = StiLocalization.Get("Report", "Basic");
            this.textBlockStandard.Text = StiLocalization.Get("Report", "Standard");
            this.textBlockProfessional.Text = StiLocalization.Get("Report", "Professional");

            this.textBlockBasicDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouBeginnerDescription");
            this.textBlockStandardDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouCreatorDescription");
            this.textBlockProfessionalDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouDeveloperDescription");

            this.buttonLater.Content = StiLocalization.Get("Cloud", "ButtonLater");
        }

        private void Build(StiDesignerSpecification designerSpecification)
        {
            // Only the button that matches the specification gets the light gray (#F5F5F5)
            // background; any other value leaves all three buttons unchanged.
            switch (designerSpecification)
            {
                case StiDesignerSpecification.Beginner:
                    this.ribbonButtonBeginner.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 245, 245, 245));
                    break;
                case StiDesignerSpecification.Creator:
                    this.ribbonButtonCreator.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 245, 245, 245));
                    break;
                case StiDesignerSpecification.Developer:
                    this.ribbonButtonDeveloper.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 245, 245, 245));
                    break;
            }
        }

        private void RibbonButtonBeginner_Click(object sender, RoutedEventArgs e)
        {
            DesignerSpecification = StiDesignerSpecification.Beginner;
            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            DialogResult = true;
        }

        private void RibbonButtonCreater_Click(object sender, RoutedEventArgs e)
        {
            DesignerSpecification = StiDesignerSpecification.Creator;
            DialogResult = true;
        }

        private void RibbonButtonDeveloper_Click(object sender, RoutedEventArgs e)
        {
            DesignerSpecification = StiDesignerSpecification.Developer;
            DialogResult = true;
        }

        #endregion

        #region Event handlers

        private void ButtonLater_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }

        #endregion

        #region Methods

        private void Initialization(StiDesignerSpecification designerSpecification)
        {
            Stimulsoft.Accounts.Wpf.Controls.StiThemesHelper.LoadTheme(this);            

            // The call is deferred to SourceInitialized, the first point at which the window's
            // native handle exists.
            this.SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };

            Localize();
            Build(designerSpecification);
        }

        public StiСhooseSkillLevelWindow(StiDesignerSpecification designerSpecification)
        {            
            InitializeComponent();

            // In the designer only the XAML is built; the theme, texts, highlight and images are
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Initialization(designerSpecification);

            // Each image is loaded at 64×64 into its XAML image field, which is passed by
            // reference.
            Helper.StiAccountScaleImageHelper.SetImage(ref this.imageBeginner, "GetStarted/SkillLevel/Beginner", 64, 64);
            Helper.StiAccountScaleImageHelper.SetImage(ref this.imageCreater, "GetStarted/SkillLevel/Creater", 64, 64);
            Helper.StiAccountScaleImageHelper.SetImage(ref this.imageDevelop, "GetStarted/SkillLevel/Developer", 64, 64);
        }

        #endregion

        #region Fields
        private IntPtr intPtr;
        #endregion
    }
}
