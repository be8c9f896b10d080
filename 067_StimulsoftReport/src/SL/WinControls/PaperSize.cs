using System.Collections.Generic;
using System.Drawing.Printing;

namespace Stimulsoft.Report.SL.WinControls
{
    /// <summary>
    /// A paper size of the page setup (hundredths of an inch); PaperSizes lists those of the system's default
    /// printer (none without a printer).
    /// </summary>
    public class PaperSize
    {
        #region Properties
        public string Name { get; }

        public PaperKind Kind { get; }

        public double Width { get; }

        public double Height { get; }

        public static PaperSize[] PaperSizes
        {
            get
            {
                var sizes = new List<PaperSize>();
                try
                {
                    foreach (System.Drawing.Printing.PaperSize size in new PrinterSettings().PaperSizes)
                        sizes.Add(new PaperSize(size.PaperName, size.Kind, size.Width, size.Height));
                }
                catch (InvalidPrinterException)
                {
                }
                return sizes.ToArray();
            }
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }

        private PaperSize(string name, PaperKind kind, double width, double height)
        {
            Name = name;
            Kind = kind;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// A custom size.
        /// </summary>
        public PaperSize(string name, double width, double height)
            : this(name, PaperKind.Custom, width, height)
        {
        }
    }
}
