/*
 * A panel for the globalization editor window that shows a new-culture image, a localized prompt
 * and a button; clicking the button only forwards to the editor's ProcessAddCultureClick.
 */
#region Using directives

using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;
#endregion

namespace ObtaFen.Globalization
{
    [DesignTimeVisible(false)]
    public partial class StiNoCultureControl : UserControl
    {
        #region Methods

        private StiGlobalizationEditorWindow editor;

		public StiNoCultureControl(StiGlobalizationEditorWindow editor)
		{
			// Must run first: it creates imageNoData, buttonClickHere and label1, which the
			// following lines use.
			this.InitializeComponent();
		    this.editor = editor;
		    StiControlsWpfImages.InitImage(
                StiDesignerWpfImages.Guid.NewCulture(),
                imageNoData);
			this.Localize();
		}

        public void Localize()
        {
            this.buttonClickHere.Content = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            // Any colon in the localized prompt is removed before it is displayed.
            this.label1.Text = StiLocalization.Get("FormGlobalizationEditor", "CreateNewCulture").Replace(":", "");
        }

        private void ButtonClickHere_Click(object sender, RoutedEventArgs e)
        {
            editor.ProcessAddCultureClick();
        }
        #endregion
    }
}
