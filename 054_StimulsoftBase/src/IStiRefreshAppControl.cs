/*
 * Asks a control to refresh for the property name it is given.
 */
namespace Stimulsoft.Base;

public interface IStiRefreshAppControl
{
    void InvokeRefreshControl(string propertyName);
}
