using Stimulsoft.Base.Json.Utilities;
using System.Numerics;
using System.Xml.Serialization;
using Stimulsoft.Base.Json.Linq;

#if NET20
using Stimulsoft.Base.Json.Utilities.LinqBridge;
#else
using System.Dynamic;
#endif

namespace Stimulsoft.Base.Json.Converters
{
    internal interface IXmlElement : IXmlNode
    {
        void SetAttributeNode(IXmlNode attribute);
        string GetPrefixOfNamespace(string namespaceUri);
        bool IsEmpty { get; }
    }
}
