#if STIMULSOFT_FORM
namespace Stimulsoft.Form.Pdf.Export.Path
{
    using Stimulsoft.Form.Pdf.Export.Pen;
    using Stimulsoft.Form.Pdf.Export.Utils;
    using System.Collections.Generic;

    internal class StiPdfPathCommand
    {
        internal string Command { get; set; }

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal X1 { get; set; }

        internal decimal Y1 { get; set; }

        internal decimal X2 { get; set; }

        internal decimal Y2 { get; set; }

        internal decimal X3 { get; set; }

        internal decimal Y3 { get; set; }

        internal void Save(List<byte> data)
        {
            if (this.Command == "move")
                StiPdfUtils.AddTextLine($"{this.X} {this.Y} m", data);

            if (this.Command == "line")
                StiPdfUtils.AddTextLine($"{this.X} {this.Y} l", data);

            if (this.Command == "bizieFour")
                StiPdfUtils.AddTextLine($"{this.X2} {this.Y2} {X3} {Y3} c", data);

            if (this.Command == "bizieThree")
                StiPdfUtils.AddTextLine($"{this.X2} {this.Y2} {X3}", data);

            if (this.Command == "bizieSix")
                StiPdfUtils.AddTextLine($"{this.X1} {this.Y1} {this.X2} {Y2} {X3} {Y3} c", data);

            if (this.Command == "transformMatrix")
                StiPdfUtils.AddTextLine($"{this.X1} {this.Y1} {this.X2} {Y2} {X3} {Y3} cm", data);

            if (this.Command == "rectangle")
                StiPdfUtils.AddTextLine($"{this.X2} {Y2} {X3} {Y3} re", data);
        }

        internal StiPdfPathCommand(string command, decimal x, decimal y)
        {
            this.Command = command;
            this.X = x;
            this.Y = y;
        }

        internal StiPdfPathCommand(string command, decimal x2, decimal y2, decimal x3, decimal y3)
        {
            this.Command = command;
            this.X2 = x2;
            this.Y2 = y2;
            this.X3 = x3;
            this.Y3 = y3;
        }

        internal StiPdfPathCommand(string command, decimal x2, decimal y2, decimal x3)
        {
            this.Command = command;
            this.X2 = x2;
            this.Y2 = y2;
            this.X3 = x3;
        }

        internal StiPdfPathCommand(string command, decimal x1, decimal y1, decimal x2, decimal y2, decimal x3, decimal y3)
        {
            this.Command = command;
            this.X1 = x1;
            this.Y1 = y1;
            this.X2 = x2;
            this.Y2 = y2;
            this.X3 = x3;
            this.Y3 = y3;
        }
    }
}
#endif
