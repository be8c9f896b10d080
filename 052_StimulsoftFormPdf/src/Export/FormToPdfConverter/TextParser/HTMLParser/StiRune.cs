using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.TextRenderer;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.HTMLParser
{
    /// <summary>
    /// Фрагмент слова в котором все символы из одного шрифта.
    /// </summary>
    internal class StiRune
    {
        /// <summary>
        /// Позиция для начала вывода.
        /// </summary>
        internal decimal X;
        /// <summary>
        /// Позиция для начала вывода.
        /// </summary>
        internal decimal Y;
        /// <summary>
        /// Высота фрагмента(фактически высота шрифта).
        /// </summary>
        internal decimal Height;
        /// <summary>
        /// Cлово.
        /// </summary>
        internal string Text;
        /// <summary>
        /// Массив ширин символов. 
        /// </summary>
        internal decimal[] Widths;
        /// <summary>
        /// Массив суммарных ширин("накопительное" или итоговое значение).
        /// </summary>
        internal decimal[] SumWidths;
        /// <summary>
        /// Масштаб.
        /// </summary>
        internal decimal[] Scales;        
        /// <summary>
        /// Начальный символ в слове.
        /// </summary>
        internal int IndexBegin;
        /// <summary>
        /// Конечный индекс в слове.
        /// </summary>
        internal int IndexEnd;
        /// <summary>
        /// Индекс шрифта.
        /// </summary>
        internal int FontIndex;
        /// <summary>
        /// Состояние рун
        /// </summary>
        internal StiHtmlTagsState State;

        /// <summary>
        /// Ширина слова.
        /// </summary>
        internal decimal Width
        {
            // An empty run, where IndexBegin equals IndexEnd, has width 0.
            get
            {
                // SumWidths holds running totals, so the run's width is the total at IndexEnd-1
                // minus the total at IndexBegin-1; IndexEnd is exclusive. With sums 5,12,20, Begin
                // 1 and End 3 give 20-5=15.
                return (this.IndexEnd > 0 ? this.SumWidths[this.IndexEnd - 1] : 0) -
                    (this.IndexBegin > 0 ? this.SumWidths[this.IndexBegin - 1] : 0);
            }
        }

        /// <summary>
        /// The copy is shallow: the Widths, SumWidths and Scales arrays and State are shared with
        /// the original.
        /// </summary>
        internal StiRune Clone()
        {
            return (StiRune)this.MemberwiseClone();
        }
    }
}
