/*
 * A dialog that picks and edits the format service for either a text component's TextFormat or a
 * number format's ValueFormat, with a live sample. The constructor used sets exactly one of
 * textComponent and numberFormat, and each branch tests textComponent first. On Loaded, the list
 * is filled with the enabled services; the item matching the current format's type carries the
 * current instance, and the others carry clones. Selecting an item shows its sample and loads the
 * editor named by StiWpfFormatEditorAttribute. OK saves the editor, then writes a clone of the
 * selected format back.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace ObtaFen.Components.TextFormats
{
    public sealed partial class StiTextFormatEditorWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private IStiTextFormat textComponent;
        /// <summary>
        /// Used only when textComponent is null.
        /// </summary>
        private IStiNumberFormat numberFormat;
        #endregion

        #region Constructor
        public StiTextFormatEditorWindow(StiDesignerControl designerControl, IStiTextFormat textComponent)
        {
            this.InitializeComponent();

            // In the designer this returns early, leaving all fields null.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();

            HelpUrl = StiHelpProvider.Report.TextFormatting;

            this.designerControl = designerControl;
            this.textComponent = textComponent;

            Localize();
        }

        public StiTextFormatEditorWindow(StiDesignerControl designerControl, IStiNumberFormat numberFormat)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();
            
            HelpUrl = StiHelpProvider.Report.TextFormatting;

            this.designerControl = designerControl;
            this.numberFormat = numberFormat;

            Localize();
        }
        #endregion

        #region IStiLocalization
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormFormatEditor", "title");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.groupBoxFormats.Header = StiLocalization.Get("FormFormatEditor", "Formats");
            this.groupBoxSample.Header = StiLocalization.Get("FormFormatEditor", "Sample");
            this.groupBoxProperties.Header = StiLocalization.Get("FormFormatEditor", "Properties");
        }
        #endregion

        #region Methods
        /// <summary>
        /// selection keeps the index of the item whose service type equals the current format's
        /// type. For example, if the third enabled service matches, it ends as 2; if none matches,
        /// it stays 0 and the first item is selected. Only the assignment after the loop takes
        /// effect once every item has been added.
        /// </summary>
        private void Build()
        {
            var selection = 0;
            int count = 0;
            foreach (StiFormatService s in StiOptions.Services.Formats.Where(s => s.ServiceEnabled))
            {
                var item = new StiListBoxItem();
                item.Content = s.ServiceName;

                if (textComponent != null)
                {
                    // An exact type comparison, so a subclass of the current format's type does
                    // not match.
                    if (s.GetType() == textComponent.TextFormat.GetType())
                    {
                        item.Tag = textComponent.TextFormat;
                        this.listBoxFormats.SelectedIndex = count;
                        selection = count;
                    }
                    else
                        item.Tag = s.Clone();
                }
				else
                {
                    if (s.GetType() == numberFormat.ValueFormat.GetType())
                    {
                        item.Tag = numberFormat.ValueFormat;
                        this.listBoxFormats.SelectedIndex = count;
                        selection = count;
                    }
                    else
                        item.Tag = s.Clone();

                }

                this.listBoxFormats.Items.Add(item);

                count++;
            }

            this.listBoxFormats.SelectedIndex = selection;
        }

        /// <summary>
        /// Takes the first StiWpfFormatEditorAttribute, including inherited ones, and swaps its
        /// namespace prefix for ObtaFen. It then creates that type with the service as its only
        /// constructor argument. The result is null when there is no attribute or the created
        /// object is not an IStiFormatEditor.
        /// </summary>
        public IStiFormatEditor GetFormatEditor(StiFormatService formatService)
        {
            var attrs = formatService.GetType().GetCustomAttributes(typeof(StiWpfFormatEditorAttribute), true) as StiWpfFormatEditorAttribute[];

            if (attrs != null && attrs.Length != 0)
            {
                string typeName = attrs[0].EditorTypeName;
                typeName = typeName.Replace("Stimulsoft.Report.WpfDesign", "ObtaFen");

                Type type = Type.GetType(typeName);

                return StiActivator.CreateObject(type, new object[] { formatService }) as IStiFormatEditor;
            }

            return null;
        }

        /// <summary>
        /// A new editor is created and subscribed on every selection. When the format string comes
        /// from a variable, the previous sample text is left as it was.
        /// </summary>
        private void UpdateSelection()
        {
            var format = ((ListBoxItem)this.listBoxFormats.SelectedItem).Tag as StiFormatService;

            if (!format.IsFormatStringFromVariable)
            {
                this.labelSample.Text = format.Format(format.Sample);
            }

            var editor = GetFormatEditor(format);
            if (editor != null)
            {
                editor.UpdateSample += UpdateSample;
                this.groupBoxProperties.Content = editor;
            }
            else
                this.groupBoxProperties.Content = null;
        }

        private void UpdateSample(object sender, EventArgs e)
        {
            // Reads the format again from the selected item, so the sample reflects the changes
            // the editor has just made to that instance.
            var format = ((ListBoxItem)this.listBoxFormats.SelectedItem).Tag as StiFormatService;

            if (!format.IsFormatStringFromVariable)
            {
                this.labelSample.Text = format.Format(format.Sample);
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Loaded -= This_Loaded;

            // A text component gets a general format when it has none, so Build has a type to
            // compare against. numberFormat gets no such default.
            if (textComponent != null && textComponent.TextFormat == null)
                textComponent.TextFormat = new StiGeneralFormatService();

            Build();
            UpdateSelection();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Escape closes without saving, like Cancel.
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // The report is marked modified on every OK, even if nothing changed.
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // SaveSettings must run before cloning so the editor's values are already in the
            // selected item's format.
            if (this.groupBoxProperties.Content != null)
                ((IStiFormatEditor)this.groupBoxProperties.Content).SaveSettings();

            var item = (ListBoxItem)this.listBoxFormats.SelectedItem;
            if (textComponent != null)
            {
                // A clone is assigned, so the component does not share the instance held by the
                // list item.
                textComponent.TextFormat = (StiFormatService)((ICloneable)item.Tag).Clone();
            }
            else
            {
                numberFormat.ValueFormat = (StiFormatService)((ICloneable)item.Tag).Clone();
            }

            this.DialogResult = true;
        }

        private void ListBoxFormats_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // Rebuilds the sample and the property editor for the newly selected item.
            UpdateSelection();
        }
        #endregion
    }
}
