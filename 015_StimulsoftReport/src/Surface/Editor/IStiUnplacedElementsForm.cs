/*
 * Declares a modal form that lists unplaced components and can drop a given component from its
 * list.
 */
using Stimulsoft.Report.Components;
using System.Windows.Forms;

namespace Stimulsoft.Report.Surface.Editor;

public interface IStiUnplacedElementsForm
{
    DialogResult ShowDialog();

    void RemoveElement(StiComponent component);
}
