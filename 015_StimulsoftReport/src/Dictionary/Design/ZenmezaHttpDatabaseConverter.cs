/*
 * Lets the designer turn a ZenmezaHttpDatabase into a constructor call. For an InstanceDescriptor
 * request on a non-null value, it looks up a constructor of three strings, a bool and a string. It
 * passes Name, Alias, ConnectionString, PromptUserNameAndPassword and Key in that order. Any other
 * case is left to StiSqlDatabaseConverter.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class ZenmezaHttpDatabaseConverter : StiSqlDatabaseConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object? value, Type? destinationType)
        {
            if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value != null))
            {
                ZenmezaHttpDatabase database = (ZenmezaHttpDatabase)value;
                var typeArray = new Type[]
                    {
                    typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string)
                    };

                // A null result means the type has no public constructor with exactly these
                // parameter types.
                var info = typeof(ZenmezaHttpDatabase).GetConstructor(typeArray);
                if (info != null)
                {
                    // The order here must match typeArray, or the descriptor would call the
                    // constructor with mismatched arguments.
                    var objArray1 = new object[]
                        {
                        database.Name, database.Alias, database.ConnectionString, database.PromptUserNameAndPassword, database.Key
                        };
                    return CreateNewInstanceDescriptor(info, objArray1);
                }
            }
            // Also taken when the constructor lookup above fails.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
