/*
 * Has no StringEnumConverter and starts at 0, so CreatedAsc is its default, which is why FetchAll
 * sets CreatedDesc (1) explicitly.
 */
namespace Stimulsoft.Server.Accounts.Objects
{
    public enum StiWorkspaceOrderType
    {
        CreatedAsc,
        CreatedDesc,
        NameAsc,
        NameDesc
    }
}
