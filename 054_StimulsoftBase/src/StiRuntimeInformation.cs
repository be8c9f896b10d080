/*
 * Reports the OS processor architecture as the runtime enum value's name.
 */
using System.Runtime.InteropServices;

namespace Stimulsoft.Base
{
    public static class StiRuntimeInformation
    {
        public static string OSArchitecture => System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString();
    }
}
