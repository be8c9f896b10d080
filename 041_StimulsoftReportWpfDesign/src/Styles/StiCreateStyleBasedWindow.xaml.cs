/*
 * A dialog that lets the user pick one of the styles held by a StyleInfo and returns a style
 * generated from that choice. When the window loads, Build fills a gallery with one rendered item
 * per style and preselects the item whose name matches the info's default, or else the first item.
 * Clicking an item makes it the selection and records its name. OK writes that name back as the
 * new default, sets ResultStyle from info.GenerateStyle and closes the dialog with a true
 * DialogResult.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;
using System.Windows.Input;
using StiStyleBasedHelper = Stimulsoft.Report.Design.Styles.StiStyleBasedHelper;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    /// <summary>
    /// Interaction logic for StiCreateStyleBasedWindow.xaml
    /// </summary>
    public partial class StiCreateStyleBasedWindow : StiWindow
    {
        #region Fields

        private StiStyleBasedHelper.StyleInfo info;
        /// <summary>
        /// Only an item click sets this, so OK changes the stored default only when the user
        /// actually picked a style.
        /// </summary>
        private string newStyleName;
        private StiBaseStyle seletedStyle;

        /// <summary>
        /// A scratch report passed to every StiStyleItem that renders a preview.
        /// </summary>
        StiReport report = new StiReport();

        #endregion

        #region Properties
        /// <summary>
        /// Stays null when the dialog is cancelled, or when OK is pressed with nothing selected.
        /// </summary>
        public StiBaseStyle ResultStyle { get; private set; }
        #endregion

        #region Methods
        public StiCreateStyleBasedWindow(StiStyleBasedHelper.StyleInfo info)
        {
            this.InitializeComponent();

            this.info = info;

            this.Localize();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "CreateStyleOnBase");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Default");
        }

        private void Build()
        {
            var defaultStyleName = this.info.GetDefaultStyle();

            foreach (StiBaseStyle style in this.info.Styles)
            {
                var mc = new StiStyleItem(this.report, style);

                var styleItem = new DropDownStyleItem()
                {
                    Width = 180,
                    Height = 60,
                    Tag = style,
                    Tag1 = mc,
                    Content = mc.Draw()
                };

                styleItem.Click += this.ButtonStyle_Click;

                // If several styles share the default name, each one is checked, and the last of
                // them ends up in seletedStyle and in the header.
                if (StiStyleBasedHelper.GetStyleName(style) == defaultStyleName)
                {
                    this.seletedStyle = style;

                    styleItem.IsChecked = true;

                    this.buttonStyles.Header = mc.Draw();
                }

                this.galleryStyles.Children.Add(styleItem);
            }

            // This is the fallback when no name matched: the first gallery item is checked and
            // selected. With an empty Styles list nothing is selected, and OK returns no style.
            if (this.seletedStyle is null && this.info.Styles.Count > 0)
            {
                var styleItem = (DropDownStyleItem)this.galleryStyles.Children[0];
                styleItem.IsChecked = true;

                var mc = (StiStyleItem)styleItem.Tag1;
                this.seletedStyle = (StiBaseStyle)styleItem.Tag;

                this.buttonStyles.Header = mc.Draw();
            }
        }
        #endregion

        #region Eventhandlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first stops Build from running again on a later Loaded, which would
            // add duplicate gallery items.
            this.Loaded -= this.This_Loaded;

            this.Build();
        }

        void This_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                // Escape first closes an open style dropdown and only closes the window when the
                // dropdown is already shut.
                if (this.buttonStyles.IsChecked == true)
                    this.buttonStyles.IsChecked = false;
                else
                    this.Close();
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (!string.IsNullOrEmpty(this.newStyleName))
                this.info.SetDefaultStyle(this.newStyleName);

            if (this.seletedStyle != null)
                this.ResultStyle = this.info.GenerateStyle(this.seletedStyle);

            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close();
        }

        private void ButtonStyle_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.buttonStyles.IsChecked = false;

            var control = (DropDownStyleItem)sender;
            var style = (StiBaseStyle)control.Tag;

            this.seletedStyle = style;
            this.newStyleName = StiStyleBasedHelper.GetStyleName(style);

            // A fresh StiStyleItem is rendered for the header instead of reusing the preview held
            // in the item's Tag1.
            StiStyleItem mc = new StiStyleItem(this.report, style);
            this.buttonStyles.Header = mc.Draw();
        }
        #endregion
    }
}
