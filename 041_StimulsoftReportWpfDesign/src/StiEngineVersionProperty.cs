/*
 * Offers a fixed list of two choices, EngineV1 and EngineV2, through the read-only Items property,
 * which is filled once in the constructor.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Engine;
using System.Collections.Generic;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiEngineVersionProperty : StiProperty
    {
        public object Items { get; }

        public StiEngineVersionProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            Items = new object[]
            {
                StiEngineVersion.EngineV1,
                StiEngineVersion.EngineV2
            };
        }
    }
}
