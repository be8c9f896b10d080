/*
 * Lets the designer turn a ZenmezaNocoDatabase into a constructor call. For a non-null value and
 * an InstanceDescriptor target, it asks reflection for a constructor of three strings, a bool and
 * a string. It fills that constructor from Name, Alias, ConnectionString,
 * PromptUserNameAndPassword and Key. Other targets, null values or a failed lookup go to
 * StiSqlDatabaseConverter.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class ZenmezaNocoDatabaseConverter : StiSqlDatabaseConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object? value, Type? destinationType)
        {
            if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value != null))
            {
                ZenmezaNocoDatabase database = (ZenmezaNocoDatabase)value;
                var typeArray = new Type[]
                    {
                    typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string)
                    };

                // An exact parameter-type match is required; otherwise info is null and the base
                // converter is used.
                var info = typeof(ZenmezaNocoDatabase).GetConstructor(typeArray);
                if (info != null)
                {
                    // Positions line up one to one with typeArray: name, alias, connection string,
                    // prompt flag, key.
                    var objArray1 = new object[]
                        {
                        database.Name, database.Alias, database.ConnectionString, database.PromptUserNameAndPassword, database.Key
                        };
                    return CreateNewInstanceDescriptor(info, objArray1);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
