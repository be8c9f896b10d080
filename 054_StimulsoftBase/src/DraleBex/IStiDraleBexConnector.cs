/*
 * A connector that takes a list of column names and asynchronously returns StiAISuggestColumn
 * suggestions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Base.DraleBex;

public interface IStiDraleBexConnector
{
    Task<List<StiAISuggestColumn>> SuggestColumnsAsync(List<string> columns);
}
