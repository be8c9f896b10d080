using System;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Base.Databases;

/// <summary>
/// A column of a table: a property of the element type, or (without a property) the Content column
/// of a JSON table, which holds the whole element as JSON.
/// </summary>
public class StiTableProperty
{
    public string Name { get; set; }

    public Type Type { get; set; }

    public PropertyInfo PropertyInfo { get; }

    /// <summary>
    /// The column that holds the whole element (it stands for no property).
    /// </summary>
    public bool IsJson => PropertyInfo == null;

    /// <summary>
    /// The property is marked as a table field, so it has a column of its own.
    /// </summary>
    public bool IsTableField => PropertyInfo != null && PropertyInfo.GetCustomAttributes(typeof(StiTableFieldAttribute), true).Any();

    public StiTableProperty()
    {
    }

    public StiTableProperty(PropertyInfo propertyInfo)
    {
        PropertyInfo = propertyInfo;
        Name = propertyInfo.Name;
        Type = propertyInfo.PropertyType;
    }
}
