/*
 * Offers a single button that opens the interaction editor for the first selected object as a
 * StiComponent, starting on its page bookmark tab. The constructor adds a small left-aligned
 * interaction icon to the grid and sets the localized button caption. The editor window is shown
 * modelessly with the designer's root window as owner. Any exception raised while creating or
 * showing it is reported through the exception provider instead of reaching the caller.
 */
using System;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors.Interaction;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    #region StiInteractionEditorPropertyControl

    /// <summary>
    /// Interaction logic for StiInteractionEditorPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiInteractionEditorPropertyControl
    {
        #region Fields
        private StiPropertyState propertyState;

        private StiPropertyDetails property;

        private object[] objs;
        #endregion

        public StiInteractionEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // The icon is built in code and added to the grid's children, with left alignment,
            // rather than being declared with the other controls.
            var img = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Interaction(StiImageSize.Small));
            img.HorizontalAlignment = HorizontalAlignment.Left;
            grid.Children.Add(img);

            this.Localize();
        }

        #region Methods
        private void Localize()
        {
            this.buttonRun.Content = StiLocalization.Get("PropertyMain", "Interaction") + "...";
        }
        #endregion

        #region Handlers
        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            try
            {
                // If objs[0] is not a StiComponent, the as cast passes null to the window.
                var window = new StiInteractionEditorWindow(this.propertyState.Shell.designerControl, objs[0] as StiComponent, StiInteractionEditorWindow.StartTab.PageBookmark);
                window.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
                // Show does not block, so this handler returns while the editor stays open, and
                // the control does not refresh anything afterwards.
                window.Show();
            }
            catch (Exception ex)
            {
                // Errors from constructing or opening the window are displayed rather than thrown,
                // leaving the property grid usable.
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }
        #endregion
    }
    #endregion
}
