/*
 * A session whose DoAsync takes a culture and a list of items and asynchronously returns text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Base.DraleBex;

public interface IStiGlobalizationSession : IStiAIChatSession
{
    Task<string> DoAsync(string culture, List<object> items);
}
