/*
 * Declares an empty internal abstract class that holds no members or behaviour.
 */
using System.Data.SqlClient;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    #region Class StiDocumentDb
    internal abstract class StiDocumentDb
    {
    }
    #endregion
}
