/*
 * Provides an expression editor that accepts items dropped from the designer's tree, turning each
 * item's tag into expression text, and an adorner that draws a thin pulsing bar. The host calls
 * OnOpened to attach the editor's preview drag handlers and OnClosed to detach them, so the two
 * calls must be paired. On a drop, GetDragDropText maps the dragged node's tag to text, which is
 * appended to the end of the editor and then selected. Setting Report chooses C# highlighting for
 * C# and JS reports and VB highlighting for any other language.
 */
#region Using directives

using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Services;
using Stimulsoft.Editor.Wpf.Highlighting;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Localization;
using Stimulsoft.Wizard.Wpf.Designer;
using Stimulsoft.Editor.Wpf;
using System.Windows.Resources;
using StiSwitchButton = Stimulsoft.Controls.Wpf.ControlsV3.StiButton;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Helpers;
using System.Windows.Controls.Primitives;

#endregion

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// Interaction logic for StiExpressionControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiExpressionControl : UserControl
    {
        #region Fields
        
        /// <summary>
        /// Text of the last drop; Editor_PreviewDrop sets it and Window_DragDropComplete clears it
        /// along with the adorner.
        /// </summary>
        private string textDrag = null;
        /// <summary>
        /// Last pointer position over the editor during a drag, written only when the position has
        /// changed.
        /// </summary>
        private Point codeEditorOldCurrentPosition;//for drag and drop - drop items created from treeview item
        /// <summary>
        /// Adorner shown during a string drag; null while none is attached.
        /// </summary>
        private StiStringAdorner stringAdorner = null;

        #endregion

        public StiExpressionControl()
        {
            this.InitializeComponent();
        }

        public StiReport Report
        {
            set
            {
                if (value != null)
                {
                    var extension = value.ScriptLanguage == StiReportLanguageType.CSharp || value.ScriptLanguage == StiReportLanguageType.JS ? ".cs" : ".vb";

                    Editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(extension);
                }
            }
        }

        public void Localize()
        {
        }

        public void OnOpened()
        {
            // DragEnter and DragOver share one handler, so the Move effect is set from the moment
            // the pointer enters the editor.
            Editor.PreviewDragOver += Editor_PreviewDragOver;
            Editor.PreviewDragEnter += Editor_PreviewDragOver;
            Editor.PreviewDrop += Editor_PreviewDrop;
        }

        public void OnClosed()
        {
            Editor.PreviewDragOver -= Editor_PreviewDragOver;
            Editor.PreviewDragEnter -= Editor_PreviewDragOver;
            Editor.PreviewDrop -= Editor_PreviewDrop;
        }

        private void StringDragAnimationStop()
        {
            if (stringAdorner != null)
            {
                // The layer is found through the adorned element; the field is cleared even when
                // no layer is found.
                var layer = AdornerLayer.GetAdornerLayer(stringAdorner.AdornedElement);
                if (layer != null) layer.Remove(stringAdorner);
                stringAdorner = null;
            }
        }

        /// <summary>
        /// The tag checks run one after another with no else, so a tag matching several types takes
        /// the last match. For example, a function with three argument names yields "Name(,,)" and
        /// one with no arguments yields "Name()".
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string textDrop = null;
            if (treeItem.Tag is string) textDrop = treeItem.Tag.ToString();

            var aggregateService = treeItem.Tag as StiAggregateFunctionService;
            if (aggregateService != null) textDrop = (aggregateService as StiService).ServiceName + "()";

            var variable = treeItem.Tag as StiVariable;
            if (variable != null) textDrop = StiVariable.GetExpressionString(variable);

            var function = treeItem.Tag as StiFunction;
            if (function != null) textDrop = string.Format("{0}({1})", function.FunctionName, function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1));

            var formatService = treeItem.Tag as StiFormatService;
            if (formatService != null) textDrop = "Format(\"" + formatService.NativeFormatString + "\", \"\")";

            var resource = treeItem.Tag as StiResource;
            if (resource != null) textDrop = StiHyperlinkProcessor.CreateResourceName(resource.Name);

            // An unrecognised tag type leaves the text empty, and then nothing is inserted.
            if (string.IsNullOrEmpty(textDrop))
                return string.Empty;

            if (StiHyperlinkProcessor.IsResourceHyperlink(textDrop))
                return textDrop;

            // Text with no brace is wrapped after any "IDENT" is removed, and the next step strips
            // the braces again, so "Sum()" comes back as "Sum()". Text that already starts with
            // "{", such as "{Var}", loses its first and last characters and becomes "Var".
            if (textDrop.IndexOf("{", StringComparison.InvariantCulture) == -1)
                textDrop = "{" + textDrop.Replace("IDENT", "") + "}";

            if (textDrop[0] == '{')
                textDrop = textDrop.Substring(1, textDrop.Length - 2);

            return textDrop;
        }

        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            StringDragAnimationStop();
            textDrag = null;
        }

        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Marking the event handled with a Move effect keeps the editor's default drag
            // processing from acting on it.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            var point = e.GetPosition(Editor);
            if (point != codeEditorOldCurrentPosition)
            {
                codeEditorOldCurrentPosition = point;
            }
        }

        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            // When the designer has no active drag, the event stays unhandled and the editor's
            // normal drop behaviour still applies.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;
            
            e.Handled = true;
            
            textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);

            if (string.IsNullOrEmpty(textDrag))
                return;

            // The text goes at the end, not at the pointer position. Selecting the appended range
            // lets the user see it or overwrite it at once.
            Editor.Text += textDrag;
            var length = textDrag.Length;
            Editor.Select(Editor.Text.Length - length, length);
        }
    }

    #region StiStringAdorner
    /// <summary>
    /// Thin vertical bar drawn over an element and moved by offsets that are applied through its
    /// transform.
    /// </summary>
    [DesignTimeVisible(false)]
    internal sealed class StiStringAdorner : Adorner
    {
        private Rectangle child;
        private double leftOffset, topOffset;

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Outlines the bar at its measured size, for example 2 wide by the height passed to
            // the constructor, with a 0.5-wide black pen.
            var rect = new Rect(child.DesiredSize);
            var pen = new Pen(new SolidColorBrush(Colors.Black), 0.5);
            drawingContext.DrawRectangle(null, pen, rect);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            child.Measure(constraint);
            return child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is not checked because VisualChildrenCount reports exactly one child.
            return child;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The translation is added after the layer's own transform, so the offsets are
            // measured from the adorned element.
            result.Children.Add(new TranslateTransform(leftOffset, topOffset));
            return result;
        }

        public void SetOffsets(double leftOffset, double topOffset)
        {
            this.leftOffset = leftOffset;
            this.topOffset = topOffset;

            var layer = Parent as AdornerLayer;
            // Updating the layer makes it ask GetDesiredTransform again, so the new offsets take
            // effect.
            if (layer != null) layer.Update(AdornedElement);
        }

        public StiStringAdorner(UIElement element, double height)
            : base(element)
        {
            this.child = new Rectangle()
            {
                Width = 2,
                Height = height
            };

            this.AllowDrop = true;

            // Opacity goes from 0.6 to 1.0 over one second and back, and repeats until the adorner
            // is removed.
            var animation = new DoubleAnimation(0.6, 1.0, new Duration(TimeSpan.FromSeconds(1.0)))
            {
                AutoReverse = true,
                RepeatBehavior = RepeatBehavior.Forever
            };

            this.BeginAnimation(OpacityProperty, animation);
        }
    }
    #endregion
}
