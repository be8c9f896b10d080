using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Controls;

/// <summary>
/// A tree view box that also tells the object of the picked node (SelectedItem: its tag, such as
/// the data column of a data tree) and holds a second button, which the forms that use the box
/// keep hidden (ShowButton2 false): the box draws no second button.
/// </summary>
[ToolboxItem(false)]
public class StiTreeViewMultiBox : StiTreeViewBox
{
    #region Properties
    /// <summary>
    /// The tag of the node picked last, set before the owner's ValueChanged handlers run.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object SelectedItem { get; private set; }

    [DefaultValue(false)]
    [Category("Stimulsoft")]
    public bool ShowButton2 { get; set; }

    [DefaultValue(null)]
    [Category("Stimulsoft")]
    public Image ButtonBitmap2 { get; set; }
    #endregion

    public StiTreeViewMultiBox()
    {
        // Subscribed first, so the owners' handlers of ValueChanged read the picked item.
        this.ValueChanged += (sender, e) => this.SelectedItem = e.TreeView?.SelectedNode?.Tag;
    }
}
