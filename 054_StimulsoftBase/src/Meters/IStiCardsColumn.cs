/*
 * A visibility mode with an expression string, a wrap-line flag and an integer height.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiCardsColumn
    {
        StiCardsColumnVisibility Visibility { get; set; }
        string VisibilityExpression { get; set; }
        bool WrapLine { get; set; }
        int Height { get; set; }
    }
}
