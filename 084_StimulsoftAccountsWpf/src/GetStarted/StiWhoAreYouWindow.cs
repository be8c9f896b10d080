/*
 * Modal WPF dialog that asks the user to pick one of three designer specifications and reports the
 * choice back to the caller. The constructor applies the theme, fills in localized texts,
 * highlights the option passed in and loads the 64×64 images. The ShowDialog overload centres the
 * window on a given point and attaches it to a native owner handle before it opens. Each button
 * stores its choice and sets DialogResult to true, while Escape closes the window without storing
 * anything.
 */
#region Using

using Stimulsoft.Accounts.Wpf.Controls;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

#endregion

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    /// <summary>
    /// Interaction logic for StiWhoAreYouWindow.xaml.
    /// </summary>
    public partial class StiWhoAreYouWindow : Window, IStiWhoAreYouWindow
    {
        #region Properties

        /// <summary>
        /// Native owner handle, kept by ShowDialog(IntPtr, PointD).
        /// </summary>
        private IntPtr intPtr;
        /// <summary>
        /// Stays null unless a button is clicked, so a dialog closed with Escape leaves it null.
        /// </summary>
        public StiDesignerSpecification? DesignerSpecification { get; set; } = null;
        #endregion

        #region Methods
        public StiWhoAreYouWindow(StiDesignerSpecification designerSpecification)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, skipping theme, localization,
            // highlighting and images.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiThemesHelper.LoadTheme(this);
            // The minimize and maximize buttons are hidden on SourceInitialized because the Win32
            // handle they depend on exists only from that point on.
            SourceInitialized += (x, y) =>
            {
                this.HideMinimizeAndMaximizeButtons();
            };

            Localize();

            Build(designerSpecification);

            StiAccountScaleImageHelper.SetImage(ref this.imageBeginner, "GetStarted/WhoAreYou/Beginner", 64, 64);
            StiAccountScaleImageHelper.SetImage(ref this.imageCreater, "GetStarted/WhoAreYou/Creater", 64, 64);
            StiAccountScaleImageHelper.SetImage(ref this.imageDevelop, "GetStarted/WhoAreYou/Developer", 64, 64);
        }
        public bool? ShowDialog(IntPtr intPtr, PointD centerOwner)
        {
            this.intPtr = intPtr;
            // For a 400×300 window centred on (800, 600), Left becomes 600 and Top becomes 450.
            Left = centerOwner.X - (Width / 2);
            Top = centerOwner.Y - (Height / 2);

            var wih = new WindowInteropHelper(this);
            // Setting a Win32 owner keeps the dialog above that native window, even though the
            // owner is not a WPF Window.
            wih.Owner = intPtr;

            // This calls the parameterless Window.ShowDialog, which blocks until the window
            // closes.
            return ShowDialog();
        }

        public void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");
            this.textBlockWhoAreYou.Text = StiLocalization.Get("Desktop", "PleaseAnswerWhoAreYou");
            this.textBlockBeginner.Text = StiLocalization.Get("Desktop", "Beginner");
            this.textBlockCreator.Text = StiLocalization.Get("Desktop", "Creator");
            this.textBlockDeveloper.Text = StiLocalization.Get("Desktop", "Developer");
            this.textBlockBeginnerDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouBeginnerDescription");
            this.textBlockCreatorDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouCreatorDescription");
            this.textBlockDeveloperDescription.Text = StiLocalization.Get("Desktop", "WhoAreYouDeveloperDescription");
        }

        /// <summary>
        /// Marks the preselected option with a light grey (245, 245, 245) background. Any other
        /// value leaves all three buttons unmarked.
        /// </summary>
        private void Build(StiDesignerSpecification designerSpecification)
        {
            switch (designerSpecification)
            {
                case StiDesignerSpecification.Beginner:
                    this.ribbonButtonBeginner.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                    break;
                case StiDesignerSpecification.Creater:
                    this.ribbonButtonCreator.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                    break;
                case StiDesignerSpecification.Developer:
                    this.ribbonButtonDeveloper.Background = new SolidColorBrush(Color.FromArgb(255, 245, 245, 245));
                    break;
            }

        }
        #endregion

        private void RibbonButtonBeginner_Click(object sender, RoutedEventArgs e)
        {
            this.DesignerSpecification = StiDesignerSpecification.Beginner;
            // Assigning DialogResult on a modal window closes it and makes ShowDialog return true.
            base.DialogResult = true;
        }

        private void RibbonButtonCreater_Click(object sender, RoutedEventArgs e)
        {
            this.DesignerSpecification = StiDesignerSpecification.Creater;
            base.DialogResult = true;
        }

        private void RibbonButtonDeveloper_Click(object sender, RoutedEventArgs e)
        {
            this.DesignerSpecification = StiDesignerSpecification.Developer;
            base.DialogResult = true;
        }

        #region Event Handlers
        /// <summary>
        /// Escape closes the window without setting DialogResult, so ShowDialog returns false.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }
        #endregion

    }
}
