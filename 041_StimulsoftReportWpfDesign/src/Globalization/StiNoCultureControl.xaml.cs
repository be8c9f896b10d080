/*
 * Shows an image and two localized texts, and hands clicks on its hyperlink to the globalization
 * editor window it was built with, so that window can add a culture.
 */
using System.Windows;

namespace Stimulsoft.Report.WpfDesign.Globalization
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiNoCultureControl
    {
        #region Fields
        private StiGlobalizationEditorWindow editor;
        #endregion

        #region Constructor
        public StiNoCultureControl(StiGlobalizationEditorWindow editor)
        {
            InitializeComponent();

            this.editor = editor;
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Images.StiDesignerWpfImages.Guid.NewCulture(), this.imageNoData);
            // Runs after InitializeComponent, because it writes to the hyperlink and label that
            // the XAML creates.
            this.Localize();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.emptyDataHyperlink.Content = Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.label1.Text = Base.Localization.StiLocalization.Get("FormGlobalizationEditor", "CreateNewCulture");
        }
        #endregion

        #region Handlers     
        /// <summary>
        /// Forwards the click to the editor given to the constructor, which does the adding.
        /// </summary>
        private void OnClickHereClick(object sender, RoutedEventArgs e)
        {
            this.editor.ProcessAddCultureClick();
        }
        #endregion
    }
}
