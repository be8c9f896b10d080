/*
 * Json.NET contract resolver that leaves out of serialization every property whose name matches a
 * StiTableProperty marked IsTableField in the list given to the constructor. A property named
 * Ident is the one exception. Properties with no match in the list are kept.
 */
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    public class PriviVelContractResolver : DefaultContractResolver
    {
        #region Fields
        private List<StiTableProperty> props;
        #endregion

        #region Methods.Override
        protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
        {
            var list = base.CreateProperties(type, memberSerialization);
            var result = new List<JsonProperty>();

            foreach (var property in list)
            {
                var prop = this.props.FirstOrDefault(e => e.Name == property.PropertyName);
                // Names are compared exactly and case-sensitively, and the first match in props
                // decides. Props must not be null, because it is searched once for each property.
                if (prop != null && prop.IsTableField && prop.Name != "Ident") continue;

                result.Add(property);
            }

            return result;
        }
        #endregion

        #region Methods
        public PriviVelContractResolver(List<StiTableProperty> props)
        {
            this.props = props;
        }
        #endregion
    }
}
