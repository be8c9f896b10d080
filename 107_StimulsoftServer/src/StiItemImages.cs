/*
 * Supplies the fixed partition key "item-images" for a resource, with one shared instance created
 * lazily on the first read of Resource.
 */
namespace Stimulsoft.Server
{
    internal class StiItemImages : StiResource
    {
        #region Fields

        private static StiItemImages resource;

        #endregion

        #region Properties

        public static StiItemImages Resource => resource ?? (resource = new StiItemImages());

        #endregion

        #region Properties.override

        public override string PartitionKey => "item-images";

        #endregion

        #region Ctor

        public StiItemImages()
        {

        }

        #endregion
    }
}
