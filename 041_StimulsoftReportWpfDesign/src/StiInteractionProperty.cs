/*
 * Shows an interaction property as a fixed, localized "[Interaction]" caption with a "..." button
 * that opens the interaction editor. The constructor works out which StiInteraction to edit from
 * the first selected object and then wires up the button. A click saves an undo step on the
 * designer and then opens the editor window on that interaction object. The dialog's result is
 * read but not used to change anything here.
 */
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Editors.Interaction;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign.Chart;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiInteractionProperty : StiProperty
    {
        #region Properties
        public string Text
        {
            get
            {
                return (string)GetValue(StiInteractionProperty.TextProperty);
            }
            set
            {
                SetValue(StiInteractionProperty.TextProperty, value);
            }
        }
        public StiButton3 Button { get; set; }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiInteractionProperty), new FrameworkPropertyMetadata(""));
        #endregion

        public StiInteractionProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // The first selected object may itself be the interaction. If it is not, the
            // interaction comes from an X axis or from a report component.
            var interaction = values[0] as StiInteraction;
            if (interaction == null)
            {
                // A StiXAxis supplies its own Interaction. A StiClusteredColumnSeries matches
                // neither branch, so interaction stays null. Any other object is treated as a
                // StiComponent.
                if (values[0] is StiXAxis)
                {
                    var axis = (StiXAxis)values[0];
                    interaction = axis.Interaction as StiInteraction;
                }
                else if (!(values[0] is StiClusteredColumnSeries))
                {
                    var component = values[0] as StiComponent;
                    interaction = component.Interaction as StiInteraction;
                }
            }

            // The caption is constant and does not depend on whether an interaction was found.
            this.Text = "[" + StiLocalization.Get("PropertyMain", "Interaction") + "]";

            this.Button = new StiButton3 { Width = 20, Height = 20, IsTabStop = false, Content = "..." };
            this.Button.Click += (a, b) =>
            {
                // This runs before the window opens, so whatever UndoRedoSave records is the state
                // before any editing in the window.
                this.PropertyGrid.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Interaction"), true);
                
                // The window's owner is found from the designer rather than from the button.
                var window = new StiCloudInteractionEditorWindow(this.PropertyGrid.Designer, interaction)
                {
                    Owner = StiWindowHelper.FindWindow(this.PropertyGrid.Designer)
                };
                var res = window.ShowDialog();
            };
        }
    }
}
