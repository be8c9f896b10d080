/*
 * Dialog for choosing a text format for a component implementing IStiTextFormat. The constructor
 * sets a general format if the component has none, then lists every enabled format service. It
 * selects the service whose type matches the component's current format and shows that service's
 * settings editor. Each list item's Tag holds the service being edited. Editors created from a
 * service's StiWpfFormatEditorAttribute raise UpdateSample, which refreshes the sample text. On OK
 * the editor's settings are saved and a clone of the selected service becomes the component's
 * format.
 */
#pragma warning disable 1591

namespace Stimulsoft.Report.WpfDesign
{
	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Dashboard;
	using Stimulsoft.Report.Export;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Units;
	using Stimulsoft.Report.Chart;
	using Stimulsoft.Report.CrossTab;
	using Stimulsoft.Report.Styles;
	using Stimulsoft.Report.Painters;
	using Stimulsoft.Report.Data;
	using Stimulsoft.Report.Maps;
	using Stimulsoft.Report.Gauge;
	using Stimulsoft.Report.Dialogs;
	using Stimulsoft.Report.Components.ShapeTypes;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Design.Tools;

    using System;
	using System.Reflection;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Forms.Integration;
	using System.Windows.Markup;
	using System.CodeDom.Compiler;
	using System.Linq;
	using System.Security.Cryptography.X509Certificates;
	using System.Drawing.Design;
	
	using Stimulsoft.Editor;
	using Stimulsoft.Report.Design.Tools;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Wpf;
	using Stimulsoft.Report.WpfDesign;
	using Stimulsoft.Report.Helpers;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Editor.Wpf;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Styles;
	using Stimulsoft.Base;
	using Stimulsoft.Base.Design;
	using Stimulsoft.Base.Drawing;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Newtonsoft.Json.Linq;
	using Newtonsoft.Json.Utilities;
	using Stimulsoft.Controls.Wpf.ControlsV3;

    public partial class StiTextFormatEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The component whose TextFormat is read when building the list and replaced on OK.
        /// </summary>
        private IStiTextFormat textComponent;
        #endregion

        #region Events
        /// <summary>
        /// Handles UpdateSample from the active format editor and reformats the sample using the
        /// service held in the selected item's Tag. No sample is computed when the format string
        /// comes from a variable.
        /// </summary>
        private void UpdateSample(object sender, EventArgs e)
        {
            var service = ((ListBoxItem)lbFormats.SelectedItem).Tag as StiFormatService;

            if (!service.IsFormatStringFromVariable)
            {
                lbSample.Text = service.Format(service.Sample);
            }
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // The editor's settings are written before the selected service is cloned, so the
            // latest edits are included.
            if (gbProperties.Content != null)
            {
                ((IStiFormatEditor)gbProperties.Content).SaveSettings();
            }
            var item = (ListBoxItem)lbFormats.SelectedItem;
            // A clone is assigned, not the service object held by the list item.
            textComponent.TextFormat = (StiFormatService)((StiFormatService)item.Tag).Clone();
            DialogResult = true;
        }

        private void lbFormats_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSelection();
        }
        #endregion

        public void Localize()
        {
            Title = StiLocalization.Get("FormFormatEditor", "title");
            gbFormats.Header = StiLocalization.Get("FormFormatEditor", "Formats");
            gbSample.Header = StiLocalization.Get("FormFormatEditor", "Sample");
            gbProperties.Header = StiLocalization.Get("FormFormatEditor", "Properties");
            // The localized captions mark access keys with '&', which WPF expects as '_'.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }


        #region Methods
        private void Build()
        {
            int index = 0;
            // Only enabled services appear, in the order StiOptions lists them. index counts the
            // items added, so it matches each item's list position.
            foreach (StiFormatService service in StiOptions.Services.Formats.Where(s => s.ServiceEnabled))
            {
                var item = new StiListBoxItem
                {
                    Content = service.ServiceName,
                    Tag = service
                };

                lbFormats.Items.Add(item);
                // Matching is by exact type. The matched item's Tag is swapped for the component's
                // own format object, so the dialog starts from its current settings instead of the
                // listed service's. If nothing matches, no item is selected.
                if (textComponent.TextFormat != null && service.GetType() == textComponent.TextFormat.GetType())
                {
                    lbFormats.SelectedIndex = index;
                    item.Tag = textComponent.TextFormat;
                }
                index++;
            }
        }

        public IStiFormatEditor GetFormatEditor(StiFormatService formatService)
        {
            // Returns null when the service has no editor attribute. Otherwise the type named in
            // the first attribute is resolved with Type.GetType and created with the service as
            // its constructor argument.
            var attrs = formatService.GetType().GetCustomAttributes(typeof(StiWpfFormatEditorAttribute), true) as StiWpfFormatEditorAttribute[];
            if (attrs != null && attrs.Length > 0)
            {
                var editorTypeName = attrs[0].EditorTypeName;
                var editorType = Type.GetType(editorTypeName);
                return StiActivator.CreateObject(editorType, new object[] { formatService }) as IStiFormatEditor;
            }
            return null;
        }

        private void UpdateSelection()
        {
            // Returns early when nothing is selected, which is the state Build leaves when no
            // enabled service matches the current format.
            if (lbFormats.SelectedItem == null) return;

            var _formatService = ((ListBoxItem)lbFormats.SelectedItem).Tag as StiFormatService;

            if (!_formatService.IsFormatStringFromVariable)
            {
                lbSample.Text = _formatService.Format(_formatService.Sample);
            }
            // A new editor is created on each selection change and subscribed to UpdateSample.
            // Services without an editor clear the properties panel.
            var _formatEditor = GetFormatEditor(_formatService);

            if (_formatEditor != null)
            {
                _formatEditor.UpdateSample += UpdateSample;
                gbProperties.Content = _formatEditor;
            }
            else
            {
                gbProperties.Content = null;
            }
        }

        #endregion

        public StiTextFormatEditorWindow(IStiTextFormat textComponent)
        {
            InitializeComponent();

            // In the XAML designer, only the markup is initialized.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Report.TextFormatting;
            this.Name = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.GetName(this);

            this.textComponent = textComponent;
            // Guarantees a non-null format before Build compares types. The default is written to
            // the component itself.
            if (textComponent.TextFormat == null) textComponent.TextFormat = new StiGeneralFormatService();
            // Build must run before UpdateSelection, which reads the item that Build selects.
            Build();
            UpdateSelection();
            Localize();
        }
    }
}
