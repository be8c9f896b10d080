/*
 * Edits an expression or plain string property as text: Text is a two-way dependency property
 * whose change callback assigns it to Value, except while Locked during construction. The "..."
 * button picks a report and an editor mode from the type of the first selected object, saves an
 * undo point and opens the text editor. An accepted result goes into the StiExpression's Value
 * when Value is an expression object, or replaces Value otherwise. The tooltip always mirrors the
 * text, or is null when the text is empty.
 */
using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Chart;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiExpressionProperty : StiProperty
    {
        #region Properties
        public StiButton3 Button { get; set; }

        public string ToolTipText
        {
            get
            {
                return (string)GetValue(StiExpressionProperty.ToolTipTextProperty);
            }
            set
            {
                SetValue(StiExpressionProperty.ToolTipTextProperty, value);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// True only during construction; while set, edits to Text are not pushed into Value.
        /// </summary>
        private bool Locked;
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(StiExpressionProperty), new FrameworkPropertyMetadata(@"",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure, StiExpressionProperty.OnPropertyChanged));
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register("ToolTipText",
            typeof(string), typeof(StiExpressionProperty), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        #endregion

        #region Methods
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var expressionProperty = sender as StiExpressionProperty;

            if (!expressionProperty.Locked)
            {
                expressionProperty.Value = expressionProperty.Text;
            }
        }

        protected override void OnValueChanged()
        {
            // Text is rebuilt from Value.ToString, and the tooltip follows it.
            this.Text = this.Value.ToString();

            if (this.Text.Length == 0)
            {
                this.ToolTipText = null;
            }
            else
            {
                this.ToolTipText = this.Text;
            }
        }
        #endregion
        
        public string Text
        {
            get
            {
                return (string)GetValue(StiExpressionProperty.TextProperty);
            }
            set
            {
                SetValue(StiExpressionProperty.TextProperty, value);
            }
        }

        public StiExpressionProperty(object[] values, List<System.ComponentModel.PropertyDescriptor> properties) : base(values, properties)
        {
            Locked = true;

            Button = new StiButton3();
            Button.Click += (a, b) =>
            {
                var comp = this.values[0] as StiComponent;
                // For a chart series the owning component is its Parent, so the report comes from
                // that component.
                if (this.values[0] is IStiSeriesParent)
                    comp = (this.values[0] as IStiSeriesParent).Parent;

                var report = comp?.Report;
                if (report != null)
                {
                    // The undo point is saved before the editor opens, whether or not the edit is
                    // later accepted.
                    report.Designer.UndoRedoSave($"{Base.Localization.StiLocalization.Get("PropertyMain", "Expression")}", true);
                }

                bool codeEditor = false;

                // Data parameters and calculated columns take their report from the data source's
                // dictionary and are edited in the code editor.
                if (this.values[0] is StiDataParameter)
                {
                    report = (this.values[0] as StiDataParameter).DataSource.Dictionary.Report;
                    codeEditor = true;
                }

                if (this.values[0] is StiCalcDataColumn)
                {
                    report = (this.values[0] as StiDataColumn).DataSource.Dictionary.Report;
                    codeEditor = true;
                }

                if (this.values[0] is StiInteraction)
                {
                    // Interactions take their report from their parent component.
                    report = ((StiInteraction)values[0]).ParentComponent.Report;
                }

                // With no value, nothing is edited and the tooltip is left as it was.
                if (Value != null)
                {
                    if (codeEditor)
                    {
                        string exp = Value as string;
                        bool res = StiWpfTextEditor.EditText(report, ref exp, StiCodeEditorMode.EditorCode, null, true);
                        if (res)
                        {
                            if (Value is StiExpression)
                                (Value as StiExpression).Value = exp;
                            else
                                Value = exp;
                            Text = exp;
                        }
                    }
                    else
                    {
                        string exp = null;

                        // An expression object is edited through its inner Value in expression
                        // mode; a plain string is edited in text mode.
                        StiCodeEditorMode editorMode;
                        if (Value is StiExpression)
                        {
                            exp = (Value as StiExpression).Value;
                            editorMode = StiCodeEditorMode.EditorExpression;
                        }
                        else
                        {
                            exp = Value as string;
                            editorMode = StiCodeEditorMode.EditorText;
                        }
                        bool res = StiWpfTextEditor.EditText(report, ref exp, editorMode, null, true);
                        if (res)
                        {
                            // For an expression object the same instance is kept and only its
                            // Value changes; otherwise Value itself is replaced.
                            if (Value is StiExpression)
                                (Value as StiExpression).Value = exp;
                            else
                                Value = exp;
                            // Text is not locked here, so this assignment also runs
                            // OnPropertyChanged with the new text.
                            Text = exp;
                        }
                    }

                    // The tooltip is cleared for empty text and otherwise shows the whole
                    // expression.
                    if (Text.Length == 0)
                        this.ToolTipText = null;
                    else
                        this.ToolTipText = Text;
                }
            };
            Button.Width = 20;
            Button.Height = 20;
            Button.Content = "...";
            Button.IsTabStop = false;
            Button.Focusable = false;

            // Runs while Locked is true, so loading the initial text does not write back into
            // Value.
            if (this.Value == null)
                this.Text = string.Empty;
            else
                this.Text = this.Value.ToString();

            // The tooltip is set only for non-empty text; otherwise it keeps its null default.
            if (Text.Length > 0)
                ToolTipText = Text;

            Locked = false;
        }
    }
}
