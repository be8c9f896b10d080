/*
 * Mutable value type grouping three public ints: pos, col, line.
 */
namespace Stimulsoft.Database
{
    public struct Pos
    {
        public int pos;
        public int col;
        public int line;
    }
}
