#region Используемые сборки
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
#endregion

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Represents dictionary element that contains columns.
    /// </summary>
    public interface IStiColumnsContainer
    {
        /// <summary>
        /// Checks the child of the dictionary element.
        /// </summary>
        void CheckChilds();
    }
}
