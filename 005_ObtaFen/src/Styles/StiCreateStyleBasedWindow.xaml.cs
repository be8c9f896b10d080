/*
 * A modal window that lets the user pick one style from a StyleInfo's style list and then
 * generates a new style from it. The constructor stores the info. On Loaded, Build fills a gallery
 * with one drop-down item per style, checking the item whose name matches the info's default
 * style, or else the first item. Clicking an item updates the selected style, the remembered name
 * and the header preview. OK writes that name back as the default only if an item was clicked,
 * then sets ResultStyle from GenerateStyle.
 */
extern alias StiReportDesign;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiStyleBasedHelper = StiReportDesign::Stimulsoft.Report.Design.Styles.StiStyleBasedHelper;
using Stimulsoft.Report;

namespace ObtaFen.Styles
{
    public partial class StiCreateStyleBasedWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Stays null after Cancel or Escape, and after OK when no style is selected.
        /// </summary>
        public StiBaseStyle ResultStyle { get; private set; }
        #endregion

        #region Fields
        /// <summary>
        /// Supplied by the constructor; Build and ButtonOk_Click dereference it without a null
        /// check.
        /// </summary>
        private StiStyleBasedHelper.StyleInfo info = null;
        /// <summary>
        /// A fresh report passed to every StiStyleItem as the context for drawing previews.
        /// </summary>
        private StiReport report = StiReport.CreateNewReport();
        /// <summary>
        /// Set only by ButtonStyle_Click, so accepting the preselected style leaves the info's
        /// default unchanged.
        /// </summary>
        private string newStyleName;
        private StiBaseStyle seletedStyle;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "CreateStyleOnBase");
            // Strips '&' from the localized captions, so "&Ok" displays as "Ok".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Default").Replace(":", "");
        }

        private StiStyleItem CreateHeaderStyleItem(StiBaseStyle style)
        {
            // Passes true for the header variant; Build passes false for gallery entries.
            return new StiStyleItem(this.report, style, true);
        }

        private void Build()
        {
            string defaultStyle = this.info.GetDefaultStyle();

            foreach (StiBaseStyle style in this.info.Styles)
            {
                var item = new StiStyleItem(this.report, style, false);
                // Tag keeps the style for the click handler and the fallback below; Tag1 keeps its
                // StiStyleItem.
                var dropDownItem = new DropDownStyleItem
                {
                    Width = 180,
                    Height = 60,
                    Tag = style,
                    Tag1 = item,
                    Content = item.Draw()
                };
                dropDownItem.Click += this.ButtonStyle_Click;

                // Names are compared as plain strings; if several styles match, each one is
                // checked, but the last match sets seletedStyle and the header.
                if (StiStyleBasedHelper.GetStyleName(style) == defaultStyle)
                {
                    this.seletedStyle = style;
                    dropDownItem.IsChecked = true;
                    this.buttonStyles.Header = this.CreateHeaderStyleItem(style).Draw();
                }

                this.galleryStyles.Children.Add(dropDownItem);
            }

            // Try to set default
            if (this.seletedStyle == null && this.info.Styles.Count > 0)
            {
                // Falls back to the first gallery entry, which holds the first style because
                // entries are added in order; with no styles, nothing is selected and OK leaves
                // ResultStyle null.
                var dropDownItem = (DropDownStyleItem)this.galleryStyles.Children[0];
                dropDownItem.IsChecked = true;
                this.seletedStyle = (StiBaseStyle)dropDownItem.Tag;
                this.buttonStyles.Header = this.CreateHeaderStyleItem(this.seletedStyle).Draw();
            }
        }
        #endregion

        #region Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so that a repeated Loaded event cannot run Build again and add
            // duplicate gallery items.
            this.Loaded -= this.This_Loaded;

            this.Build();
        }

        private void This_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape is consumed either way: the first press closes an open gallery, and only
                // a press with the gallery closed closes the window.
                e.Handled = true;

                if (this.buttonStyles.IsChecked.GetValueOrDefault())
                {
                    this.buttonStyles.IsChecked = false;
                }
                else
                {
                    this.Close();
                }
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (!string.IsNullOrEmpty(this.newStyleName))
            {
                this.info.SetDefaultStyle(this.newStyleName);
            }

            if (this.seletedStyle != null)
            {
                this.ResultStyle = this.info.GenerateStyle(this.seletedStyle);
            }

            // Setting DialogResult closes the modal window and makes ShowDialog return true.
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

            // Unchecking the drop-down button closes the gallery once a style is picked.
            this.buttonStyles.IsChecked = false;

            var dropDownStyleItem = (DropDownStyleItem)sender;
            var style = (StiBaseStyle)dropDownStyleItem.Tag;
            this.seletedStyle = style;
            this.newStyleName = StiStyleBasedHelper.GetStyleName(style);

            var item = this.CreateHeaderStyleItem(style);
            this.buttonStyles.Header = item.Draw();
        }
        #endregion

        public StiCreateStyleBasedWindow(StiStyleBasedHelper.StyleInfo info)
        {
            this.InitializeComponent();

            this.Icon = StiDesignerIconHelper.Get();
            // Must be set here because Build runs later, on Loaded, and reads it.
            this.info = info;

            this.Localize();
        }
    }
}
