namespace Stimulsoft.Database
{
    /// <summary>
    /// One token that a scanner read from the SQL text: its kind (the grammar's terminal number),
    /// its text as written and where it starts.
    /// </summary>
    public class Token
    {
        public int kind;
        public string val;
        public Pos pos;
    }
}
