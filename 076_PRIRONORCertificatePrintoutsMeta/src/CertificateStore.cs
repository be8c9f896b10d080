namespace PRIRONOR.CertificatePrintouts.MetaInfo
{
    /// <summary>
    /// Where a printout reads the certificate's data from: the default store of the contract (from contract 3 on) or the
    /// file system (the data path is a file; contract 2).
    /// </summary>
    public enum CertificateStore
    {
        Default,
        FileSystem
    }
}
