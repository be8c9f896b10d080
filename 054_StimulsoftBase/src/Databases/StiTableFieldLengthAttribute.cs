using System;

namespace Stimulsoft.Base.Databases;

/// <summary>
/// Limits the length of a string table field; without it a string field has no size limit.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiTableFieldLengthAttribute : Attribute
{
    #region Properties
    public int Length { get; }
    #endregion

    #region Constructors
    public StiTableFieldLengthAttribute(int length)
    {
        this.Length = length;
    }
    #endregion
}
