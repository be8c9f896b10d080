namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// What accepting a TAC session's changes makes: a new document, or a new revision of the document.
    /// </summary>
    public enum AcceptTacAction
    {
        NewDocument,
        NewRevision
    }
}
