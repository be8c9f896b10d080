/*
 * The two service action kinds; Add is first, so it is 0.
 */
namespace Stimulsoft.Base.Services
{
    public enum StiServiceActionType
    {
        Add,
        Get
    }
}
