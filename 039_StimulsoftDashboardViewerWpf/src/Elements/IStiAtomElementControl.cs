using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    /// <summary>
    /// An element control that draws its element through an atom: the chart's sort menu renders the atom again after a
    /// new sort and has the control repaint.
    /// </summary>
    public interface IStiAtomElementControl
    {
        StiWpfElementAtom GetAtom();

        void Invalidate();
    }
}
