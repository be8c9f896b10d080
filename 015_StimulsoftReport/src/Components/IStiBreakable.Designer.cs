namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Объявляет интерфейс для разделения компонентов на части.
    /// </summary>
    public interface IStiBreakable
    {
        #region Properties
        /// <summary>
        /// Получает или задает значение, показывающее, может ли компонент разбиваться на части компонентом StiContainer, чтобы предотвратить разбивку надо присвоить значение false.
        /// </summary>
        bool CanBreak { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Разделяет компонент на части, расположенные на разных страницах.
        /// </summary>
        /// <param name="dividedComponent">Делимый компонент.</param>
        /// <param name="devideFactor">Коэффициент деления в процентах от 0 до 1.</param>
        /// <param name="divideLine">Линия, с которой осуществляется деление.</param>
        /// <param name="haveBreaked">Признак того, успешно ли произошло деление и есть ли текст, который необходимо напечатать на следующей странице.</param>
        bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked);
        #endregion
    }
}
