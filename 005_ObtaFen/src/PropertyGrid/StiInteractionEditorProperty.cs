/*
 * Builds a property-grid row with the designer's interaction action icon and a button that opens
 * the interaction editor for the first selected object. The content is built in the constructor,
 * and the editor window is shown modelessly.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors.Interaction;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiInteractionEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // The icon comes from the designer image set, not from the controls toolbox.
            var image = StiDesignerWpfImages.Actions.Interaction(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Designer
            var buttonInteraction = new StiButton() { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonInteraction.SetValue(Grid.ColumnProperty, 1);
            buttonInteraction.Content = StiLocalization.Get("PropertyMain", "Interaction") + "...";
            buttonInteraction.Click += new RoutedEventHandler(OnEditorClick);
            #endregion
            grid.Children.Add(image);
            grid.Children.Add(buttonInteraction);

            this.Content = grid;
        }
        #endregion

        #region EventHandlers
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The window starts on the PageBookmark tab. An object that is not a StiComponent
            // becomes null through the as-cast.
            var form = new StiInteractionEditorWindow(Shell.designerControl, Objs[0] as Stimulsoft.Report.Components.StiComponent, StiInteractionEditorWindow.StartTab.PageBookmark)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            // Show is used instead of ShowDialog, so the call returns at once and the window stays
            // open alongside the designer. Because the root window owns it, it stays above that
            // window.
            form.Show();
        }
        #endregion

        #region Constructors
        public StiInteractionEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            Initialize();
        }
        #endregion
    }
}
