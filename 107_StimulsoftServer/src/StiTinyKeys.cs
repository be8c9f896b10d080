using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Short share keys. A row's key is the full key of the document it points to; its ShortKey column is indexed.
    /// </summary>
    internal class StiTinyKeys : StiTable<StiTinyKey>
    {
        #region Fields
        private static StiTinyKeys table;
        #endregion

        #region Properties
        public static StiTinyKeys Table => table ?? (table = new StiTinyKeys());

        public override string Name => "TinyKeys";
        #endregion

        #region Methods
        public StiTinyKey GetByTinyKey(string tinyKey)
        {
            return PriviVel.SelectQuery(this).Where(nameof(StiTinyKey.ShortKey), tinyKey).Get<StiTinyKey>();
        }

        public string GetFullKeyByTinyKey(string tinyKey)
        {
            return GetByTinyKey(tinyKey)?.Key;
        }

        public string GetTinyKeyByFullKey(string fullKey)
        {
            return Get(fullKey)?.ShortKey;
        }

        public bool ExistsTinyKey(string tinyKey)
        {
            return PriviVel.SelectQuery(this).Where(nameof(StiTinyKey.ShortKey), tinyKey).Any();
        }

        public void DeleteByFullKey(string fullKey)
        {
            Delete(fullKey);
        }
        #endregion
    }
}
