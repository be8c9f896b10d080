/*
 * Extends the SQL92 scanner's literal check to report one token kind as another.
 */
namespace Stimulsoft.Database
{
    internal class PostgreSQLScanner : SQL92Scanner
    {
        public override void CheckLiteral(Token t)
        {
            // Base check runs first, so the remap below sees its result.
            base.CheckLiteral(t);
            if (t.kind == 174)
            {
                t.kind = 4;
            }
        }
    }
}
