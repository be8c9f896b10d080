/*
 * A session whose DoAsync takes a script with from and to languages and returns text.
 */
using System.Threading.Tasks;

namespace Stimulsoft.Base.DraleBex
{
    public interface IStiUserFunctionSession : IStiAIChatSession
    {
        Task<string> DoAsync(string fromLanguage, string toLanguage, string script);
    }
}
