/*
 * A WPF user control that loads a left-arrow image into imageArrow when constructed and can load
 * the information message-box image into icon on request.
 */
using Stimulsoft.Report.Wpf.Images;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.Editors
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudCheckBallonControl : UserControl
    {
        #region Methods

        public void SetInformationIcon()
        {
            StiReportWpfImages.InitImage(icon, StiReportWpfImages.MessageBox.Information(), false);
        }

        #endregion

        public StiCloudCheckBallonControl()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because that call loads the XAML and assigns
            // the imageArrow field; before it, the field is null.
            StiReportWpfImages.InitImage(imageArrow, StiReportWpfImages.LeftArrow.Default(), false);
        }
    }
}
