using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Data;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Класс для хранения информации об связи источника данных.
    /// </summary>
    public class StiDataRelationItem : StiDataElementItem
    {
        #region StiItem
        /// <summary>
        /// Relations are told apart from tables and queries by this ident.
        /// </summary>
        public override StiItemIdent Ident => StiItemIdent.DataRelation;
        #endregion

        #region Properties
        /// <summary>
        /// Получает или задает имя в источнике.
        /// </summary>
        [StiTableField]
        [StiTableIndex]
        [StiTableFieldLength(255)]
        public string NameInSource { get; set; }

        /// <summary>
        /// Получает или задает ключ родительской таблицы.
        /// </summary>
        public string ParentTableKey { get; set; }

        /// <summary>
        /// Получает или задает ключ дочерней таблицы.
        /// </summary>
        public string ChildTableKey { get; set; }
        
        /// <summary>
        /// Получает или задает список родительских колонок, составляющих связь.
        /// </summary>
        public List<string> ParentColumns { get; set; }

        /// <summary>
        /// Получает или задает список дочерних колонок, составляющих связь.
        /// </summary>
        public List<string> ChildColumns { get; set; }
        #endregion

        #region IStiResourceProvider

        /// <summary>
        /// Gets the result list of keys used in this container.
        /// </summary>
        /// <returns>Returns the list of the used keys.</returns>
        public override List<string> GetUsed()
        {
            // Adds both table keys to the base list so the tables a relation points at are counted
            // as used.
            var result = base.GetUsed();

            // Only values that pass the key check are added, so a null or non-key value is not
            // reported.
            if (StiKeyHelper.IsKey(ParentTableKey)) result.Add(ParentTableKey);
            if (StiKeyHelper.IsKey(ChildTableKey)) result.Add(ChildTableKey);

            return result;
        }

        #endregion
    }
}
