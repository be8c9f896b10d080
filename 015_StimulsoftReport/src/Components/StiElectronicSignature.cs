namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the electronic signature component: the place on a page where the user of the
    /// viewer signs. The viewer keeps the signatures of the document it shows in a list of them;
    /// drawing and signing come with the viewer's signature forms.
    /// </summary>
    public class StiElectronicSignature : StiComponent
    {
    }
}
