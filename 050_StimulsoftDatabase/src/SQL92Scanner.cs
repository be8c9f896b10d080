/*
 * Splits SQL text into tokens for the SQL92 parser by running a hand-coded state machine over one
 * character at a time. InitInternal fills two tables: ignore marks characters to skip, and start
 * maps each first character to an entry state. NextToken uses the start table to pick a state,
 * then follows goto jumps between switch cases until no transition fits, and the last state sets
 * the token kind. Words land in the identifier states and are then passed to CheckLiteral, which
 * turns reserved words into keyword kinds. Comment0 and Comment1 either consume a whole comment or
 * put the scanner back exactly where it was.
 */
using System;
using System.Text;
using System.Globalization;


namespace  Stimulsoft.Database
{

    /// <summary>
    /// Builder of Lexer for SQL92 SQL92Parser
    /// </summary>
    internal class SQL92Scanner : BaseScanner
    {

#region Constants
			
        /// <summary>
        /// Size of the full UTF-16 code-unit range, so any char value can index the character
        /// tables.
        /// </summary>
        public const int charSetSize = 65536;
        /// <summary>
        /// maxT and noSym share 259, the kind NextToken gives when no state accepts the input, for
        /// example '#', a lone '|', a lone '!', or a quote left unterminated.
        /// </summary>
        public const int    maxT = 259;
        public const int    noSym = 259;

        /// <summary>
        /// Named token kinds run from 0 to 236. Kinds 237 to 258 have no constant here: NextToken
        /// and CheckLiteral assign them as bare numbers for punctuation and operators.
        /// </summary>
        public const int _EOF = 0;
        public const int _integer = 1;
        public const int _Real = 2;
        public const int _ODBCDateTime = 3;
        public const int _NonQuotedIdentifier = 4;
        public const int _QuotedIdentifier = 5;
        public const int _HexLiteral = 6;
        public const int _ASCIIStringLiteral = 7;
        public const int _DOT = 8;
        public const int _COMMA = 9;
        public const int _AVG = 10;
        public const int _MIN = 11;
        public const int _MAX = 12;
        public const int _SUM = 13;
        public const int _COUNT = 14;
        public const int _ABSOLUTE = 15;
        public const int _ACTION = 16;
        public const int _ADD = 17;
        public const int _ALL = 18;
        public const int _ALLOCATE = 19;
        public const int _ALTER = 20;
        public const int _AND = 21;
        public const int _ANYTOKEN = 22;
        public const int _ARE = 23;
        public const int _AS = 24;
        public const int _ASC = 25;
        public const int _ASSERTION = 26;
        public const int _AT = 27;
        public const int _AUTHORIZATION = 28;
        public const int _BEGIN = 29;
        public const int _BETWEEN = 30;
        public const int _BIT = 31;
        public const int _BITLENGTH = 32;
        public const int _BOTH = 33;
        public const int _BY = 34;
        public const int _CASCADE = 35;
        public const int _CASCADED = 36;
        public const int _CASE = 37;
        public const int _CAST = 38;
        public const int _CATALOG = 39;
        public const int _CHAR = 40;
        public const int _CHARACTER = 41;
        public const int _CHARLENGTH = 42;
        public const int _CHARACTERLENGTH = 43;
        public const int _CHECK = 44;
        public const int _CLOSE = 45;
        public const int _COALESCE = 46;
        public const int _COLLATE = 47;
        public const int _COLLATION = 48;
        public const int _COLUMN = 49;
        public const int _COMMIT = 50;
        public const int _CONNECT = 51;
        public const int _CONNECTION = 52;
        public const int _CONSTRAINT = 53;
        public const int _CONSTRAINTS = 54;
        public const int _CONTINUE = 55;
        public const int _CONVERT = 56;
        public const int _CORRESPONDING = 57;
        public const int _CREATE = 58;
        public const int _CROSS = 59;
        public const int _CURRENT = 60;
        public const int _CURRENTDATE = 61;
        public const int _CURRENTTIME = 62;
        public const int _CURRENTTIMESTAMP = 63;
        public const int _CURRENTUSER = 64;
        public const int _CURSOR = 65;
        public const int _DATE = 66;
        public const int _DAY = 67;
        public const int _DEALLOCATE = 68;
        public const int _DEC = 69;
        public const int _DECIMAL = 70;
        public const int _DECLARE = 71;
        public const int _DEFAULT = 72;
        public const int _DEFERRABLE = 73;
        public const int _DEFERRED = 74;
        public const int _DELETE = 75;
        public const int _DESC = 76;
        public const int _DESCRIBE = 77;
        public const int _DESCRIPTOR = 78;
        public const int _DIAGNOSTICS = 79;
        public const int _DISCONNECT = 80;
        public const int _DISTINCT = 81;
        public const int _DOMAIN = 82;
        public const int _DOUBLE = 83;
        public const int _DROP = 84;
        public const int _ELSE = 85;
        public const int _ENDTOKEN = 86;
        public const int _ENDEXEC = 87;
        public const int _ESCAPE = 88;
        public const int _EXCEPT = 89;
        public const int _EXCEPTION = 90;
        public const int _EXEC = 91;
        public const int _EXECUTE = 92;
        public const int _EXISTS = 93;
        public const int _EXTERNAL = 94;
        public const int _EXTRACT = 95;
        public const int _FALSE = 96;
        public const int _FETCH = 97;
        public const int _FIRST = 98;
        public const int _FLOAT = 99;
        public const int _FOR = 100;
        public const int _FOREIGN = 101;
        public const int _FOUND = 102;
        public const int _FROMTOKEN = 103;
        public const int _FULL = 104;
        public const int _GET = 105;
        public const int _GLOBAL = 106;
        public const int _GO = 107;
        public const int _GOTO = 108;
        public const int _GRANT = 109;
        public const int _GROUP = 110;
        public const int _HAVING = 111;
        public const int _HOUR = 112;
        public const int _IDENTITY = 113;
        public const int _IMMEDIATE = 114;
        public const int _IN = 115;
        public const int _INDICATOR = 116;
        public const int _INITIALLY = 117;
        public const int _INNER = 118;
        public const int _INPUT = 119;
        public const int _INSENSITIVE = 120;
        public const int _INSERT = 121;
        public const int _INT = 122;
        public const int _INTEGERTOKEN = 123;
        public const int _INTERSECT = 124;
        public const int _INTERVAL = 125;
        public const int _INTO = 126;
        public const int _IS = 127;
        public const int _ISOLATION = 128;
        public const int _JOIN = 129;
        public const int _KEY = 130;
        public const int _LANGUAGE = 131;
        public const int _LAST = 132;
        public const int _LEADING = 133;
        public const int _LEFT = 134;
        public const int _LEVEL = 135;
        public const int _LIKE = 136;
        public const int _LOCAL = 137;
        public const int _LOWER = 138;
        public const int _MATCH = 139;
        public const int _MINUTE = 140;
        public const int _MODULE = 141;
        public const int _MONTH = 142;
        public const int _NAMES = 143;
        public const int _NATIONAL = 144;
        public const int _NATURAL = 145;
        public const int _NCHAR = 146;
        public const int _NEXT = 147;
        public const int _NO = 148;
        public const int _NOT = 149;
        public const int _NULL = 150;
        public const int _NULLIF = 151;
        public const int _NUMERIC = 152;
        public const int _OCTETLENGTH = 153;
        public const int _OF = 154;
        public const int _ON = 155;
        public const int _ONLY = 156;
        public const int _OPEN = 157;
        public const int _OPTION = 158;
        public const int _OR = 159;
        public const int _ORDER = 160;
        public const int _OUTER = 161;
        public const int _OUTPUT = 162;
        public const int _OVERLAPS = 163;
        public const int _PAD = 164;
        public const int _PARTIAL = 165;
        public const int _POSITION = 166;
        public const int _PRECISION = 167;
        public const int _PREPARE = 168;
        public const int _PRESERVE = 169;
        public const int _PRIMARY = 170;
        public const int _PRIOR = 171;
        public const int _PRIVILEGES = 172;
        public const int _PROCEDURE = 173;
        public const int _PUBLIC = 174;
        public const int _READ = 175;
        public const int _REALTOKEN = 176;
        public const int _REFERENCES = 177;
        public const int _RELATIVE = 178;
        public const int _RESTRICT = 179;
        public const int _REVOKE = 180;
        public const int _RIGHT = 181;
        public const int _ROLLBACK = 182;
        public const int _ROWS = 183;
        public const int _SCHEMA = 184;
        public const int _SCROLL = 185;
        public const int _SECOND = 186;
        public const int _SECTION = 187;
        public const int _SELECT = 188;
        public const int _SESSION = 189;
        public const int _SESSIONUSER = 190;
        public const int _SET = 191;
        public const int _SIZE = 192;
        public const int _SMALLINT = 193;
        public const int _SOME = 194;
        public const int _SPACE = 195;
        public const int _SQL = 196;
        public const int _SQLCODE = 197;
        public const int _SQLERROR = 198;
        public const int _SQLSTATE = 199;
        public const int _SUBSTRING = 200;
        public const int _SYSTEMUSER = 201;
        public const int _TABLE = 202;
        public const int _TEMPORARY = 203;
        public const int _THEN = 204;
        public const int _TIME = 205;
        public const int _TIMESTAMP = 206;
        public const int _TIMEZONEHOUR = 207;
        public const int _TIMEZONEMINUTE = 208;
        public const int _TOTOKEN = 209;
        public const int _TRAILING = 210;
        public const int _TRANSACTION = 211;
        public const int _TRANSLATE = 212;
        public const int _TRANSLATION = 213;
        public const int _TRIM = 214;
        public const int _TRUE = 215;
        public const int _UNION = 216;
        public const int _UNIQUE = 217;
        public const int _UNKNOWN = 218;
        public const int _UPDATE = 219;
        public const int _UPPER = 220;
        public const int _USAGE = 221;
        public const int _USER = 222;
        public const int _USING = 223;
        public const int _VALUE = 224;
        public const int _VALUES = 225;
        public const int _VARCHAR = 226;
        public const int _VARYING = 227;
        public const int _VIEW = 228;
        public const int _WHEN = 229;
        public const int _WHENEVER = 230;
        public const int _WHERE = 231;
        public const int _WITH = 232;
        public const int _WORK = 233;
        public const int _WRITE = 234;
        public const int _YEAR = 235;
        public const int _ZONE = 236;
	
#endregion

#region BaseScanner Members

		/// <summary>
		/// Fills the tables NextToken reads. It must run before the first NextToken call, because
		/// scanning depends on ignore and start.
		/// </summary>
		public override void InitInternal()
		{
			// Codes 1 to 32 cover the control characters and the space. NextToken skips them only
			// while AllowSpaces is set.
			for (int i = 1; i <= 32; ++i) ignore[i] = true;

			// Any character not listed below starts in state 18, the value of _ALL, which is the
			// identifier loop. This is how letters other than lowercase 'e', '_', '$' and
			// characters at or above '~' begin a word.
			start.DefaultState = _ALL;
			// These entries are reached only when AllowSpaces is off. In that case each whitespace
			// or control character becomes its own noSym token.
			for (int i = 1; i <= 32; ++i) start[i] = 0;
			start[33] = 69;		// '!'
			start[34] = 19;		// '"'
			start[35] = 0;		// '#'
			start[37] = 58;		// '%'
			start[38] = 0;		// '&'
			start[39] = 24;		// '\''
			start[40] = 48;		// '('
			start[41] = 49;		// ')'
			start[42] = 50;		// '*'
			start[43] = 53;		// '+'
			start[44] = 27;		// ','
			start[45] = 54;		// '-'
			start[46] = 67;		// '.'
			start[47] = 57;		// '/'
			// '0' has its own state, separate from '1'..'9', because only a leading zero may be
			// followed by 'x' to start a hex literal.
			start[48] = 34;		// '0'
			for (int i = 49; i <= 57; ++i) start[i] = 33;	// '1'..'9'
			start[58] = 60;		// ':'
			start[59] = 47;		// ';'
			start[60] = 68;		// '<'
			start[61] = 51;		// '='
			start[62] = 70;		// '>'
			start[63] = 59;		// '?'
			start[64] = 0;		// '@'
			start[91] = 0;		// '['
			start[92] = 0;		// '\\'
			start[93] = 0;		// ']'
			start[94] = 0;		// '^'
			start[96] = 0;		// '`'
			// Only lowercase 'e' goes to state 35, the path that can match "end-exec". Uppercase
			// 'E' takes the default identifier state, so "END-EXEC" is scanned as the word END
			// followed by '-'.
			start[101] = 35;	// 'e'
			// '{' opens an ODBC escape such as {d '...'}, {t '...'} or {ts '...'}.
			start[123] = 8;		// '{'
			start[124] = 55;	// '|'
			start[125] = 0;		// '}'
		}

		/// <summary>
		/// Gives a scanned word its keyword kind when the word is reserved. Any other word keeps
		/// the _NonQuotedIdentifier kind it arrived with. Only the identifier states of NextToken
		/// call it.
		/// </summary>
		public override void CheckLiteral(Token t) {
			// Comparison uses the invariant culture, so SELECT, Select and select all map to
			// _SELECT, whatever the current culture. The token's val keeps its original casing.
			switch (t.val.ToLower(CultureInfo.InvariantCulture)) {
				case "avg": t.kind = _AVG; break;
				case "min": t.kind = _MIN; break;
				case "max": t.kind = _MAX; break;
				case "sum": t.kind = _SUM; break;
				case "count": t.kind = _COUNT; break;
				case "absolute": t.kind = _ABSOLUTE; break;
				case "action": t.kind = _ACTION; break;
				case "add": t.kind = _ADD; break;
				case "all": t.kind = _ALL; break;
				case "allocate": t.kind = _ALLOCATE; break;
				case "alter": t.kind = _ALTER; break;
                case "and": t.kind = _AND; break;
                case "any": t.kind = _ANYTOKEN; break;
                case "are": t.kind = _ARE; break;
                case "as": t.kind = _AS; break;
                case "asc": t.kind = _ASC; break;
                case "assertion": t.kind = _ASSERTION; break;
                case "at": t.kind = _AT; break;
                case "authorization": t.kind = _AUTHORIZATION; break;
                case "begin": t.kind = _BEGIN; break;
                case "between": t.kind = _BETWEEN; break;
                case "bit": t.kind = _BIT; break;
                case "bit_length": t.kind = _BITLENGTH; break;
                case "both": t.kind = _BOTH; break;
                case "by": t.kind = _BY; break;
                case "cascade": t.kind = _CASCADE; break;
                case "cascaded": t.kind = _CASCADED; break;
                case "case": t.kind = _CASE; break;
                case "cast": t.kind = _CAST; break;
                case "catalog": t.kind = _CATALOG; break;
                case "char": t.kind = _CHAR; break;
                case "character": t.kind = _CHARACTER; break;
                case "char_length": t.kind = _CHARLENGTH; break;
                case "character_length": t.kind = _CHARACTERLENGTH; break;
                case "check": t.kind = _CHECK; break;
                case "close": t.kind = _CLOSE; break;
                case "coalesce": t.kind = _COALESCE; break;
                case "collate": t.kind = _COLLATE; break;
                case "collation": t.kind = _COLLATION; break;
                case "column": t.kind = _COLUMN; break;
                case "commit": t.kind = _COMMIT; break;
                case "connect": t.kind = _CONNECT; break;
                case "connection": t.kind = _CONNECTION; break;
                case "constraint": t.kind = _CONSTRAINT; break;
				case "constraints": t.kind = _CONSTRAINTS; break;
                case "continue": t.kind = _CONTINUE; break;
                case "convert": t.kind = _CONVERT; break;
                case "corresponding": t.kind = _CORRESPONDING; break;
                case "create": t.kind = _CREATE; break;
                case "cross": t.kind = _CROSS; break;
                case "current": t.kind = _CURRENT; break;
                case "current_date": t.kind = _CURRENTDATE; break;
                case "current_time": t.kind = _CURRENTTIME; break;
                case "current_timestamp": t.kind = _CURRENTTIMESTAMP; break;
                case "current_user": t.kind = _CURRENTUSER; break;
                case "cursor": t.kind = _CURSOR; break;
                case "date": t.kind = _DATE; break;
                case "day": t.kind = _DAY; break;
                case "deallocate": t.kind = _DEALLOCATE; break;
                case "dec": t.kind = _DEC; break;
                case "decimal": t.kind = _DECIMAL; break;
                case "declare": t.kind = _DECLARE; break;
                case "default": t.kind = _DEFAULT; break;
                case "deferrable": t.kind = _DEFERRABLE; break;
                case "deferred": t.kind = _DEFERRED; break;
                case "delete": t.kind = _DELETE; break;
                case "desc": t.kind = _DESC; break;
                case "describe": t.kind = _DESCRIBE; break;
                case "descriptor": t.kind = _DESCRIPTOR; break;
                case "diagnostics": t.kind = _DIAGNOSTICS; break;
                case "disconnect": t.kind = _DISCONNECT; break;
                case "distinct": t.kind = _DISTINCT; break;
                case "domain": t.kind = _DOMAIN; break;
                case "double": t.kind = _DOUBLE; break;
                case "drop": t.kind = _DROP; break;
                case "else": t.kind = _ELSE; break;
                // Plain "end" becomes _ENDTOKEN here. The hyphenated "end-exec" never reaches this
                // switch, because states 35, 38, 41 and 28 in NextToken recognise it.
                case "end": t.kind = _ENDTOKEN; break;
                case "escape": t.kind = _ESCAPE; break;
                case "except": t.kind = _EXCEPT; break;   
                case "exception": t.kind = _EXCEPTION; break;
                case "exec": t.kind = _EXEC; break;
                case "execute": t.kind = _EXECUTE; break;
                case "exists": t.kind = _EXISTS; break;
                case "external": t.kind = _EXTERNAL; break;
                case "extract": t.kind = _EXTRACT; break;
                case "false": t.kind = _FALSE; break;
                case "fetch": t.kind = _FETCH; break;
                case "first": t.kind = _FIRST; break;
                case "float": t.kind = _FLOAT; break;
                case "for": t.kind = _FOR; break;
				case "foreign": t.kind = _FOREIGN; break;
				case "found": t.kind = _FOUND; break;
				case "from": t.kind = _FROMTOKEN; break;
				case "full": t.kind = _FULL; break;
				case "get": t.kind = _GET; break;
				case "global": t.kind = _GLOBAL; break;
				case "go": t.kind = _GO; break;
				case "goto": t.kind = _GOTO; break;															
				case "grant": t.kind = _GRANT; break;
				case "group": t.kind = _GROUP; break;
				case "having": t.kind = _HAVING; break;
				case "hour": t.kind = _HOUR; break;
				case "identity": t.kind = _IDENTITY; break;
				case "immediate": t.kind = _IMMEDIATE; break;
				case "in": t.kind = _IN; break;
				case "indicator": t.kind = _INDICATOR; break;
				case "initially": t.kind = _INITIALLY; break;
				case "inner": t.kind = _INNER; break;
				case "input": t.kind = _INPUT; break;
				case "insensitive": t.kind = _INSENSITIVE; break;
				case "insert": t.kind = _INSERT; break;
                case "int": t.kind = _INT; break;
                case "integer": t.kind = _INTEGERTOKEN; break;
                case "intersect": t.kind = _INTERSECT; break;
                case "interval": t.kind = _INTERVAL; break;
                case "into": t.kind = _INTO; break;		
				case "is": t.kind = _IS; break;
				case "isolation": t.kind = _ISOLATION; break;
				case "join": t.kind = _JOIN; break;
				case "key": t.kind = _KEY; break;
				case "language": t.kind = _LANGUAGE; break;
				case "last": t.kind = _LAST; break;
				case "leading": t.kind = _LEADING; break;
				case "left": t.kind = _LEFT; break;
				case "level": t.kind = _LEVEL; break;
				case "like": t.kind = _LIKE; break;		
				case "local": t.kind = _LOCAL; break;
				case "lower": t.kind = _LOWER; break;
				case "match": t.kind = _MATCH; break;
				case "minute": t.kind = _MINUTE; break;
				case "module": t.kind = _MODULE; break;
				case "month": t.kind = _MONTH; break;
				case "names": t.kind = _NAMES; break;
				case "national": t.kind = _NATIONAL; break;
				case "natural": t.kind = _NATURAL; break;
				case "nchar": t.kind = _NCHAR; break;
				case "next": t.kind = _NEXT; break;
				case "no": t.kind = _NO; break;
				case "not": t.kind = _NOT; break;
				case "null": t.kind = _NULL; break;
				case "nullif": t.kind = _NULLIF; break;
				case "numeric": t.kind = _NUMERIC; break;
				case "octet_length": t.kind = _OCTETLENGTH; break;
				case "of": t.kind = _OF; break;
				case "on": t.kind = _ON; break;
				case "only": t.kind = _ONLY; break;
				case "open": t.kind = _OPEN; break;
				case "option": t.kind = _OPTION; break;
				case "or": t.kind = _OR; break;
				case "order": t.kind = _ORDER; break;
				case "outer": t.kind = _OUTER; break;
				case "output": t.kind = _OUTPUT; break;
				case "overlaps": t.kind = _OVERLAPS; break;
				case "pad": t.kind = _PAD; break;
				case "partial": t.kind = _PARTIAL; break;
				case "position": t.kind = _POSITION; break;
				case "precision": t.kind = _PRECISION; break;
				case "prepare": t.kind = _PREPARE; break;
				case "preserve": t.kind = _PRESERVE; break;
				case "primary": t.kind = _PRIMARY; break;
				case "prior": t.kind = _PRIOR; break;
				case "privileges": t.kind = _PRIVILEGES; break;
				case "procedure": t.kind = _PROCEDURE; break;
				case "public": t.kind = _PUBLIC; break;	
				case "read": t.kind = _READ; break;
                case "real": t.kind = _REALTOKEN; break;
                case "references": t.kind = _REFERENCES; break;
                case "relative": t.kind = _RELATIVE; break;
                case "restrict": t.kind = _RESTRICT; break;
                case "revoke": t.kind = _REVOKE; break;
                case "right": t.kind = _RIGHT; break;
                case "rollback": t.kind = _ROLLBACK; break;
                case "rows": t.kind = _ROWS; break;
                case "schema": t.kind = _SCHEMA; break;
                case "scroll": t.kind = _SCROLL; break;
                case "second": t.kind = _SECOND; break;
                case "section": t.kind = _SECTION; break;
                case "select": t.kind = _SELECT; break;
                case "session": t.kind = _SESSION; break;
                case "session_user": t.kind = _SESSIONUSER; break;
                case "set": t.kind = _SET; break;
                case "size": t.kind = _SIZE; break;
                case "smallint": t.kind = _SMALLINT; break;
                case "some": t.kind = _SOME; break;
                case "space": t.kind = _SPACE; break;
                case "sql": t.kind = _SQL; break;
                case "sqlcode": t.kind = _SQLCODE; break;
                case "sqlerror": t.kind = _SQLERROR; break;
                case "sqlstate": t.kind = _SQLSTATE; break;
                case "substring": t.kind = _SUBSTRING; break;
                case "system_user": t.kind = _SYSTEMUSER; break;
                case "table": t.kind = _TABLE; break;
                case "temporary": t.kind = _TEMPORARY; break;
                case "then": t.kind = _THEN; break;
                case "time": t.kind = _TIME; break;
                case "timestamp": t.kind = _TIMESTAMP; break;
                case "timezone_hour": t.kind = _TIMEZONEHOUR; break;
                case "timezone_minute": t.kind = _TIMEZONEMINUTE; break;				
                case "to": t.kind = _TOTOKEN; break;
                case "trailing": t.kind = _TRAILING; break;
                case "transaction": t.kind = _TRANSACTION; break;
                case "translate": t.kind = _TRANSLATE; break;
                case "translation": t.kind = _TRANSLATION; break;
                case "trim": t.kind = _TRIM; break;
                case "true": t.kind = _TRUE; break;
                case "union": t.kind = _UNION; break;
                case "unique": t.kind = _UNIQUE; break;
                case "unknown": t.kind = _UNKNOWN; break;
                case "update": t.kind = _UPDATE; break;
                case "upper": t.kind = _UPPER; break;
                case "usage": t.kind = _USAGE; break;
                case "user": t.kind = _USER; break;
                case "using": t.kind = _USING; break;
                case "value": t.kind = _VALUE; break;
                case "values": t.kind = _VALUES; break;
                case "varchar": t.kind = _VARCHAR; break;
                case "varying": t.kind = _VARYING; break;
                case "view": t.kind = _VIEW; break;
                case "when": t.kind = _WHEN; break;
                case "whenever": t.kind = _WHENEVER; break;
                case "where": t.kind = _WHERE; break;
                case "with": t.kind = _WITH; break;
                case "work": t.kind = _WORK; break;
                case "write": t.kind = _WRITE; break;
                case "year": t.kind = _YEAR; break;
                case "zone": t.kind = _ZONE; break;
                // '~' has no entry in start, so it enters the identifier state. Since '~' is also
                // an identifier character, a lone "~" arrives here as a word and becomes kind 248.
                // "~x", however, stays one identifier.
                case "~":   t.kind = 248; break;
            }
        }

		/// <summary>
		/// Builds one token. It skips ignored characters, then comments, records the start
		/// position, and walks the states, adding each accepted character to val. When no
		/// transition fits, the current character is left unread for the next call. Identifier
		/// paths return early after CheckLiteral. All other paths set val after the switch.
		/// </summary>
		public override Token  NextToken()
		{
            // The ch != -1 test keeps the ignore array from being indexed with -1 at end of input.
            if (ch != -1 && AllowSpaces) {
				while ((ch != -1) && (this.ignore[ch] == true)) { NextCh(); }
			}
			
			// && binds tighter than ||, so this reads as AllowComments && ((ch=='/' && Comment0())
			// || (ch=='-' && Comment1())). When a comment is consumed, the recursive call skips
			// any whitespace after it and scans again. If nothing is consumed, the '/' or '-' is
			// scanned below as an operator.
			if (AllowComments && (ch == (int) '/' && Comment0() || ch == (int) '-' && Comment1())) return NextToken();

			StringBuilder val = new StringBuilder ();
			Token t = new Token();
			t.pos.pos    = pos;
			// Column is 1-based: with lineStart 10 and pos 13 the column is 4.
			t.pos.col    = pos - lineStart + 1;
			t.pos.line    = line;
			int state;
			// -1 marks end of input and leads to the _EOF case. Any other character picks its
			// entry state from the start table, falling back to DefaultState.
			if (ch == -1) state = -1;
			else state = (int) start[ch];
			// The first character is always added to val and consumed before the switch, so even
			// noSym and EOF tokens move the scanner forward.
			val.Append(valCh);
			NextCh();
			switch (state) {
				case -1: { t.kind = _EOF; break; } // NextCh already done
				case 0: {t.kind = noSym; break;} // NextCh already done

				// Fraction digits reached from a leading '.', as in ".5". An 'e' moves on to the
				// exponent states 2 to 4. The exponent needs at least one digit after an optional
				// sign, otherwise the token becomes noSym: ".5e" or ".5e+" alone is noSym, and
				// ".5e+3" is _Real.
				case 1:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 1;}
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 2;}
					{t.kind = _Real; break;}
				case 2:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 4;}
					if (ch == '+' || ch == '-') {val.Append(valCh); NextCh(); goto case 3;}
					{t.kind = noSym; break;}
				case 3:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 4;}
					{t.kind = noSym; break;}
				case 4:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 4;}
					{t.kind = _Real; break;}
				// Exponent of an integer with no point, as in "12e3" or "12e-3". Only a lowercase
				// 'e' leads here from state 33 or 34. The same rule holds: a sign without digits,
				// as in "12e+", gives noSym.
				case 5:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 7;}
					if (ch == '+' || ch == '-') {val.Append(valCh); NextCh(); goto case 6;}
					{t.kind = noSym; break;}
				case 6:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 7;}
					{t.kind = noSym; break;}
				case 7:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 7;}
					{t.kind = _Real; break;}
				// Inside '{', at most one whitespace character is accepted before the 'd' or 't'
				// type letter, since state 9 takes no more whitespace.
				case 8:
					if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {val.Append(valCh); NextCh(); goto case 9;}
					if (ch == 't') {val.Append(valCh); NextCh(); goto case 36;}
					if (ch == 'd') {val.Append(valCh); NextCh(); goto case 10;}
					{t.kind = noSym; break;}
				case 9:
					if (ch == 't') {val.Append(valCh); NextCh(); goto case 36;}
					if (ch == 'd') {val.Append(valCh); NextCh(); goto case 10;}
					{t.kind = noSym; break;}
				case 10:
					if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {val.Append(valCh); NextCh(); goto case 11;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 13;}
					if (ch == 'n') {val.Append(valCh); NextCh(); goto case 12;}
					{t.kind = noSym; break;}
				case 11:
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 13;}
					if (ch == 'n') {val.Append(valCh); NextCh(); goto case 12;}
					{t.kind = noSym; break;}
				case 12:
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 13;}
					{t.kind = noSym; break;}
				// String body of the ODBC escape: it reads any characters up to the next quote.
				// Reaching end of input first makes the whole token noSym.
				case 13:
					if (ch != '\'' && ch != -1) {val.Append(valCh); NextCh(); goto case 13;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 14;}
					{t.kind = noSym; break;}
				// After the closing quote, one optional whitespace character and then '}' finish
				// the escape. A second quote right away continues the body through state 16, so ''
				// inside the string stands for one quote. For example {d 'x'} ends in state 17 as
				// _ODBCDateTime.
				case 14:
					if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {val.Append(valCh); NextCh(); goto case 15;}
					if (ch == '}') {val.Append(valCh); NextCh(); goto case 17;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 16;}
					{t.kind = noSym; break;}
				case 15:
					if (ch == '}') {val.Append(valCh); NextCh(); goto case 17;}
					{t.kind = noSym; break;}
				case 16:
					if (ch != '\'' && ch != -1) {val.Append(valCh); NextCh(); goto case 16;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 14;}
					{t.kind = noSym; break;}
				case 17:
					{t.kind = _ODBCDateTime; break;}
				// Identifier loop. It accepts '$', '_', ASCII letters and digits, code 0, and
				// every character at or above '~', which admits non-ASCII letters. The finished
				// word is run through CheckLiteral, so keywords take their kind here.
				case 18:
					if (ch == 0 || ch == '$' || (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= 'a' && ch <= 'z') || ch >= '~') {
						val.Append(valCh); NextCh(); goto case 18;
					}
					{
						t.kind = _NonQuotedIdentifier;
						t.val = val.ToString();
						CheckLiteral(t);
						return t;
					}
				// Double-quoted identifier. State 20 accepts only after a closing quote. A second
				// quote straight after it re-enters the body through 21, so "a""b" is one token
				// with val including all the quotes. End of input inside the quotes gives noSym.
				case 19:
					if (ch != '"' && ch != -1) {val.Append(valCh); NextCh(); goto case 19;}
					if (ch == '"') {val.Append(valCh); NextCh(); goto case 20;}
					{t.kind = noSym; break;}
				case 20:
					if (ch == '"') {val.Append(valCh); NextCh(); goto case 21;}
					{t.kind = _QuotedIdentifier; break;}
				case 21:
					if (ch != '"' && ch != -1) {val.Append(valCh); NextCh(); goto case 21;}
					if (ch == '"') {val.Append(valCh); NextCh(); goto case 20;}
					{t.kind = noSym; break;}
				// Hex digits after "0x". At least one is required, and only digits and lowercase
				// a-f count: "0x1f" is _HexLiteral, while "0x" alone or "0xA" is noSym for the
				// "0x" part.
				case 22:
					if ((ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f')) {val.Append(valCh); NextCh(); goto case 23;}
					{t.kind = noSym; break;}
				case 23:
					if ((ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f')) {val.Append(valCh); NextCh(); goto case 23;}
					{t.kind = _HexLiteral; break;}
				// Single-quoted string literal, using the same doubling rule as quoted
				// identifiers. 'it''s' is one _ASCIIStringLiteral whose val keeps the outer and
				// doubled quotes.
				case 24:
					if (ch != '\'' && ch != -1) {val.Append(valCh); NextCh(); goto case 24;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 25;}
					{t.kind = noSym; break;}
				case 25:
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 26;}
					{t.kind = _ASCIIStringLiteral; break;}
				case 26:
					if (ch != '\'' && ch != -1) {val.Append(valCh); NextCh(); goto case 26;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 25;}
					{t.kind = noSym; break;}
				case 27:
					{t.kind = _COMMA; break;}
				// States 28 to 32 require the exact letters "exec" after "end-". Any other
				// character gives noSym, with "end-" and any matched letters already consumed.
				case 28:
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 29;}
					{t.kind = noSym; break;}
				case 29:
					if (ch == 'x') {val.Append(valCh); NextCh(); goto case 30;}
					{t.kind = noSym; break;}
				case 30:
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 31;}
					{t.kind = noSym; break;}
				case 31:
					if (ch == 'c') {val.Append(valCh); NextCh(); goto case 32;}
					{t.kind = noSym; break;}
				case 32:
					{t.kind = _ENDEXEC; break;}
				// Integer digits from '1'..'9' or after a leading '0'. A '.' moves to the fraction
				// states. A lowercase 'e' moves to the exponent states. Otherwise the token is
				// _integer, for example "42".
				case 33:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 33;}
					if (ch == '.') {val.Append(valCh); NextCh(); goto case 37;}
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 5;}
					{t.kind = _integer; break;}
				// A leading '0' behaves like other digits, but an 'x' right after it switches to
				// hex. So "0" is _integer, "07" is _integer, and "0x" starts a hex literal.
				case 34:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 33;}
					if (ch == '.') {val.Append(valCh); NextCh(); goto case 37;}
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 5;}
					if (ch == 'x') {val.Append(valCh); NextCh(); goto case 22;}
					{t.kind = _integer; break;}
				// Word that began with 'e'. Any identifier character except 'n' falls back to the
				// general identifier loop, while 'n' continues toward "end". A word that ends
				// here, such as "e", still goes through CheckLiteral.
				case 35:
					if (ch == 0 || ch == '$' || (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= 'a' && ch <= 'm') || (ch >= 'o' && ch <= 'z') || ch >= '~') {
						val.Append(valCh); NextCh(); goto case 18;
					}
					if (ch == 'n') {val.Append(valCh); NextCh(); goto case 38;}
					{
						t.kind = _NonQuotedIdentifier;
						t.val = val.ToString();
						CheckLiteral(t);
						return t;
					}
				// After "{t": 's' makes it "{ts" and reuses the 'd' path through state 10.
				// Otherwise the same optional whitespace, 'n' or quote may follow.
				case 36:
					if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {val.Append(valCh); NextCh(); goto case 11;}
					if (ch == 's') {val.Append(valCh); NextCh(); goto case 10;}
					if (ch == '\'') {val.Append(valCh); NextCh(); goto case 13;}
					if (ch == 'n') {val.Append(valCh); NextCh(); goto case 12;}
					{t.kind = noSym; break;}
				// After "digits.": more digits or an 'e' exponent may follow. Plain "12." is
				// already accepted as _Real.
				case 37:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 39;}
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 40;}
					{t.kind = _Real; break;}
				// After "en": 'd' continues toward "end". Every other identifier character falls
				// back to the general identifier loop.
				case 38:
					if (ch == 0 || ch == '$' || (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= 'a' && ch <= 'c') || (ch >= 'e' && ch <= 'z') || ch >= '~') {
						val.Append(valCh); NextCh(); goto case 18;
					}
					if (ch == 'd') {val.Append(valCh); NextCh(); goto case 41;}
					{
						t.kind = _NonQuotedIdentifier;
						t.val = val.ToString();
						CheckLiteral(t);
						return t;
					}
				case 39:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 39;}
					if (ch == 'e') {val.Append(valCh); NextCh(); goto case 42;}
					{t.kind = _Real; break;}
				case 40:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 43;}
					if (ch == '+' || ch == '-') {val.Append(valCh); NextCh(); goto case 44;}
					{t.kind = noSym; break;}
				// After "end": identifier characters make a longer word, such as "ending". A '-'
				// starts the "end-exec" match. Otherwise "end" goes through CheckLiteral and
				// becomes _ENDTOKEN.
				case 41:
					if (ch == 0 || ch == '$' || (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '_' || (ch >= 'a' && ch <= 'z') || ch >= '~') {
						val.Append(valCh); NextCh(); goto case 18;
					}
					if (ch == '-') {val.Append(valCh); NextCh(); goto case 28;}
					{
						t.kind = _NonQuotedIdentifier;
						t.val = val.ToString();
						CheckLiteral(t);
						return t;
					}
				// Exponent after a fraction, as in "12.5e-3": the path runs through 33, 37, 39,
				// 42, 46 and 45 to _Real. As in the other exponent paths, a sign with no digit
				// after it is noSym.
				case 42:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 45;}
					if (ch == '+' || ch == '-') {val.Append(valCh); NextCh(); goto case 46;}
					{t.kind = noSym; break;}
				case 43:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 43;}
					{t.kind = _Real; break;}
				case 44:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 43;}
					{t.kind = noSym; break;}
				case 45:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 45;}
					{t.kind = _Real; break;}
				case 46:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 45;}
					{t.kind = noSym; break;}
				// Single-character and two-character operators get bare kinds: ';' 237, '(' 238,
				// ')' 239, '*' 240, '=' 241, ".*" 242, '+' 243, '-' 244, "||" 245, '/' 246, '%'
				// 247, '?' 249, ':' 250, "<>" 251, "!=" 252, "<=" 253, "!>" 254, '<' 255, ">="
				// 256, "!<" 257, '>' 258.
				case 47:
					{t.kind = 237; break;}
				case 48:
					{t.kind = 238; break;}
				case 49:
					{t.kind = 239; break;}
				case 50:
					{t.kind = 240; break;}
				case 51:
					{t.kind = 241; break;}
				case 52:
					{t.kind = 242; break;}
				case 53:
					{t.kind = 243; break;}
				case 54:
					{t.kind = 244; break;}
				// Only the doubled "||" is a token. A single '|' is noSym.
				case 55:
					if (ch == '|') {val.Append(valCh); NextCh(); goto case 56;}
					{t.kind = noSym; break;}
				case 56:
					{t.kind = 245; break;}
				case 57:
					{t.kind = 246; break;}
				case 58:
					{t.kind = 247; break;}
				case 59:
					{t.kind = 249; break;}
				case 60:
					{t.kind = 250; break;}
				case 61:
					{t.kind = 251; break;}
				case 62:
					{t.kind = 252; break;}
				case 63:
					{t.kind = 253; break;}
				case 64:
					{t.kind = 254; break;}
				case 65:
					{t.kind = 256; break;}
				case 66:
					{t.kind = 257; break;}
				// A '.' followed by a digit starts a number such as ".5". Followed by '*' it forms
				// ".*" (kind 242). Otherwise it is _DOT.
				case 67:
					if (ch >= '0' && ch <= '9') {val.Append(valCh); NextCh(); goto case 1;}
					if (ch == '*') {val.Append(valCh); NextCh(); goto case 52;}
					{t.kind = _DOT; break;}
				// '<' checks for a second character so that "<>" and "<=" scan as one token. A
				// lone '<' is kind 255.
				case 68:
					if (ch == '>') {val.Append(valCh); NextCh(); goto case 61;}
					if (ch == '=') {val.Append(valCh); NextCh(); goto case 63;}
					{t.kind = 255; break;}
				// '!' is accepted only as part of "!=", "!>" or "!<". A lone '!' is noSym.
				case 69:
					if (ch == '=') {val.Append(valCh); NextCh(); goto case 62;}
					if (ch == '>') {val.Append(valCh); NextCh(); goto case 64;}
					if (ch == '<') {val.Append(valCh); NextCh(); goto case 66;}
					{t.kind = noSym; break;}
				// '>' followed by '=' gives ">=" (kind 256). A lone '>' is kind 258.
				case 70:
					if (ch == '=') {val.Append(valCh); NextCh(); goto case 65;}
					{t.kind = 258; break;}
    }
    // For every non-identifier path, val holds exactly the characters the states consumed,
    // including quotes and braces.
    t.val = val.ToString();
    return t;
}

    protected bool Comment0() 
    {
            // line, lineStart, pos, the buffer position, ch and valCh are saved before peeking, so
            // a failed match can put all of them back.
            int level = 1, line0 = line, lineStart0 = lineStart;
            int recoverPos = pos;
            int oldBufferPosition = fBuffer.Pos;
            int currentCh = ch;
            char oldValCh = valCh;
            NextCh();
            if (ch == '*') 
            {
                NextCh(); 
                for(;;) 
                {
                    if (ch == '*') 
                    {
                        NextCh();
                        if (ch == '/') {
                            level--;
                            if (level == 0) 
                            {
                                // oldEols records how many line breaks the comment spanned, from
                                // the line count before and after it.
                                oldEols = line - line0;
                                NextCh();
                                return true;
                            } 
                            else NextCh();
                        }
                    } else if (ch == -1) return false;
                    else NextCh();
                }
            } else {
                // Restores the saved state after a one-character peek. line is decremented and
                // lineStart restored only when the peeked character was '\r'.
                if (ch == '\r') 
                {
                    line--; 
                    lineStart = lineStart0;
                }
                pos = recoverPos; 
                fBuffer.Pos = oldBufferPosition; 
                ch = currentCh; 
                valCh = oldValCh;
                return false;
            }
        }


        /// <summary>
        /// Tries to consume a "--" line comment starting at the current '-'. It uses the same save
        /// and restore of scanner state as Comment0, so a lone '-' is scanned as minus or as the
        /// start of a number.
        /// </summary>
        protected bool Comment1() 
        {
            int level = 1, line0 = line, lineStart0 = lineStart;
            int recoverPos = pos;
            int oldBufferPosition = fBuffer.Pos;
            int currentCh = ch;
            char oldValCh = valCh;
            NextCh();
            if (ch == '-') 
            {
                NextCh();
                for(;;) 
                {
                    // The comment ends only at a carriage return, and the '\r' is consumed with
                    // it. If end of input comes first, false is returned with ch already at -1, so
                    // the caller then produces _EOF.
                    if (ch == '\r') 
                    {
                        level--;
                        if (level == 0) { oldEols = line - line0; NextCh(); return true; }
                        NextCh();
                    } else if (ch == -1) return false;
                    else NextCh();
                }
            } else {
                if (ch == '\r') {line--; lineStart = lineStart0;}
                pos = recoverPos; 
                fBuffer.Pos = oldBufferPosition; 
                ch = currentCh; 
                valCh = oldValCh;
                return false;
            }
        }

#endregion
}//end SQL92Scanner
} // end namespace
