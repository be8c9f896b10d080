namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The connection string editor of OData: the service's address, user and password.
    /// </summary>
    public class ODataConnectionEditor : Stimulsoft.Database.Connection.StiConnectionStringEditorForm
    {
        public ODataConnectionEditor()
            : base("OData", null, "Url", "UserName", "Password")
        {
        }
    }
}
