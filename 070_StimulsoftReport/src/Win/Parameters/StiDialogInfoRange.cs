/*
 * Holds a From/To pair with an optional text label, as one range entry of a dialog value.
 */
using System.Linq;

namespace Stimulsoft.Report.Win.Parameters
{
    internal class StiDialogInfoRange
    {
        #region Properties

        public object From { get; set; }

        public object To { get; set; }

        public string Value { get; set; }

        #endregion

        #region Methods.Override

        public override string ToString()
        {
            // A null label prints as empty, so (1, 10, null) gives " [1 - 10]"; null bounds also
            // print as empty.
            return $"{this.Value ?? string.Empty} [{this.From} - {this.To}]";
        }

        #endregion

        #region Constructors

        public StiDialogInfoRange(object from, object to, string value)
        {
            this.From = from;
            this.To = to;
            this.Value = value;
        }

        #endregion
    }
}
