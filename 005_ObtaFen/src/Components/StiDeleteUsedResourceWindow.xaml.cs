/*
 * A WPF dialog that tells the user a resource cannot be deleted because data sources and report
 * components still use it, and offers to force the deletion. The constructor stores the resource
 * and both lists, then fills in the localized text, builds one toggle button per user into a wrap
 * panel, and sets the error image. When the window is shown with ShowDialog, the caller gets true
 * only from Force Delete; Cancel and Escape just close it. The where-used link shows or hides the
 * grid that holds those buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Helpers;
using Stimulsoft.Base;

namespace ObtaFen.Components
{
    public partial class StiDeleteUsedResourceWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// May be null, in which case Build leaves the message text as it is.
        /// </summary>
        private StiResource resource;
        /// <summary>
        /// Build loops over both lists without a null check, so they must not be null; an empty
        /// list just adds no buttons.
        /// </summary>
        private List<PriviVel> usedFileDatabeses;
        private List<StiComponent> usedComponents;
        #endregion

        #region Methods
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from reaching other handlers once the
                // window closes.
                e.Handled = true;
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonForceDelete_Click(object sender, RoutedEventArgs e)
        {
            // For a window shown with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }

        private void LinkWhereUsed_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips the list between shown and collapsed.
            this.gridUsed.Visibility = this.gridUsed.Visibility == Visibility.Visible ?
                Visibility.Collapsed : Visibility.Visible;
        }

        public void Localize()
        {
            Title = StiLocalization.Get("Cloud", "TextDelete");
            buttonForceDelete.Content = StiLocalization.Get("Buttons", "ForceDelete");
            // Strips the ampersand that marks an access key in the localized caption.
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            linkWhereUsed.Content = StiLocalization.Get("Cloud", "ButtonWhereUsed");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Error(), this.imageError);
        }

        private void Build()
        {
            if (this.resource != null)
            {
                // The localized message is a format string, and its placeholder receives the
                // resource name.
                this.textBlockMessage.Text = string.Format(
                    StiLocalization.Get("Messages", "ResourceCannotBeDeleted"),
                    this.resource.Name);
            }

            foreach (PriviVel database in this.usedFileDatabeses)
            {
                // A source named "Orders" with alias "Ord" shows as "Orders[Ord]". The same text
                // is the tooltip, so a name cut off by MaxWidth can still be read.
                var text = database.Name + "[" + database.Alias + "]";

                var textBlock = new TextBlock
                {
                    Margin = new Thickness(4, 0, 4, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = text
                };

                var panel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new Thickness(4, 0, 4, 0)
                };
                panel.Children.Add(StiControlsWpfImages.Dictionary.Database().ToImage());
                panel.Children.Add(textBlock);

                var toggleButton = new StiToggleButton2
                {
                    MinWidth = 85,
                    MaxWidth = 165,
                    Height = 48,
                    Margin = new Thickness(0, 0, 2, 2),
                    Content = panel,
                    ToolTip = text
                };

                this.wrapPanel.Children.Add(toggleButton);
            }

            foreach (StiComponent usedComponent in this.usedComponents)
            {
                var textBlock = new TextBlock
                {
                    Margin = new Thickness(4, 0, 4, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = usedComponent.Name
                };

                var panel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    Margin = new Thickness(4, 0, 4, 0)
                };
                // The icon is looked up by the component's runtime type name, so each kind of
                // component shows its own toolbox image.
                panel.Children.Add(StiControlsWpfImages.Toolbox.GetByName(usedComponent.GetType().Name).ToImage());
                panel.Children.Add(textBlock);

                var toggleButton = new StiToggleButton2
                {
                    MinWidth = 85,
                    MaxWidth = 165,
                    Height = 48,
                    Margin = new Thickness(0, 0, 2, 2),
                    Content = panel,
                    ToolTip = usedComponent.Name
                };

                this.wrapPanel.Children.Add(toggleButton);
            }
        }

        #endregion

        public StiDeleteUsedResourceWindow(StiResource resource, List<PriviVel> usedFileDatabeses, List<StiComponent> components)
        {
            // Must run first so that the named controls exist before Localize and Build set them.
            InitializeComponent();

            Icon = StiDesignerIconHelper.Get();

            this.resource = resource;
            this.usedFileDatabeses = usedFileDatabeses;
            this.usedComponents = components;
            Localize();
            // Build adds buttons without clearing the wrap panel, so running it twice would list
            // every item twice.
            Build();
            DoScaling();
        }
    }
}
