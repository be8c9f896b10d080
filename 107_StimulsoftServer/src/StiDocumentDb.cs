using System.Data.SqlClient;
using Stimulsoft.Base;
using Stimulsoft.Base.Json;
using Stimulsoft.Base.Json.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    #region Class StiDocumentDb
    internal abstract class StiDocumentDb
    {
    }
    #endregion
}
