using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The base of the table-driven SQL scanners: a dialect fills the tables of skipped characters
    /// and start states (InitInternal), turns identifiers into keywords (CheckLiteral) and reads
    /// one token at a time (NextToken) from the characters that NextCh hands on.
    /// </summary>
    public abstract class BaseScanner
    {
        #region class ScanBuffer
        /// <summary>
        /// The text being scanned, read one character at a time; Pos can be set back to re-read.
        /// </summary>
        protected class ScanBuffer
        {
            private readonly string text;

            public int Pos { get; set; }

            public int Read()
            {
                return Pos < text.Length ? text[Pos++] : Helpers.EOF;
            }

            public ScanBuffer(string text)
            {
                this.text = text ?? string.Empty;
            }
        }
        #endregion

        #region class StartTable
        /// <summary>
        /// The first state of a token by its first character; characters without an entry start in DefaultState.
        /// </summary>
        protected class StartTable
        {
            private readonly Dictionary<int, int> states = new Dictionary<int, int>();

            public int DefaultState { get; set; }

            public int this[int ch]
            {
                get
                {
                    int state;
                    return states.TryGetValue(ch, out state) ? state : DefaultState;
                }
                set
                {
                    states[ch] = value;
                }
            }
        }
        #endregion

        #region Fields
        protected const int EOF = Helpers.EOF;
        protected const int eofSym = Helpers.eofSym;

        protected BitArray ignore = new BitArray(65536);
        protected StartTable start = new StartTable();
        protected ScanBuffer fBuffer = new ScanBuffer(string.Empty);

        /// <summary>
        /// The current character (Helpers.EOF at the end of the text) and the same character as written.
        /// </summary>
        protected int ch;
        protected char valCh;

        /// <summary>
        /// Offset of the current character, the current line (from 1) and the offset where it starts.
        /// </summary>
        protected int pos;
        protected int line;
        protected int lineStart;
        protected int oldEols;

        private bool initialized;
        #endregion

        #region Properties
        /// <summary>
        /// Whether white space between tokens is skipped.
        /// </summary>
        public bool AllowSpaces { get; set; } = true;

        /// <summary>
        /// Whether comments between tokens are skipped.
        /// </summary>
        public bool AllowComments { get; set; } = true;
        #endregion

        #region Methods
        public abstract void InitInternal();

        public virtual void CheckLiteral(Token t)
        {
        }

        public abstract Token NextToken();

        /// <summary>
        /// Reads the next character; a carriage return (Helpers.EOL) starts a new line.
        /// </summary>
        protected void NextCh()
        {
            pos = fBuffer.Pos;
            ch = fBuffer.Read();
            valCh = ch == Helpers.EOF ? '\0' : (char)ch;
            if (ch == Helpers.EOL)
            {
                line++;
                lineStart = pos + 1;
            }
        }

        /// <summary>
        /// Starts scanning the text from its first character.
        /// </summary>
        public void Init(string text)
        {
            if (!initialized)
            {
                InitInternal();
                initialized = true;
            }
            fBuffer = new ScanBuffer(text);
            ch = 0;
            line = 1;
            lineStart = 0;
            oldEols = 0;
            NextCh();
        }

        /// <summary>
        /// Reads all tokens of the text; the last one is the end of the text.
        /// </summary>
        public List<Token> ScanAll(string text)
        {
            Init(text);
            var tokens = new List<Token>();
            while (true)
            {
                var token = NextToken();
                tokens.Add(token);
                if (token.kind == Helpers.eofSym) break;
            }
            return tokens;
        }
        #endregion
    }
}
