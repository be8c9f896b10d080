/*
 * Immutable value that describes one printout definition: its version, the certificate type it
 * serves and the languages it supports. Equality compares all three parts by value, with languages
 * compared as an ordered sequence. The hash code is built from the same parts, so equal instances
 * hash alike.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts
{
    /// <summary>
    /// Provides Printout information about a supported CertificateType, supported Printout version and supported languages.
    /// </summary>
    public struct CertificatePrintoutInfo : IEquatable<CertificatePrintoutInfo>
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly can only obtain instances
        /// from this code or create the default value, whose language list is null.
        /// </summary>
        internal CertificatePrintoutInfo(SignificantVersion printoutVersion, CertificateLanguage[] supportedLanguages, string certificateType)
        {
            PrintoutVersion = printoutVersion;
            // AsReadOnly wraps the caller's array without copying it, so later writes to that
            // array show through; a null array makes it throw.
            SupportedLanguages = Array.AsReadOnly(supportedLanguages);
            CertificateType = certificateType;
        }

        /// <summary>
        /// Version of the PrintoutDefinition
        /// </summary>
        /// <remarks>
        /// Must be unique per CertificateType.
        /// </remarks>
        public SignificantVersion PrintoutVersion { get; }

        /// <summary>
        /// Supported Languages by this PrintoutDefinition
        /// </summary>
        public ReadOnlyCollection<CertificateLanguage> SupportedLanguages { get; }

        /// <summary>
        /// CertificateType for identification of this certificate.
        /// </summary>
        public string CertificateType { get; }

        #region Equality members

        public bool Equals(CertificatePrintoutInfo other)
        {
            // Languages must match in count and in order, so [de, en] does not equal [en, de]. Two
            // null lists count as equal, which covers the default struct; a null list against a
            // non-null one does not.
            return PrintoutVersion.Equals(other.PrintoutVersion)
                && (SupportedLanguages == null
                    ? other.SupportedLanguages == null
                    : other.SupportedLanguages != null && SupportedLanguages.SequenceEqual(other.SupportedLanguages))
                && CertificateType == other.CertificateType;
        }

        public override bool Equals(object obj)
        {
            if (obj is CertificatePrintoutInfo)
            {
                var other = (CertificatePrintoutInfo)obj;
                return Equals(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each part is folded in by multiplying the running value by 397 and XOR-ing in
                // the next hash; unchecked lets the multiplication wrap instead of throwing on
                // overflow.
                var hashCode = (PrintoutVersion.GetHashCode() * 397) ^ GetLanguagesHashCode(SupportedLanguages);
                hashCode = (hashCode * 397) ^ CertificateType.GetHashCode();
                return hashCode;
            }
        }

        private static int GetLanguagesHashCode(ReadOnlyCollection<CertificateLanguage> languages)
        {
            unchecked
            {
                var hashCode = 0;
                // Order matters here just as in Equals: folding de then en gives a different value
                // than en then de. An empty list yields 0.
                foreach (var language in languages)
                {
                    hashCode = (hashCode * 397) ^ EqualityComparer<CertificateLanguage>.Default.GetHashCode(language);
                }
                return hashCode;
            }
        }

        public static bool operator ==(CertificatePrintoutInfo left, CertificatePrintoutInfo right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CertificatePrintoutInfo left, CertificatePrintoutInfo right)
        {
            return !left.Equals(right);
        }

        #endregion
    }
}
