using System;
using System.Globalization;

namespace PRIRONOR.CertificatePrintouts.MetaInfo
{
    /// <summary>
    /// A version of a printout, its contract or its data model: major.minor.patch ("4.1" is 4.1.0). Versions compare part
    /// by part; Empty (0.0.0) stands for no version.
    /// </summary>
    [Serializable]
    public struct SignificantVersion : IComparable<SignificantVersion>, IEquatable<SignificantVersion>
    {
        public static readonly SignificantVersion Empty = new SignificantVersion(0, 0, 0);

        public SignificantVersion(int major, int minor, int patch)
        {
            Major = major;
            Minor = minor;
            Patch = patch;
        }

        public int Major { get; }

        public int Minor { get; }

        public int Patch { get; }

        public static SignificantVersion Parse(string text)
        {
            if (!TryParse(text, out var version))
                throw new FormatException($"'{text}' is not a version (major.minor.patch).");
            return version;
        }

        public static bool TryParse(string text, out SignificantVersion version)
        {
            version = Empty;
            if (string.IsNullOrWhiteSpace(text))
                return false;

            var parts = text.Trim().Split('.');
            if (parts.Length > 3)
                return false;

            var numbers = new int[3];
            for (var index = 0; index < parts.Length; index++)
            {
                if (!int.TryParse(parts[index], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[index]))
                    return false;
            }

            version = new SignificantVersion(numbers[0], numbers[1], numbers[2]);
            return true;
        }

        public static explicit operator SignificantVersion(string text) => Parse(text);

        public static implicit operator string(SignificantVersion version) => version.ToString();

        public int CompareTo(SignificantVersion other)
        {
            if (Major != other.Major) return Major.CompareTo(other.Major);
            if (Minor != other.Minor) return Minor.CompareTo(other.Minor);
            return Patch.CompareTo(other.Patch);
        }

        public bool Equals(SignificantVersion other) => CompareTo(other) == 0;

        public override bool Equals(object obj) => obj is SignificantVersion other && Equals(other);

        public override int GetHashCode() => (Major * 397 ^ Minor) * 397 ^ Patch;

        public override string ToString() => $"{Major}.{Minor}.{Patch}";

        public static bool operator ==(SignificantVersion left, SignificantVersion right) => left.Equals(right);

        public static bool operator !=(SignificantVersion left, SignificantVersion right) => !left.Equals(right);

        public static bool operator <(SignificantVersion left, SignificantVersion right) => left.CompareTo(right) < 0;

        public static bool operator >(SignificantVersion left, SignificantVersion right) => left.CompareTo(right) > 0;

        public static bool operator <=(SignificantVersion left, SignificantVersion right) => left.CompareTo(right) <= 0;

        public static bool operator >=(SignificantVersion left, SignificantVersion right) => left.CompareTo(right) >= 0;
    }
}
