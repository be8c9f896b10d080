/*
 * A modal dialog that collects image export options through a single nested setup control and
 * reports the user's choice as the dialog result. The constructor first loads the XAML and looks
 * up the named controls, and only then localizes and themes them, because those steps use the
 * fields. Ok closes with true, while Cancel and Escape close with false. Every close saves the
 * nested control's settings. The caller reads the chosen settings and a save-file filter title and
 * pattern list, all derived from the control's current image type.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;
using System.Collections.Generic;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
    public class StiImageExportSetupWindow : Window
    {
        /// <summary>
        /// Reads from the nested control, so it is only meaningful after InitializeComponent has
        /// found it.
        /// </summary>
        public bool OpenAfterExport => this.imageGroupExportSetupControl.OpenAfterExport;

        #region Fields
        internal StiImageGroupExportSetupControl imageGroupExportSetupControl;
        internal Button buttonOk;
        internal Button buttonCancel;
        #endregion

        #region Methods
        private void Localize()
        {
            // Removes the "..." menu suffix from the export type name and turns "&" access-key
            // markers into Avalonia's "_" markers, so "&Ok" becomes "_Ok".
            this.Title = $"{StiLocalization.Get("Export", "ExportTypeImageFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }
        public StiImageExportSettings GetExportSettings()
        {
            return this.imageGroupExportSetupControl.GetExportSettings();
        }
        /// <summary>
        /// Localized filter strings carry a "description|pattern" pair. Removing the literal
        /// pattern suffix leaves only the description, so "PNG Image|*.png" yields "PNG Image". An
        /// image type with no case returns an empty title.
        /// </summary>
        public string GetFilterTitle()
        {
            switch (this.imageGroupExportSetupControl.ImageType)
            {
                case StiImageType.Bmp:
                    return StiLocalization.Get("FileFilters", "BmpFiles").Replace("|*.bmp", "");

                case StiImageType.Gif:
                    return StiLocalization.Get("FileFilters", "GifFiles").Replace("|*.gif", "");

                case StiImageType.Jpeg:
                    // The Replace only succeeds if the localized text ends with exactly this
                    // combined Jpeg pattern.
                    return StiLocalization.Get("FileFilters", "JpegFiles").Replace("|*.jpg;*.jpeg", "");

                case StiImageType.Pcx:
                    return StiLocalization.Get("FileFilters", "PcxFiles").Replace("|*.pcx", "");

                case StiImageType.Png:
                    return StiLocalization.Get("FileFilters", "PngFiles").Replace("|*.png", "");

                case StiImageType.Tiff:
                    return StiLocalization.Get("FileFilters", "TiffFiles").Replace("|*.tiff", "");

                case StiImageType.Emf:
                    return StiLocalization.Get("FileFilters", "EmfFiles").Replace("|*.emf", "");

                case StiImageType.Svg:
                    return StiLocalization.Get("FileFilters", "SvgFiles").Replace("|*.svg", "");

                case StiImageType.Svgz:
                    return StiLocalization.Get("FileFilters", "SvgzFiles").Replace("|*.svgz", "");
            }
            return "";
        }
        /// <summary>
        /// Builds a new list on each call that matches GetFilterTitle's type. Jpeg adds two
        /// patterns, and an unmatched type gives an empty list.
        /// </summary>
        public List<string> GetFilterPatterns()
        {
            var patterns = new List<string>();

            switch (this.imageGroupExportSetupControl.ImageType)
            {
                case StiImageType.Bmp:
                    patterns.Add("*.bmp");
                    break;

                case StiImageType.Gif:
                    patterns.Add("*.gif");
                    break;

                case StiImageType.Jpeg:
                    patterns.Add("*.jpg");
                    patterns.Add("*.jpeg");
                    break;

                case StiImageType.Pcx:
                    patterns.Add("*.pcx");
                    break;

                case StiImageType.Png:
                    patterns.Add("*.png");
                    break;

                case StiImageType.Tiff:
                    patterns.Add("*.tiff");
                    break;

                case StiImageType.Emf:
                    patterns.Add("*.emf");
                    break;

                case StiImageType.Svg:
                    patterns.Add("*.svg");
                    break;

                case StiImageType.Svgz:
                    patterns.Add("*.svgz");
                    break;
            }

            return patterns;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops it from routing further before the window closes.
            e.Handled = true;

            // The true argument becomes the result awaited by whoever showed the dialog.
            this.Close(true);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(false);
        }

        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is consumed, so all other keys keep routing normally.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                this.Close(false);
            }
        }
        private void This_Closed(object sender, System.EventArgs e)
        {
            // Runs on every close path, including Ok, Cancel, Escape and the title bar, so
            // settings are saved whether or not the export proceeds.
            this.imageGroupExportSetupControl.SaveSettings();
        }
        #endregion

        public StiImageExportSetupWindow()
        {
            InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();

            Localize();
            DoTheming();

            // Hooked after setup so that saving always finds the control assigned.
            this.Closed += This_Closed;
        }

        /// <summary>
        /// With loadXaml false, nothing is loaded here. If no name scope exists, the
        /// null-conditional lookups leave the fields null.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            this.imageGroupExportSetupControl = this.FindNameScope()?.Find<StiImageGroupExportSetupControl>("imageGroupExportSetupControl");
            this.buttonOk = this.FindNameScope()?.Find<Button>("buttonOk");
            this.buttonCancel = this.FindNameScope()?.Find<Button>("buttonCancel");
        }
    }
}
