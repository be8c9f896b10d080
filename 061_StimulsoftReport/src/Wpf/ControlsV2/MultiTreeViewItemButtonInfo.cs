/*
 * A small button for a tree item's info area, built as either an attachment button or an error
 * button. The constructor fixes the type and fills a normal and a white icon property for the
 * themed template to show. The type cannot change later, and CurrentIconType lets the owning item
 * decide what a click does.
 */
using Stimulsoft.Report.Wpf.Images;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class MultiTreeViewItemButtonInfo : Button, IStiWpfV2Control
    {
        /// <summary>
        /// The icon image for the button's type, set once in the constructor.
        /// </summary>
        public static readonly DependencyProperty IconNormalProperty = DependencyProperty.Register(
            "IconNormal",
            typeof(ImageSource),
            typeof(MultiTreeViewItemButtonInfo));

        /// <summary>
        /// A second variant of the icon, set alongside IconNormal; the control template decides
        /// which one is shown.
        /// </summary>
        public static readonly DependencyProperty IconWhiteProperty = DependencyProperty.Register(
            "IconWhite",
            typeof(ImageSource),
            typeof(MultiTreeViewItemButtonInfo));

        public enum IconType
        {
            Attachment,
            Error
        }

        private IconType iconType;

        #region Methods
        /// <summary>
        /// Without an argument the button becomes an attachment button.
        /// </summary>
        public MultiTreeViewItemButtonInfo()
            : this(IconType.Attachment)
        {
        }

        public MultiTreeViewItemButtonInfo(IconType iconType)
        {
            // In design mode it returns before iconType is stored, so the field keeps its default,
            // Attachment, and neither icon is set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);

            this.iconType = iconType;
            // Any type other than Attachment gets the error icons.
            if (iconType == IconType.Attachment)
            {
                SetValue(IconNormalProperty, StiReportWpfImages.ToReportWpfBitmapImage(StiReportWpfImages.Editor.Attachment()));
                SetValue(IconWhiteProperty, StiReportWpfImages.ToReportWpfBitmapImage(StiReportWpfImages.Editor.AttachmentWhite()));
            }
            else
            {
                SetValue(IconNormalProperty, StiReportWpfImages.ToReportWpfBitmapImage(StiReportWpfImages.Editor.Error()));
                SetValue(IconWhiteProperty, StiReportWpfImages.ToReportWpfBitmapImage(StiReportWpfImages.Editor.ErrorWhite()));
            }
        }

        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.MultiTreeViewItemButtonInfo;
		#endregion

		#region Properties
		/// <summary>
		/// Read by MultiTreeViewItem to choose between showing an error and notifying the tree.
		/// </summary>
		public IconType CurrentIconType
        {
            get
            {
                return this.iconType;
            }
        }
        #endregion
    }
}
