using System;
using System.Linq;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using Xunit;

namespace Stimulsoft.Report.Tests
{
    public class PropertyGridIdTests
    {
        /// <summary>
        /// A property object made from an id alone edits the property of the id's name (the V2 designer's grid rows read
        /// and write it by reflection): the ids of a text's border, font, margins, conditions, interaction and dock style
        /// and of a chart's legend name properties of those objects, of the types the rows edit.
        /// </summary>
        [Fact]
        public void IdsNameTheEditedProperties()
        {
            var cases = new (Type Owner, StiPropertyObjectId Id, Type ValueType)[]
            {
                (typeof(StiText), StiPropertyObjectId.Border, typeof(Stimulsoft.Base.Drawing.StiBorder)),
                (typeof(StiText), StiPropertyObjectId.Font, typeof(System.Drawing.Font)),
                (typeof(StiText), StiPropertyObjectId.Margins, typeof(StiMargins)),
                (typeof(StiText), StiPropertyObjectId.Conditions, typeof(StiConditionsCollection)),
                (typeof(StiText), StiPropertyObjectId.Interaction, typeof(StiInteraction)),
                (typeof(StiText), StiPropertyObjectId.DockStyle, typeof(StiDockStyle)),
                (typeof(StiChart), StiPropertyObjectId.Legend, typeof(StiLegend)),
            };

            var wrong = cases.Where(c => !c.ValueType.IsAssignableFrom(c.Owner.GetProperty(c.Id.ToString())?.PropertyType ?? typeof(void)))
                .Select(c => c.Owner.Name + "." + c.Id).ToList();

            Assert.Empty(wrong);
        }
    }
}
