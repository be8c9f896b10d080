using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using IDropDownPopup = Stimulsoft.Report.Wpf.ControlsV2.IDropDownPopup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Viewer
{
    [ToolboxItem(false)]
    public class StiMultiPagesUserControl : UserControl, 
        IDropDownPopup, IComponentConnector
    {
        #region Fields
        private int pageWidth;
        private int pageHeight;
        private object dropDownButton;
        private bool _contentLoaded;
        #endregion 

        #region Methods.Events
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.InvalidateVisual();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DependencyObject parent = DropDownButton as DependencyObject;
                do
                {
                    if (parent == null) break;
                    parent = LogicalTreeHelper.GetParent(parent);
                }
                while (!(parent is StiWpfViewerControl));
                if (parent is StiWpfViewerControl)
                {
                    StiWpfViewerControl viewer = parent as StiWpfViewerControl;
                    if (viewer != null)
                    {
                        viewer.SetZoomMultiplePages(this.pageWidth, this.pageHeight);
                    }
                }
                ((DropDownButton)this.DropDownButton).IsChecked = false;
                e.Handled = true;
            }
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.InvalidateVisual();
        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            ImageSource image = new System.Windows.Media.Imaging.BitmapImage(
                new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Viewer/Images/Page.gif", UriKind.RelativeOrAbsolute));
            
            Point p = this.PointFromScreen(
                new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
            
            Pen borderPen = new Pen(new SolidColorBrush(SystemColors.ControlDarkColor), 1);

            this.pageWidth = 0;
            this.pageHeight = 0;

            for (int i = 0; i < 6; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    Rect rect = new Rect(i * 26 + 4, k * 26 + 4, 20, 20);

                    Brush brush = null;
                    if ((p.X >= rect.X) && (p.Y >= rect.Y) && (p.X < this.Width) && (p.Y < this.Height))
                    {
                        this.pageWidth = Math.Max(this.pageWidth, i + 1);
                        this.pageHeight = Math.Max(this.pageHeight, k + 1);
                        brush = StiThemesHelper.GetResource("ToolBarControlBackgroundMouseOver", this) as Brush;
                    }

                    StiWpfDrawing.DrawRoundedRectangle(dc, brush, borderPen, rect, 2, 2);
                    dc.DrawImage(image, new Rect(rect.X + 3, rect.Y + 3, 15, 15));
                }
            }

            // Label
            Rect rect1 = new Rect(4, 82, 150, 21);
            StiWpfDrawing.DrawRoundedRectangle(dc, Brushes.White, new Pen(
                SystemColors.ControlDarkBrush, 1f), rect1, 2, 2);

            String str = StiLocalization.Get("FormViewer", "ZoomXXPagesCancel");
            if ((this.pageWidth >= 1) && (this.pageHeight >= 1))
            {
                str = string.Format(
                    StiLocalization.Get("FormViewer", "ZoomXXPages"), 
                    this.pageWidth, this.pageHeight);
            }

            FormattedText text = new FormattedText(
                str, System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface("Arial"), 
                10, System.Windows.Media.Brushes.Black);

            Point pointText = new Point(
                rect1.X + (rect1.Width - text.Width) / 2,
                rect1.Y + (rect1.Height - text.Height) / 2);

            dc.DrawText(text, pointText);
        }

        private void StiMultiPagesUserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.pageWidth = 0;
            this.pageHeight = 0;
            this.InvalidateVisual();
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public object DropDownButton
        {
            get
            {
                return this.dropDownButton;
            }
            set
            {
                this.dropDownButton = value;
            }
        }
        #endregion

        #region Constructors

        public StiMultiPagesUserControl()
        {
            StiThemesHelper.LoadTheme(this);
            this.InitializeComponent(); 
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(StiMultiPagesUserControl_IsVisibleChanged);
        }

        #endregion

        #region InitializeComponent
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
        	if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
            
			System.Uri resourceLocater = new System.Uri("/Stimulsoft.Report.Xbap;component/viewer/stimultipagesusercontrol.xaml", System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
        #endregion
    }

    internal class StiPageDrawing
    {
        internal double left;
        internal double top;
        internal double width;
        internal double height;
        internal bool visible = true;

        internal int line;
        internal string name;

        public StiPageDrawing()
        {
        }
    }
}
