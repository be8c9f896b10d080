/*
 * Shows a modal WPF dialog in which the user picks a designer skill level, and exposes the pick
 * through DesignerSpecification. The constructor localizes the texts, shades the button for the
 * level passed in and loads three images, but skips all of this inside the XAML designer. Callers
 * open it through a ShowDialog overload. The overloads that take a handle set it as the native
 * owner, then center the window on a given point or on the screen. A level button stores its level
 * and sets DialogResult to true. Later or Escape close the window without setting a level.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Accounts.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Images;

#endregion

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    /// <summary>
    /// Interaction logic for StiChooseSkillLevel.xaml
    /// </summary>
    public partial class StiChooseSkillLevelWindow : StiWindow, IStiChooseSkillLevelWindow
    {
        #region Fields
        /// <summary>
        /// Native handle of the owner window, kept from the most recent ShowDialog call that
        /// received one.
        /// </summary>
        private IntPtr intPtr;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by the three level handlers in this class. Closing with Later or Escape leaves
        /// it unchanged.
        /// </summary>
        public StiDesignerSpecification? DesignerSpecification { get; set; }
        #endregion

        #region Methods
        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            this.intPtr = intPtr;

            // Subtracting half the size centers the window on the point; for example, X = 800 and
            // Width = 600 give Left = 500.
            Left = centerOwner.X - Width / 2f;
            Top = centerOwner.Y - Height / 2f;
            
            // A Win32 handle can own a WPF window only through the interop helper, and the owner
            // must be set before ShowDialog so the dialog stays above it.
            var wih = new WindowInteropHelper(this);
            wih.Owner = intPtr;

            return ShowDialog();
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            this.intPtr = intPtr;
            var wih = new WindowInteropHelper(this);
            wih.Owner = intPtr;

            // No point is given here, so the window is centered on the screen instead of on the
            // owner.
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return ShowDialog();
        }

        public void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");

            textChooseSkillLevel.Text = StiLocalization.Get("Desktop", "ChooseYourSkillLevel");

            textBlockBasic.Text = StiLocalization.Get("Report", "Basic");
            textBlockStandard.Text = StiLocalization.Get("Report", "Standard");
            textBlockProfessional.Text = StiLocalization.Get("Report", "Professional");

            textBlockBasicDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouBeginnerDescription");
            textBlockStandardDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouCreatorDescription");
            textBlockProfessionalDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouDeveloperDescription");

            buttonLater.Content = StiLocalization.Get("Cloud", "ButtonLater");
        }

        private void Build(StiDesignerSpecification designerSpecification)
        {
            // Shades the button for the current level light gray (245, 245, 245). Any other value
            // leaves every button with its default background.
            switch (designerSpecification)
            {
                case StiDesignerSpecification.Beginner:
                    this.ribbonButtonBeginner.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                    break;

                case StiDesignerSpecification.BICreator:
                    this.ribbonButtonCreator.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                    break;

                case StiDesignerSpecification.Developer:
                    this.ribbonButtonDeveloper.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                    break;
            }
        }
        #endregion

        #region Handlers
        private void RibbonButtonBeginner_Click(object sender, RoutedEventArgs e)
        {
            DesignerSpecification = StiDesignerSpecification.Beginner;
            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void RibbonButtonCreater_Click(object sender, RoutedEventArgs e)
        {
            DesignerSpecification = StiDesignerSpecification.BICreator;
            this.DialogResult = true;
        }

        private void RibbonButtonDeveloper_Click(object sender, RoutedEventArgs e)
        {
            DesignerSpecification = StiDesignerSpecification.Developer;
            this.DialogResult = true;
        }

        private void ButtonLater_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                // Marks Escape as handled so nothing else processes the key.
                e.Handled = true;
            }
        }
        #endregion

        public StiChooseSkillLevelWindow(StiDesignerSpecification designerSpecification)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops after InitializeComponent, so
            // localization and image loading do not run there.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                // The window handle exists only once SourceInitialized fires, so hiding the
                // minimize and maximize buttons waits for that event.
                SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };

                Localize();
                Build(designerSpecification);

                StiControlsWpfImages.InitImage(StiAccountImages.GetStartedSkillLevel.Beginner(), imageBeginner);
                StiControlsWpfImages.InitImage(StiAccountImages.GetStartedSkillLevel.Creater(), imageCreater);
                StiControlsWpfImages.InitImage(StiAccountImages.GetStartedSkillLevel.Developer(), imageDevelop);
            }
        }

        /// <summary>
        /// Interface entry point that opens the dialog with no owner handle and no explicit
        /// position.
        /// </summary>
        bool? IStiChooseSkillLevelWindow.ShowDialog()
        {
            return ShowDialog();
        }
    }
}
