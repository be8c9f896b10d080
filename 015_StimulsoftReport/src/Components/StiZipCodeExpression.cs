using System.ComponentModel;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which calculates the code of a zip code component.
    /// </summary>
    public class StiZipCodeExpression : StiExpression
    {
        [Browsable(false)]
        public override bool ApplyFormat => false;

        public StiZipCodeExpression() : this(string.Empty)
        {
        }

        public StiZipCodeExpression(string value) : base(value)
        {
        }
    }
}
