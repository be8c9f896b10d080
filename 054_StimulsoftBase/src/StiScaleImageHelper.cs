/*
 * Declares a delegate type that returns a StiScaleImage for a given name and size.
 */
namespace Stimulsoft.Base;

public static class StiScaleImageHelper
{
    #region Delegates
    public delegate StiScaleImage MethodGetByName(string name, StiImageSize size);
    #endregion
}
