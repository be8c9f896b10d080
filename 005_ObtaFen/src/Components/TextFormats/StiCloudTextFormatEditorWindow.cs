/*
 * Lets the user pick and configure the text format of a component in a modal window. On load it
 * makes sure the component has a format, fills the list with one item per enabled format service,
 * and selects the item whose type matches the current format. Each selection shows a formatted
 * sample and, when the service's attribute names one, hosts a property editor in the properties
 * group. OK saves that editor's settings and stores a clone of the selected format back on the
 * component, while Cancel or Escape just closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Components;

namespace ObtaFen.Components.TextFormats
{
    /// <summary>
    /// Interaction logic for StiCloudTextFormatEditorWindow.xaml
    /// </summary>
    public sealed partial class StiCloudTextFormatEditorWindow
    {
        #region Fields
        /// <summary>
        /// Used only on OK, to mark the report as modified.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// The component whose TextFormat is read when the window loads and replaced on OK.
        /// </summary>
        private IStiTextFormat textComponent;
        #endregion

        #region Constrructors
        public StiCloudTextFormatEditorWindow(StiDesignerControl designerControl, IStiTextFormat textComponent)
        {
            this.InitializeComponent();

            // this show problems in designer
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "user-manual/report_internals_text_formatting.htm";
            this.designerControl = designerControl;
            this.textComponent = textComponent;

            this.Localize();
        }
        #endregion

        #region IStiLocalization
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormFormatEditor", "title");
            // Strips the '&' access-key markers from the localized button captions.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.groupBoxFormats.Header = StiLocalization.Get("FormFormatEditor", "Formats");
            this.groupBoxSample.Header = StiLocalization.Get("FormFormatEditor", "Sample");
            this.groupBoxProperties.Header = StiLocalization.Get("FormFormatEditor", "Properties");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Every item's Tag holds the format object it edits, so switching items keeps each item's
        /// own settings for as long as the window is open.
        /// </summary>
        private void Build()
        {
            var reportServiceType = textComponent.TextFormat.GetType();
            int returnIndex = 0;
            int iter = 0;
            var services = StiOptions.Services.Formats.Where(s => s.ServiceEnabled);

            foreach (StiFormatService service in services)
            {
                var item = new StiListBoxItem
                {
                    Height = 26,
                    Padding = new Thickness(4, 0, 0, 0),
                    VerticalContentAlignment = VerticalAlignment.Center,
                    Content = service.ServiceName
                };

                // The item for the current format type gets the component's own format object, so
                // its existing settings are shown. Every other item gets a fresh clone of its
                // service.
                if (service.GetType() == reportServiceType)
                {
                    item.Tag = textComponent.TextFormat;
                    this.listBoxFormats.SelectedIndex = iter;
                    returnIndex = iter;
                }
                else
                    item.Tag = service.Clone();

                this.listBoxFormats.Items.Add(item);
                iter++;
            }

            // Reapplies the index after all items are added. If no type matched, returnIndex stays
            // 0 and the first format is selected.
            this.listBoxFormats.SelectedIndex = returnIndex;
        }

        public IStiFormatEditor GetFormatEditor(StiFormatService formatService)
        {
            // The editor is found through the WPF format-editor attribute; without it the method
            // returns null and no properties panel is shown.
            var customAttributes = formatService.GetType().GetCustomAttributes(typeof(StiWpfFormatEditorAttribute), true) as StiWpfFormatEditorAttribute[];
            if ((customAttributes != null) && (customAttributes.Length > 0))
            {
                // Swaps the namespace prefix in the attribute's type name, so the editor is
                // resolved as the same-named type under ObtaFen.
                var forFormatEditorTypeName = customAttributes[0].EditorTypeName.Replace("Stimulsoft.Report.WpfDesign", "ObtaFen");

                var editorType = Type.GetType(forFormatEditorTypeName);
                return Stimulsoft.Base.StiActivator.CreateObject(editorType, formatService) as IStiFormatEditor;
            }
            return null;
        }

        private void UpdateSelection()
        {
            // A service whose format string comes from a variable gets no new sample text, so the
            // label keeps its previous value.
            var formatService = ((ListBoxItem)this.listBoxFormats.SelectedItem).Tag as StiFormatService;
            if (!formatService.IsFormatStringFromVariable)
                this.labelSample.Text = formatService.Format(formatService.Sample);

            var formatEditor = this.GetFormatEditor(formatService);
            if (formatEditor != null)
            {
                // A new editor is created on every selection, and its UpdateSample event refreshes
                // the label while the user edits properties.
                formatEditor.UpdateSample += UpdateSample;
                this.groupBoxProperties.Content = formatEditor;
            }
            else this.groupBoxProperties.Content = null;
        }
        #endregion

        #region Handlers
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Unsubscribing makes the list build only once, even if Loaded is raised again.
            this.Loaded -= this.OnWindowLoaded;

            // Build calls GetType on the current format, so a null format is first replaced with a
            // general format.
            if (this.textComponent.TextFormat == null)
                this.textComponent.TextFormat = new StiGeneralFormatService();

            this.Build();
            this.UpdateSelection();
        }

        void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void UpdateSample(object sender, EventArgs e)
        {
            var formatService = ((ListBoxItem)this.listBoxFormats.SelectedItem).Tag as StiFormatService;
            if (!formatService.IsFormatStringFromVariable)
                this.labelSample.Text = formatService.Format(formatService.Sample);
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // Settings are saved into the selected item's Tag before it is cloned, so the clone
            // includes the editor's latest values.
            if (this.groupBoxProperties.Content != null)
                ((IStiFormatEditor)this.groupBoxProperties.Content).SaveSettings();

            var listBoxItem = (ListBoxItem)this.listBoxFormats.SelectedItem;

            // Assigns a clone, so the component does not share its format object with the list
            // item.
            this.textComponent.TextFormat = (StiFormatService)((ICloneable)listBoxItem.Tag).Clone();

            this.DialogResult = true;
        }

        private void listBoxFormatsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marks the event handled and rebuilds the sample and editor for the new selection.
            e.Handled = true;
            this.UpdateSelection();
        }
        #endregion
    }
}
