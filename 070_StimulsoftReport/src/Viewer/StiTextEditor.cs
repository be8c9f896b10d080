using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Edits the text of an editable text component on the view: a text box over the component;
    /// closing it writes the text back into the component.
    /// </summary>
    internal class StiTextEditor
    {
        #region Fields
        private readonly StiViewerControl viewer;
        private TextBox textBox;
        private StiSimpleText component;
        #endregion

        #region Methods
        /// <summary>
        /// Starts editing the component in the bounds on the view.
        /// </summary>
        public void Edit(StiSimpleText component, Rectangle bounds)
        {
            Close();

            this.component = component;
            textBox = new TextBox
            {
                Multiline = true,
                Bounds = bounds,
                Text = component.TextValue ?? component.GetTextValue()
            };
            textBox.Leave += (sender, e) => Close();
            viewer.View.Controls.Add(textBox);
            textBox.Focus();
        }

        /// <summary>
        /// Ends editing: the text goes back into the component.
        /// </summary>
        public void Close()
        {
            if (textBox == null) return;

            var box = textBox;
            textBox = null;
            component.TextValue = box.Text;
            viewer.View.Controls.Remove(box);
            box.Dispose();
            viewer.View.Invalidate();
            component = null;
        }
        #endregion

        public StiTextEditor(StiViewerControl viewer)
        {
            this.viewer = viewer;
        }
    }
}
