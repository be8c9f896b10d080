/*
 * Declares a marker attribute that holds no data and can be applied only to properties.
 */
namespace Stimulsoft.Base
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class StiDataBindingAllowedAttribute : System.Attribute
    {
        #region Constructor
        public StiDataBindingAllowedAttribute()
        {
        }
        #endregion
    }
}
