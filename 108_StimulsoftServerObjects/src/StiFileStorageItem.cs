/*
 * Describes a destination item pointing at a file storage path, with a state key and a Key shared
 * with its IStiDestinationItem view.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiFileStorageItem : StiItem, IStiDestinationItem, IStiStateKey
    {
        #region IStiFolder

        [System.ComponentModel.DefaultValue(false)]
        public bool HasItems { get; set; }

        /// <summary>
        /// Fixed at true and neither serialized to JSON nor stored as a table field.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.ComponentModel.DefaultValue(true)]
        [Base.Databases.StiIgnoreTableField]
        public override bool IsFolder => true;

        #endregion IStiFolder


        #region IStiStateKey

        [System.ComponentModel.DefaultValue(default(string))]
        public string StateKey { get; set; }

        #endregion IStiStateKey


        #region IStiIdent
        public override StiItemIdent Ident => StiItemIdent.FileStorageItem;
        #endregion IStiIdent

        #region Properties
        /// <summary>
        /// Stays null until assigned, and nothing here checks its form.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(string))]
        public string Path { get; set; }

        string IStiDestinationItem.Key
        {
            get => this.Key;
            set => this.Key = value;
        }
        #endregion Properties
    }
}
