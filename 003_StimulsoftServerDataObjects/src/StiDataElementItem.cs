using System.Collections.Generic;
using Stimulsoft.Base.Databases;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Data.Objects
{
    /// <summary>
    /// Базовый класс для элементов источника данных.
    /// </summary>
    public abstract class StiDataElementItem : StiItem
    {        
        #region Properties
        /// <summary>
        /// Получает или задает список колонок.
        /// </summary>
        public List<StiDataColumn> Columns { get; set; }
        #endregion

        #region StiItem
        /// <summary>
        /// Получает признак, определяющий возможность перемещения элемента.
        /// </summary>
        [StiIgnoreTableField]
        public override bool IsMoveable => false;
        #endregion
    }
}
