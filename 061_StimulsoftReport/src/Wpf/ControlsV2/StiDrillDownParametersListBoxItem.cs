using Stimulsoft.Report.Wpf.Helpers;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDrillDownParametersListBoxItem : ListBoxItem, IStiWpfV2Control
    {
        #region Properties
        private StiDrillDownParametersListBox listBox = null;

        public static readonly DependencyProperty DeleteIconProperty = DependencyProperty.Register("DeleteIcon", typeof(object), typeof(StiDrillDownParametersListBoxItem));
        #endregion

        #region Methods
        public StiDrillDownParametersListBoxItem() : this(null)
        {
        }

        public StiDrillDownParametersListBoxItem(StiDrillDownParametersListBox listBox)
		{
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);

            this.listBox = listBox;

            this.SetValue(DeleteIconProperty, Images.StiReportWpfImages.ToReportWpfImage(Images.StiReportWpfImages.SystemParts.Remove()));
        }

        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDrillDownParametersListBoxItem;
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonDelete = GetTemplateChild("PART_ButtonDelete") as Button;
            if (buttonDelete != null)
            {
                buttonDelete.Click += DeleteButton_Click;
            }
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            listBox?.DeleteItem(this);
        }
        #endregion
    }
}
