using System;
using Stimulsoft.Base.Json.Utilities;
using System.Xml.Serialization;
using Stimulsoft.Base.Json.Linq;

#if NET20
using Stimulsoft.Base.Json.Utilities.LinqBridge;
#else
using System.Numerics;
#endif

namespace Stimulsoft.Base.Json.Converters
{
    internal interface IXmlDeclaration : IXmlNode
    {
        string Version { get; }
        string Encoding { get; set; }
        string Standalone { get; set; }
    }
}
