/*
 * Three code-example button kinds with explicit values 0 to 2, so reordering members keeps their
 * numbers.
 */
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public enum StiCodeExampleButtonType
    {
        Copy = 0,

        Apply = 1,

        SetBlockly = 2
    }
}
