/*
 * Property-grid editor for a component reference. The bindable Text shows the referenced
 * component's name, or a localized not-assigned placeholder in brackets, next to a "..." button.
 * Clicking the button records an undo point in the report designer when one is reachable, then
 * opens a container-selection window for the first edited object as a modal dialog. After the
 * dialog closes it recomputes the text so the new choice shows. OnValueChanged sends base-class
 * value changes through the same text refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.WpfDesign
{
    public class StiCloneProperty : StiProperty
    {
		#region DependencyProperty

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", 
            typeof(string), 
            typeof(StiCloneProperty), 
            new FrameworkPropertyMetadata((string)""));
		public string Text
		{
			get
			{
				return (string)GetValue(TextProperty);
			}
			set
			{
				SetValue(TextProperty, value);
			}
		}

		#endregion

        #region Properties
        public StiButton3 Button { get; set; }
        #endregion

        protected override void OnValueChanged()
        {
            UpdateText();
        }

        private void UpdateText()
        {
            // When Value is non-null, the text is read again from the first descriptor on the
            // first target rather than from Value itself. That property is expected to hold a
            // StiComponent or null; a null component gives a null Text.
            Text = this.Value == null ?
                "[" + StiLocalization.Get("Report", "NotAssigned") + "]" :
                ((StiComponent)this.properties[0].GetValue(this.values[0]))?.Name;
        }
         
        public StiCloneProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Only the first target is used by the button, so with several selected objects the
            // others are not edited here.
            var clonedComp = values[0] as StiComponent;

            //Create Button
            this.Button = new StiButton3 { Width = 20, Height = 20, IsTabStop = false, Content = "..." };
            this.Button.Click += (a, b) =>
            {
                StiContainerSelectWindow window = new StiContainerSelectWindow(clonedComp);
                if (clonedComp?.Report?.Designer != null)
                {
                    // The undo point is saved before the dialog opens so the change made in the
                    // window can be undone as one step. It is skipped when the component, its
                    // report or its designer is null.
                    clonedComp.Report.Designer.UndoRedoSave(StiLocalization.Get("Components", "StiClone"), true);
                }
                window.Owner = StiWindowHelper.FindWindow(this.Button);
                window.ShowDialog();
                // The text is refreshed after the modal dialog closes whatever its result, since
                // ShowDialog's return value is not checked.
                this.UpdateText();
            };

            this.UpdateText();
        }
    }
}
