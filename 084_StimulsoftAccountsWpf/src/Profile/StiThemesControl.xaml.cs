/*
 * Theme picker with one group of buttons for the background shade and one for the accent colour.
 * The constructor reads the current theme and checks the matching buttons. ApplyTheme later reads
 * the checked buttons back and passes the pair to the shared theme-update call. The two methods
 * are inverse mappings, so a new colour needs a case in the constructor's switches and a branch in
 * ApplyTheme's if chains.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.Profile
{
    [DesignTimeVisible(false)]
    public partial class StiThemesControl
    {
        #region ApplyTheme
        public void ApplyTheme()
        {
            // These defaults apply when no button in a group is checked. For example, an accent
            // value the constructor did not match leaves every accent button unchecked, and
            // ApplyTheme then sends Blue.
            Base.Wpf.StiSkinBackground background = Base.Wpf.StiSkinBackground.White;
            Base.Wpf.StiSkinForeground foreground = Base.Wpf.StiSkinForeground.Blue;

            // The first checked button in the chain wins, so if several were checked, the one
            // listed earliest is used.
            if (buttonBackgroundWhite.IsChecked.GetValueOrDefault()) background = Base.Wpf.StiSkinBackground.White;
            else if (buttonBackgroundLightGray.IsChecked.GetValueOrDefault()) background = Base.Wpf.StiSkinBackground.LightGray;
            else if (buttonBackgroundDarkGray.IsChecked.GetValueOrDefault()) background = Base.Wpf.StiSkinBackground.DarkGray;
            else if (buttonBackgroundBlack.IsChecked.GetValueOrDefault()) background = Base.Wpf.StiSkinBackground.Black;

            if (buttonThemeBlue.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Blue;
            else if (buttonThemeCarmine.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Carmine;
            else if (buttonThemeGreen.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Green;
            else if (buttonThemeOrange.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Orange;
            else if (buttonThemePurple.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Purple;
            else if (buttonThemeTeal.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Teal;
            else if (buttonThemeViolet.IsChecked.GetValueOrDefault()) foreground = Base.Wpf.StiSkinForeground.Violet;

            // Background and foreground are always sent together, even if only one group changed.
            StiThemeInfo.InvokeThemeUpdate(background, foreground);
        }
        #endregion

        #region Methods
        public StiThemesControl()
        {
            this.InitializeComponent();
            var themeInfo = StiThemeInfo.InvokeGetThemeInfo();

            switch (themeInfo.Background)
            {
                case Base.Wpf.StiSkinBackground.White: this.buttonBackgroundWhite.IsChecked = true; break;
                case Base.Wpf.StiSkinBackground.LightGray: this.buttonBackgroundLightGray.IsChecked = true; break;
                case Base.Wpf.StiSkinBackground.DarkGray: this.buttonBackgroundDarkGray.IsChecked = true; break;
                case Base.Wpf.StiSkinBackground.Black: this.buttonBackgroundBlack.IsChecked = true; break;
                // An unrecognised background checks the Black button, so ApplyTheme would then
                // send Black instead of the original value.
                default: this.buttonBackgroundBlack.IsChecked = true; break;
            }

            // This switch has no default, so an unknown accent leaves all accent buttons
            // unchecked.
            switch (themeInfo.Foreground)
            {
                case Base.Wpf.StiSkinForeground.Blue: this.buttonThemeBlue.IsChecked = true; break;
                case Base.Wpf.StiSkinForeground.Carmine: this.buttonThemeCarmine.IsChecked = true; break;
                case Base.Wpf.StiSkinForeground.Green: this.buttonThemeGreen.IsChecked = true; break;
                case Base.Wpf.StiSkinForeground.Orange: this.buttonThemeOrange.IsChecked = true; break;
                case Base.Wpf.StiSkinForeground.Purple: this.buttonThemePurple.IsChecked = true; break;
                case Base.Wpf.StiSkinForeground.Teal: this.buttonThemeTeal.IsChecked = true; break;
                case Base.Wpf.StiSkinForeground.Violet: this.buttonThemeViolet.IsChecked = true; break;
            }

            // Runs after the buttons are checked; it sets only texts and tooltips, not checked
            // state.
            this.Localize();
        }

        public void Localize()
        {
            this.labelBackground.Text = StiLocalization.Get("PropertyMain", "Background");
            // The localised label carries a colon, which is stripped here.
            this.labelForeground.Text = StiLocalization.Get("Cloud", "LabelForeground").Replace(":", string.Empty);

            this.buttonBackgroundWhite.ToolTip = Loc.GetColor("White");
            this.buttonBackgroundLightGray.ToolTip = Loc.GetColor("LightGray");
            this.buttonBackgroundDarkGray.ToolTip = Loc.GetColor("DarkGray");
            // The Black button's tooltip uses the VeryDarkGray colour name rather than Black.
            this.buttonBackgroundBlack.ToolTip = Loc.GetColor("VeryDarkGray");

            this.buttonThemeBlue.ToolTip = Loc.GetColor("Blue");
            this.buttonThemeCarmine.ToolTip = Loc.GetColor("Carmine");
            this.buttonThemeGreen.ToolTip = Loc.GetColor("Green");
            this.buttonThemeOrange.ToolTip = Loc.GetColor("Orange");
            this.buttonThemePurple.ToolTip = Loc.GetColor("Purple");
            this.buttonThemeTeal.ToolTip = Loc.GetColor("Teal");
            this.buttonThemeViolet.ToolTip = Loc.GetColor("Violet");
        }
        #endregion
    }
}
