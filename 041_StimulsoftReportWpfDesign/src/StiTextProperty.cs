/*
 * Edits a text value in the property grid through a Text dependency property and a "..." button
 * that opens the expression editor. Text and Value are kept in step both ways. OnPropertyChanged
 * copies Text into Value, and OnValueChanged copies the string form of Value back into Text and
 * ToolTipText. The Locked field blocks the first direction while the constructor fills Text.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using System.Collections.Generic;


namespace Stimulsoft.Report.WpfDesign
{
    public class StiTextProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// True only during construction, so the initial Text assignment does not write back into
        /// Value.
        /// </summary>
        private bool Locked = false;
        #endregion

        #region Properties
        public string ToolTipText
        {
            get
            {
                return this.GetValue(ToolTipTextProperty) as string;
            }
            set
            {
                this.SetValue(ToolTipTextProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 Button { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Change callback for Text; when not locked, any edit of the bound text replaces Value
        /// with the string itself.
        /// </summary>
        private static void OnPropertyChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var textProperty = sender as StiTextProperty; 
            if (!textProperty.Locked) textProperty.Value = textProperty.Text;
        }

        /// <summary>
        /// Rebuilds Text from Value, and sets ToolTipText to null for an empty string or to the
        /// text otherwise.
        /// </summary>
        protected override void OnValueChanged()
        {
            this.Text = this.Value.ToString();
            if (this.Text.Length == 0) this.ToolTipText = null;
            else this.ToolTipText = this.Text;
        }
        #endregion

        public StiTextProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties)
            : base(values, properties)
        {
            this.Locked = true;

            #region ButtonBorder
            this.Button = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3();

            // Edits the first selected object, expected to be a StiText, in expression mode. Value
            // is reassigned from a clone of the component's Text after the editor call returns,
            // with no check of how the editor was closed.
            this.Button.Click += (sender, e) =>
            {
                var component = values[0] as StiText;

                StiWpfTextEditor.EditSystemText(component.Report, component, StiCodeEditorMode.EditorExpression);
                this.Value = component.Text.Clone();
                if (this.Text.Length == 0) this.ToolTipText = null;
                else this.ToolTipText = this.Text;
            };

            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            #endregion

            // A null Value gives an empty Text and leaves ToolTipText at its null default;
            // otherwise the tooltip is set only for non-empty text.
            if (this.Value == null)
            {
                this.Text = string.Empty;
            }
            else
            {
                this.Text = this.Value.ToString();
                if (this.Text.Length > 0) this.ToolTipText = this.Text;
            }

            this.Locked = false;
        }

        #region Dependency Properties
        /// <summary>
        /// Text defaults to an empty string and binds two-way by default, so typing in a bound box
        /// reaches OnPropertyChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty TextProperty =
            System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(StiTextProperty),
            new System.Windows.FrameworkPropertyMetadata(
                "",
                System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure |
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                System.Windows.FrameworkPropertyMetadataOptions.AffectsRender,
                new System.Windows.PropertyChangedCallback(StiTextProperty.OnPropertyChanged)));

        /// <summary>
        /// No change callback; ToolTipText is only written by this class.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ToolTipTextProperty =
            System.Windows.DependencyProperty.Register("ToolTipText", typeof(string), typeof(StiTextProperty),
            new System.Windows.FrameworkPropertyMetadata(
                null,
                System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion
    }
}
