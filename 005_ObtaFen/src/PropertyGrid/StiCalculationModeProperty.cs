/*
 * Presents a report's calculation mode as a two-item combo box, with compilation at index 0 and
 * interpretation at index 1, built once the control first loads. The constructor only subscribes
 * to Loaded. Initialize then reads the mode from the first selected object, which must be a
 * StiReport, and wires the selection handler. A selection change goes through OnSelectionChanged,
 * which may ask for confirmation before switching to compilation. SetCalculationMode then applies
 * the mode and turns off the designer's code page.
 */
#region Using directives

using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;

#endregion

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCalculationModeProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Created in Initialize and null until the control has loaded; OnSelectionChanged reads it
        /// to learn the chosen index.
        /// </summary>
        private StiComboBox comboBox = null;
        #endregion

        #region Properties
        /// <summary>
        /// True while OnSelectionChanged sets SelectedIndex itself, so the SelectionChanged event
        /// raised by that assignment returns at once instead of running the switch again.
        /// </summary>
        private bool lockChanged;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            // After the loop this holds the value read from the last object that exposes
            // PropertyName, and InvokeValueChanged receives it as the old value.
            object oldValue = null;

            foreach (var obj in Objs)
            {
                // The property is looked up per object by its runtime type, so objects whose type
                // lacks it are skipped without error.
                var prop = obj.GetType().GetProperty(PropertyName);
                if (prop != null)
                {
                    oldValue = prop.GetValue(obj);
                    prop.SetValue(obj, value);
                }
            }
            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false);

            InvokeValueChanged(oldValue, value);

            // The ribbon's code page state is refreshed last, after the report update and the
            // change notification.
            Shell.designerControl.RibbonMenu.UpdateCodePageState();
        }
        
        private void Initialize()
        {
            var grid = CreateGrid(null, 32);
            
            this.comboBox = new StiComboBox
            {
                ItemsSource = new string[]
				{
					StiLocalization.Get("PropertyEnum", "StiCalculationModeCompilation"),
					StiLocalization.Get("PropertyEnum", "StiCalculationModeInterpretation")
				},
            };
            this.comboBox.SetValue(Grid.ColumnProperty, 1);

            var report = (StiReport)this.Objs[0];
            // Any mode other than Compilation maps to index 1: Interpretation selects 1 and
            // Compilation selects 0.
            this.comboBox.SelectedIndex = report.CalculationMode != StiCalculationMode.Compilation ? 1 : 0;
            this.comboBox.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);

            grid.Children.Add(this.comboBox);
        }

        /// <summary>
        /// After switching mode the builder's code tab is unchecked, then the
        /// builder is told the code page is now off.
        /// </summary>
        private void SetCalculationMode(StiReport report, StiCalculationMode mode)
        {
            report.SetCalculationMode(mode);

            Shell.designerControl.Builder.codePage.IsChecked = false;
            Shell.designerControl.Builder.UpdateCodePageState(Shell.designerControl.Builder.codePage.IsChecked == true);
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the events raised by this handler's own SelectedIndex assignments in the
            // Question branch.
            if (this.lockChanged) return;

            if (this.comboBox.SelectedIndex == 0)
            {
                // Index 0 means compilation, and whether it is applied depends on the designer's
                // CompilationAccess option; with any value other than Access or Question no mode
                // is set here.
                if (StiOptions.Designer.CompilationAccess == StiCompilationAccess.Access)
                {
                    SetCalculationMode((StiReport)this.Objs[0], StiCalculationMode.Compilation);
                }
                else if (StiOptions.Designer.CompilationAccess == StiCompilationAccess.Question)
                {
                    var window = new StiCompilationModeEnablingWindow();
                    window.Owner = Shell.designerControl.Parameters.GetRootWindow();

                    // Set before the dialog so the SelectedIndex writes below don't re-enter this
                    // handler; it is cleared after both branches.
                    this.lockChanged = true;

                    if (window.ShowDialog() == true)
                    {
                        this.comboBox.SelectedIndex = 0;
                        SetCalculationMode((StiReport)this.Objs[0], StiCalculationMode.Compilation);
                    }
                    else
                    {
                        // A declined or closed dialog moves the combo back to interpretation and
                        // applies that mode, so the list and the report stay in step.
                        this.comboBox.SelectedIndex = 1;
                        SetCalculationMode((StiReport)this.Objs[0], StiCalculationMode.Interpretation);
                    }

                    this.lockChanged = false;
                }
            }
            else
            {
                // Switching to interpretation needs no confirmation.
                SetCalculationMode((StiReport)this.Objs[0], StiCalculationMode.Interpretation);
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed first so Initialize runs only on the first Loaded event, even if the
            // control is unloaded and loaded again.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            Initialize();
        }
        #endregion

        public StiCalculationModeProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName)
            : base(propertyGrid, objs, propertyName)
        {
            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }
    }
}
