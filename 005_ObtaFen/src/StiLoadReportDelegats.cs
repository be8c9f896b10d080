namespace ObtaFen
{
    #region Using
    using System.Threading.Tasks;
    #endregion

    /// <summary>
    /// Asynchronously fetches a cloud designer item's info by its string key.
    /// </summary>
    internal delegate Task<StiCloudDesignerItemInfo> GetCloudDesignerItem(string key);
}
