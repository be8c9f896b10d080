using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using System.Windows.Forms;

namespace Stimulsoft.Report.Components
{

	/// <summary>
    /// Объявляет интерфейс разработчика компонентов.
	/// </summary>
    public interface IStiComponentDesigner
    {
        #region Methods
        /// <summary>
        /// Возвращает тип производимого действия (Resize или Move), которое нужно произвести в 
        /// компоненте, если была нажата данная точка.
        /// </summary>
        /// <param name="x">X-координата.</param>
        /// <param name="y">Y-координата.</param>
        /// <param name="component">Компонент.</param>
        /// <returns>Тип производимого действия.</returns>
        StiAction GetActionFromPoint(double x, double y, StiComponent component);
        
        /// <summary>
        /// Производится по двойному щелчку.
        /// </summary>
        /// <param name="sender">Компонент, который вызвал событие.</param>
        void OnDoubleClick(StiComponent sender);
        
        /// <summary>
        /// Вызывает окно дизайнера для данного компонента.
        /// </summary>
        /// <param name="component">Компонент, на котором вызывается дизайнер.</param>
        DialogResult Design(StiComponent component);

        /// <summary>
        /// Создает компонент заданного типа.
        /// </summary>
        /// <param name="componentType">Тип создаваемого компонента.</param>
        /// <param name="region">Расположение компонента.</param>
        StiComponent CreateComponent(System.Type componentType, RectangleD region);
        #endregion

        #region Properties
        /// <summary>
        /// Возвращает или задает дизайнер отчетов, на котором вызывается дизайнер.
        /// </summary>
        IStiDesignerBase Designer { get; set; }
        #endregion
    }
}
