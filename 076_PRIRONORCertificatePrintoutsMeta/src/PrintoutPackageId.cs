using System;

namespace PRIRONOR.CertificatePrintouts.MetaInfo
{
    /// <summary>
    /// Names one printout package: the printout's name and its version. Empty names none.
    /// </summary>
    [Serializable]
    public struct PrintoutPackageId : IEquatable<PrintoutPackageId>
    {
        public static readonly PrintoutPackageId Empty = new PrintoutPackageId(null, SignificantVersion.Empty);

        public PrintoutPackageId(string printoutName, SignificantVersion version)
        {
            PrintoutName = printoutName;
            Version = version;
        }

        public string PrintoutName { get; }

        public SignificantVersion Version { get; }

        public bool Equals(PrintoutPackageId other) => PrintoutName == other.PrintoutName && Version == other.Version;

        public override bool Equals(object obj) => obj is PrintoutPackageId other && Equals(other);

        public override int GetHashCode() => (PrintoutName?.GetHashCode() ?? 0) * 397 ^ Version.GetHashCode();

        public override string ToString() => $"{PrintoutName} v.{Version}";

        public static bool operator ==(PrintoutPackageId left, PrintoutPackageId right) => left.Equals(right);

        public static bool operator !=(PrintoutPackageId left, PrintoutPackageId right) => !left.Equals(right);
    }
}
