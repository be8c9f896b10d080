/*
 * Six kinds of item that the cloud designer distinguishes.
 */
namespace ObtaFen
{
    public enum StiCloudDesignerItemType
    {
        SubReport,
        DataSource,
        Data,
        Image,
        RichText,
        Text
    }
}
