using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Interactions;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The interaction editor of an element: the element's dashboard interaction (what hover and click do, the tool tip,
    /// the hyperlink, the drill-down page) in a property grid; a change is written into the interaction and the element
    /// redrawn.
    /// </summary>
    public class StiElementInteractionEditorForm : StiElementEditorForm
    {
        #region Properties
        /// <summary>
        /// The interaction that the editor edits (the element's own).
        /// </summary>
        public StiDashboardInteraction Interaction { get; }
        #endregion

        public StiElementInteractionEditorForm(StiElement element, StiDashboardInteraction interaction) : base(element)
        {
            Interaction = interaction;
            Text = Loc.Get("PropertyMain", "Interaction");
            ClientSize = new Size(300, 320);

            var grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, SelectedObject = interaction };
            grid.PropertyValueChanged += (sender, args) => RefreshElementView();
            Controls.Add(grid);
        }
    }
}
