/*
 * Builds a WPF list of toolbox buttons, one per report component passed in, each showing the
 * component's toolbox icon and localized name. Clicks and mouse moves on every button go to
 * handlers on the shared toolbar service, and tooltips are set through the designer's tooltip
 * service. AddButtons lets callers append ready-made elements to the same panel later.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using ObtaFen.Images;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Toolbars
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed partial class StiCloudListToolboxControl : UserControl
    {
        #region Fields
        private StiCloudToolboxToolbarService service;
        private StiDesignerControl designer;
        private FrameworkElement yContainer;
        #endregion

        #region Ctor
        public StiCloudListToolboxControl(StiCloudToolboxToolbarService service, StiComponent[] comps, StiDesignerControl designer, FrameworkElement yContainer)
        {
            // InitializeComponent runs first so that panelItems exists before any button is added
            // to it.
            this.InitializeComponent();

            this.service = service;
            this.designer = designer;
            this.yContainer = yContainer;

            // A null array just leaves the list empty; otherwise buttons appear in array order.
            if (comps != null)
            {
                foreach (var c in comps)
                {
                    this.AddComponentButton(c);
                }
            }
        }
        #endregion

        #region Methods
        private void AddComponentButton(StiComponent comp)
        {
            // The icon is looked up by the component's runtime type name, not by its localized
            // name.
            var img = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(comp.GetType().Name));
            img.VerticalAlignment = VerticalAlignment.Center;
            img.Margin = new Thickness(0, 0, 6, 0);

            var txt = new TextBlock { Text = comp.LocalizedName, TextAlignment = TextAlignment.Center };
            // Turning off hit testing on the image and text lets mouse input reach the button
            // itself.
            var content = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2, 0, 2, 0), IsHitTestVisible = false };
            content.Children.Add(img);
            content.Children.Add(txt);

            // Tag keeps the component with its button, since all buttons share the same service
            // handlers.
            var btnToolboxButton = new RibbonBigButton
            {
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Center,
                Margin = new Thickness(0),
                Tag = comp,
                Height = 24,
                MinHeight = 24,
                Width = 250,
                MinWidth = 250,
                Content = content
            };
            btnToolboxButton.Click += this.service.OnButtonToolboxClick;
            btnToolboxButton.PreviewMouseMove += this.service.OnButtonMouseMove;

            this.designer.ToolTipService.SetCloudToolboxToolTip(btnToolboxButton, comp, this.yContainer, false);

            this.panelItems.Children.Add(btnToolboxButton);
        }

        /// <summary>
        /// Elements are appended after any component buttons, in list order; a null list throws
        /// when enumerated.
        /// </summary>
        public void AddButtons(List<UIElement> buttons)
        {
            foreach (UIElement button in buttons)
            {
                this.panelItems.Children.Add(button);
            }
        }
        #endregion
    }
}
