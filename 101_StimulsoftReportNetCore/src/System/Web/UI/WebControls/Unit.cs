using System.Globalization;

namespace Stimulsoft.System.Web.UI.WebControls
{
    /// <summary>
    /// Look-alike of System.Web's Unit: a length in pixels or percent.
    /// </summary>
    public struct Unit
    {
        public static readonly Unit Empty = new Unit();

        private readonly string type;

        public double Value { get; }

        public bool IsEmpty => type == null;

        private Unit(double value, string type)
        {
            this.Value = value;
            this.type = type;
        }

        public static Unit Pixel(int value) => new Unit(value, "px");

        public static Unit Percentage(double value) => new Unit(value, "%");

        public static bool operator ==(Unit a, Unit b) => a.type == b.type && a.Value == b.Value;

        public static bool operator !=(Unit a, Unit b) => !(a == b);

        public override bool Equals(object obj) => obj is Unit unit && unit == this;

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => IsEmpty ? string.Empty : Value.ToString(CultureInfo.InvariantCulture) + type;
    }
}
