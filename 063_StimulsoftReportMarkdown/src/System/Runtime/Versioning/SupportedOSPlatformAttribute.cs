using System;

namespace System.Runtime.Versioning
{
    /// <summary>
    /// Marks members that run only on the named platform. The framework has it from .NET 5 on;
    /// on .NET Framework it only documents the GDI+ members.
    /// </summary>
    internal sealed class SupportedOSPlatformAttribute : Attribute
    {
        public SupportedOSPlatformAttribute(string platformName)
        {
            PlatformName = platformName;
        }

        public string PlatformName { get; }
    }
}
