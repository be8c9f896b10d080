/*
 * Declares a public class with no members or behavior.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiAzureHelper
    {

    }
}
