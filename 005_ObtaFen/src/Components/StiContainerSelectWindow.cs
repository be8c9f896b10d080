using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace ObtaFen.Components
{
    public sealed class StiContainerSelectWindow : StiWindow, IComponentConnector
    {

        #region Fields
        private StiDesignerControl designerControl;
        private StiComponent component;
        private List<StiComponent> datas;
        internal StiListBox listBoxPanels;
        internal StiButton buttonOK;
        internal StiButton buttonCancel;
        private bool _contentLoaded;
        #endregion

        #region Methods
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            Uri resourceLocater = new Uri("/ObtaFen;component/components/sticontainerselectwindow.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "10.0.13.0")]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((StiContainerSelectWindow)target).KeyDown += This_KeyDown;
                    ((StiContainerSelectWindow)target).Loaded += This_Loaded;
                    break;
                case 2:
                    this.listBoxPanels = (StiListBox)target;
                    this.listBoxPanels.MouseDoubleClick += ListBoxPanelsDoubleClick;
                    break;
                case 3:
                    this.buttonOK = (StiButton)target;
                    this.buttonOK.Click += ButtonOK_Click;
                    break;
                case 4:
                    this.buttonCancel = (StiButton)target;
                    this.buttonCancel.Click += ButtonCancel_Click;
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }

        public StiContainerSelectWindow(StiDesignerControl designerControl, StiComponent component)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) 
                return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.PanelsCloning;

            this.designerControl = designerControl;
            this.component = component;
            Localize();
        }

        public void Localize()
        {
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormTitles", "ContainerSelectForm");
            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void Build()
        {
            StiComponentsCollection comps = this.component.Page.Report.GetComponents();

            this.listBoxPanels.Items.Clear();
            StiListBoxItem itemNone = new StiListBoxItem();
            itemNone.Content = "[" + Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]";
            this.listBoxPanels.Items.Add(itemNone);
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiComponent>();
            foreach (StiComponent comp in comps)
            {
                if (comp is StiContainer && comp != component && !(comp is StiBand) && !(comp is StiPage))
                {
                    this.datas.Add(comp);
                    var item = new StiListBoxItem();
                    item.Content = comp.Name;
                    this.listBoxPanels.Items.Add(item);

                    if (comp == ((IStiClone)this.component).Container)
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                }
            }
        }
        #endregion

        #region Event Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= This_Loaded;

            Build();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            if (this.listBoxPanels.SelectedIndex > 0)
                ((IStiClone)this.component).Container = (StiContainer)this.datas[this.listBoxPanels.SelectedIndex - 1];
            else
                ((IStiClone)this.component).Container = null;

            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ListBoxPanelsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            ButtonOK_Click(null, null);
        }
        #endregion
    }
}
