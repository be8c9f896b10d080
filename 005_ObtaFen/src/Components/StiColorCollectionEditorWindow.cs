using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;
using Color = System.Drawing.Color;

namespace ObtaFen.Components
{
    public sealed class StiColorCollectionEditorWindow : StiWindow, IComponentConnector
    {

        #region Fields
        private StiDesignerControl designerControl;
        private object style;
        private string propertyName;
        internal StiButton buttonAdd;
        internal StiButton2 buttonMoveUp;
        internal StiButton2 buttonMoveDown;
        internal StiListBox listBoxColors;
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
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocater = new Uri("/ObtaFen;component/components/sticolorcollectioneditorwindow.xaml", UriKind.Relative);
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
                    ((StiColorCollectionEditorWindow)target).KeyDown += This_KeyDown;
                    ((StiColorCollectionEditorWindow)target).Loaded += This_Loaded;
                    break;
                case 2:
                    this.buttonAdd = (StiButton)target;
                    this.buttonAdd.Click += ButtonAdd_Click;
                    break;
                case 3:
                    this.buttonMoveUp = (StiButton2)target;
                    this.buttonMoveUp.Click += ButtonMoveUp_Click;
                    break;
                case 4:
                    this.buttonMoveDown = (StiButton2)target;
                    this.buttonMoveDown.Click += ButtonMoveDown_Click;
                    break;
                case 5:
                    this.listBoxColors = (StiListBox)target;
                    this.listBoxColors.SelectionChanged += new SelectionChangedEventHandler(this.ListBoxColors_SelectionChanged);
                    break;
                case 6:
                    this.buttonOK = (StiButton)target;
                    this.buttonOK.Click += ButtonOK_Click;
                    break;
                case 7:
                    this.buttonCancel = (StiButton)target;
                    this.buttonCancel.Click += ButtonCancel_Click;
                    break;
                default:
                    _contentLoaded = true;
                    break;
            }
        }

        public StiColorCollectionEditorWindow(StiDesignerControl designerControl, object style, string propertyName)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) 
                return;

             
            this.Icon = StiDesignerIconHelper.Get();
            
            this.designerControl = designerControl;            
            this.style = style;
            this.propertyName = propertyName;

            DoScaling();
            Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "ColorCollectionEditor");
            this.buttonAdd.Content = StiLocalization.Get("Buttons", "Add");
        }

        private void DoScaling()
        {
            this.buttonMoveUp.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.MoveUp());
            this.buttonMoveDown.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.MoveDown());
        }

        private void BuildColors(Color[] colors)
        {
            listBoxColors.BeginInit();
            listBoxColors.Items.Clear();

            foreach (Color color in colors)
            {
                var colorCollectionZoneControl = new StiColorCollectionZoneControl(this, color);
                listBoxColors.Items.Add(colorCollectionZoneControl.itemView);
            }

            if (listBoxColors.Items.Count > 0)
                listBoxColors.SelectedIndex = listBoxColors.Items.Count - 1;

            listBoxColors.EndInit();
        }

        private void AddColors()
        {
            var colorCollectionZoneControl = new StiColorCollectionZoneControl(this, Color.White);
            listBoxColors.Items.Add(colorCollectionZoneControl.itemView);

            if (listBoxColors.Items.Count > 0)
                listBoxColors.SelectedIndex = listBoxColors.Items.Count - 1;
        }

        private void RefreshButtonStates()
        {
            if (listBoxColors.SelectedIndex == -1 || listBoxColors.Items.Count == 0)
            {
                buttonMoveUp.IsEnabled = false;
                buttonMoveDown.IsEnabled = false;

                return;
            }

            buttonMoveUp.IsEnabled = listBoxColors.SelectedIndex > 0;
            buttonMoveDown.IsEnabled = listBoxColors.SelectedIndex < listBoxColors.Items.Count - 1;
        }

        private void FillColors()
        {			
			var colors = new List<Color>();
			foreach (StiListBoxItemWithDelete itemWithDelete in listBoxColors.Items)
			{
				var colorCollectionZoneControl = (StiColorCollectionZoneControl)itemWithDelete.Tag;				
				colors.Add(colorCollectionZoneControl.SelectedColor);
			}

            var fillColors = new Color[colors.Count];
            colors.CopyTo(fillColors);

            this.style.GetType().GetProperty(this.propertyName).SetValue(this.style, fillColors);
        }

        internal void RemoveItem(StiListBoxItemWithDelete item)
        {
            int index = listBoxColors.Items.IndexOf(item);			
            listBoxColors.Items.RemoveAt(index);

            if (index >= listBoxColors.Items.Count) 
                index--;

            if (index < listBoxColors.Items.Count)                 
                listBoxColors.SelectedIndex = index;

            RefreshButtonStates();
        }
        #endregion

        #region Event Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= This_Loaded;

            var colors = this.style.GetType().GetProperty(this.propertyName).GetValue(this.style) as Color[];
            BuildColors(colors);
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

            FillColors();

            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            AddColors();

            RefreshButtonStates();
        }

        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxColors.SelectedItem == null) 
                return;

            if (listBoxColors.SelectedIndex > 0)
            {
                int index = listBoxColors.SelectedIndex;
                var item = listBoxColors.Items[index] as StiListBoxItemWithDelete;

                listBoxColors.Items.RemoveAt(index);
                index--;
                listBoxColors.Items.Insert(index, item);
                listBoxColors.SelectedIndex = index;
            }
        }

        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            if (listBoxColors.SelectedItem == null)                
                return;
            
            int index = listBoxColors.SelectedIndex;

            if (index >= 0 && index < listBoxColors.Items.Count - 1 && listBoxColors.Items.Count > 1)
            {
                var item = listBoxColors.Items[index] as StiListBoxItemWithDelete;

                listBoxColors.Items.RemoveAt(index);
                index++;
                listBoxColors.Items.Insert(index, item);
                listBoxColors.SelectedIndex = index;
            }
        }

        private void ListBoxColors_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshButtonStates();
        }
        #endregion
    }
}
