/*
 * A search text box whose template supplies an inner text box and a find button. A click on that
 * button raises the Find event. The find icon is kept in the BitmapFind dependency property for
 * the template to show, and it is reloaded for the current icon scale. Reloading happens when the
 * template is applied, on Loaded, and whenever StiThemesHelper reports that the Office 2013 theme
 * has loaded. The control subscribes to that static theme event while loaded and unsubscribes on
 * Unloaded.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class TextBoxFind : TextBox
    {
        #region Properties
        public BitmapImage BitmapFind
        {
            get
            {
                return (BitmapImage)GetValue(BitmapFindProperty);
            }
            set
            {
                SetValue(BitmapFindProperty, value);
            }
        }
        #endregion

        #region Properties statics
        public static readonly DependencyProperty BitmapFindProperty = DependencyProperty.Register(
            "BitmapFind",
            typeof(BitmapImage),
            typeof(TextBoxFind));
        #endregion

        #region Event
        public event EventHandler Find;
        #endregion

        #region Methods
        /// <summary>
        /// Raises Find with empty arguments, and only when at least one handler is attached.
        /// </summary>
        private void InvokeFind()
        {
            if (Find != null)
            {
                Find(this, EventArgs.Empty);
            }
        }
        
        private void ThisLoadedOffice2013Theme(object sender, EventArgs e)
        {
            LoadIcons();
        }

        private void TextBoxFind_Loaded(object sender, RoutedEventArgs e)
        {
            LoadIcons();
            // Removing the handler before adding it leaves exactly one subscription, even if
            // Loaded fires several times.
            StiThemesHelper.LoadedOffice2013Theme -= ThisLoadedOffice2013Theme;
            StiThemesHelper.LoadedOffice2013Theme += ThisLoadedOffice2013Theme;
        }

        private void TextBoxFind_Unloaded(object sender, RoutedEventArgs e)
        {
            // Dropping the subscription stops the static event from calling, and referencing, a
            // control that has left the tree.
            StiThemesHelper.LoadedOffice2013Theme -= ThisLoadedOffice2013Theme;
        }

        private void RibbonButtonFind_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so the routed event does not bubble past this control.
            e.Handled = true;
            InvokeFind();
        }

        private void TextBoxFind_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus received by the outer control is passed to the template part named
            // "textSource". If the template has no such TextBox, nothing happens.
            var findText = this.GetTemplateChild("textSource") as TextBox;
            if (findText != null)
            {
                findText.Focus();
            }
        }
        #endregion
        
        #region override
        /// <summary>
        /// This can run again whenever the template is reapplied. Each -= before += keeps one
        /// handler per event instead of stacking duplicates. Loaded and Unloaded are hooked only
        /// here, so they take effect once a template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            LoadIcons();

            StiThemesHelper.LoadedOffice2013Theme -= ThisLoadedOffice2013Theme;
            StiThemesHelper.LoadedOffice2013Theme += ThisLoadedOffice2013Theme;

            var ribbonButtonFind = this.GetTemplateChild("ribbonButtonFind") as Button;
            if (ribbonButtonFind != null)
            {
                ribbonButtonFind.Click -= RibbonButtonFind_Click;
                ribbonButtonFind.Click += RibbonButtonFind_Click;
            }

            this.GotFocus -= TextBoxFind_GotFocus;
            this.GotFocus += TextBoxFind_GotFocus;

            this.Loaded -= TextBoxFind_Loaded;
            this.Loaded += TextBoxFind_Loaded;
            this.Unloaded -= TextBoxFind_Unloaded;
            this.Unloaded += TextBoxFind_Unloaded;
        }
        #endregion

        #region method
        protected void LoadIcons()
        {
            BitmapFind = GetScaleBitmap("Find");
        }

        public static BitmapImage GetScaleBitmap(string path)
        {
            // Any icon scale above Normal is clamped to Normal400, so larger scales share that
            // image set.
            var scaleValue = StiScale.IconId;
            if (scaleValue > SystemScaleIconID.Normal)
                scaleValue = SystemScaleIconID.Normal400;

            // Builds a relative pack URI inside the Stimulsoft.Report.Wpf assembly, for example
            // "Find" becomes Images/Find plus the scale suffix from ToIconName plus ".png".
            return new BitmapImage(new Uri(
                "/Stimulsoft.Report.Wpf;component/Images/" + path + StiScale.ToIconName(scaleValue) + ".png",
                UriKind.RelativeOrAbsolute));
        }
        #endregion
    }
}
