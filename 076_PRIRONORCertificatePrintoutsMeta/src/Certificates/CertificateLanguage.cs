namespace PRIRONOR.Certificates
{
    /// <summary>
    /// The languages a certificate printout is made in (written as their lower-case names: "en", "de"…).
    /// </summary>
    public enum CertificateLanguage
    {
        En,
        De,
        Fr,
        It,
        Es,
        Pt,
        Nl,
        Pl,
        Cs,
        Ru,
        Zh,
        Ja
    }
}
