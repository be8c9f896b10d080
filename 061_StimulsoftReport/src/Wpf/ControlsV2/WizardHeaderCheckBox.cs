/*
 * Provides a theme-styled check box used as a wizard step header. It carries a title, a step
 * number and a left-part visibility as dependency properties for its template, along with a plain
 * Description property. The theme is loaded in the constructor except in the designer.
 */
#region Imports

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

#endregion


namespace Stimulsoft.Report.Wpf.ControlsV2
{
    #region Class WizardHeaderCheckBox
    [DesignTimeVisible(false)]
    public class WizardHeaderCheckBox : CheckBox, IStiWpfV2Control
    {
        #region IStiV2Control
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.WizardHeaderCheckBox;
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// ShowLeft defaults to Visible; Title and Number have no default, so they are null until
        /// set.
        /// </summary>
        public static readonly DependencyProperty ShowLeftProperty = DependencyProperty.Register("ShowLeft", typeof(Visibility), typeof(WizardHeaderCheckBox), new PropertyMetadata(Visibility.Visible));       
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(WizardHeaderCheckBox));      
        public static readonly DependencyProperty NumberProperty = DependencyProperty.Register("Number", typeof(string), typeof(WizardHeaderCheckBox));
        #endregion

        #region Properties
        /// <summary>
        /// A plain CLR property rather than a dependency property, so bindings cannot target it and
        /// setting it raises no change notification.
        /// </summary>
        public string Description { get; set; }

        public Visibility ShowLeft
        {
            get => (Visibility)GetValue(ShowLeftProperty);
            set => SetValue(ShowLeftProperty, value);
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }              

        public string Number
        {
            get => (string)GetValue(NumberProperty);
            set => SetValue(NumberProperty, value);
        }                     
        #endregion
        
        #region Ctor
        public WizardHeaderCheckBox()
        {
            // In the designer the constructor returns before loading the control theme.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
    #endregion    
}
