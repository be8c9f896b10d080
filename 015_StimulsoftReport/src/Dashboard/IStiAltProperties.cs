namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Описывает интерфейс реализации переключения на альтернативные свойства.
    /// </summary>
    public interface IStiAltProperties
    {
        /// <summary>
        /// Получает или задает значение, видимость заголовка.
        /// </summary>
        bool AltTitleVisible { get; set; }

        /// <summary>
        /// Получает или задает расположение и размеры клиентской области элемента дашборда.
        /// </summary>
        Stimulsoft.Base.Drawing.RectangleD AltClientRectangle { get; set; }
    }
}
