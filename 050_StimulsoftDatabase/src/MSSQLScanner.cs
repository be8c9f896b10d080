using System;
using System.Text;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Scanner for the SQL Server dialect. The base class supplies the character reader, the ignore
	/// and start tables and the AllowSpaces and AllowComments switches, and this class supplies the
	/// tables' contents and the token rules.
	/// </summary>
	internal class MSSQLScanner : BaseScanner
	{
		/// <summary>
		/// 65536 is the number of distinct UTF-16 char values, the full range a single ch can take
		/// apart from -1 at end of input.
		/// </summary>
		public const int charSetSize = 65536;
		/// <summary>
		/// maxT and noSym share the value 329, one above 328, the highest kind any other path in
		/// this class assigns.
		/// </summary>
		public const int maxT = 329;
		/// <summary>
		/// Kind given to any character sequence no state accepts, such as a lone '\' or an exponent
		/// with no digits like "3e". The text read so far is still kept in t.val.
		/// </summary>
		public const int noSym = 329;
		/// <summary>
		/// Kind produced by state -1, which NextToken selects when ch is -1 at end of input.
		/// </summary>
		public const int _EOF = 0;
		/// <summary>
		/// Kinds 1 to 8 are the token classes that NextToken's state machine ends in: numbers, ODBC
		/// escape literals, bare and quoted identifiers, hex literals and the two string forms.
		/// </summary>
		public const int _integer = 1;
		public const int _Real = 2;
		public const int _ODBCDateTime = 3;
		public const int _NonQuotedIdentifier = 4;
		public const int _QuotedIdentifier = 5;
		public const int _HexLiteral = 6;
		public const int _ASCIIStringLiteral = 7;
		public const int _UnicodeStringLiteral = 8;
		/// <summary>
		/// Keyword kinds 9 to 194, set by CheckLiteral. InitInternal and NextToken also use these
		/// same constants for their plain numeric values, as character codes and as state numbers,
		/// so renumbering any of them changes how text is lexed.
		/// </summary>
		public const int _AVG = 9;
		public const int _SUM = 10;
		public const int _COUNT = 11;
		public const int _COUNTBIG = 12;
		public const int _CHECKSUMAGG = 13;
		public const int _MAX = 14;
		public const int _MIN = 15;
		public const int _STDEV = 16;
		public const int _STDEVP = 17;
		public const int _VAR = 18;
		public const int _VARP = 19;
		public const int _CHECKSUM = 20;
		public const int _BINARYCHECKSUM = 21;
		public const int _ADD = 22;
		public const int _EXCEPT = 23;
		public const int _PERCENT = 24;
		public const int _ALL = 25;
		public const int _EXEC = 26;
		public const int _PLAN = 27;
		public const int _ALTER = 28;
		public const int _EXECUTE = 29;
		public const int _PRECISION = 30;
		public const int _AND = 31;
		public const int _EXISTS = 32;
		public const int _PRIMARY = 33;
		public const int _ANYTOKEN = 34;
		public const int _EXIT = 35;
		public const int _PRINT = 36;
		public const int _AS = 37;
		public const int _FETCH = 38;
		public const int _PROC = 39;
		public const int _ASC = 40;
		public const int _FILE = 41;
		public const int _PROCEDURE = 42;
		public const int _AUTHORIZATION = 43;
		public const int _FILLFACTOR = 44;
		public const int _PUBLIC = 45;
		public const int _BACKUP = 46;
		public const int _FOR = 47;
		public const int _RAISERROR = 48;
		public const int _BEGIN = 49;
		public const int _FOREIGN = 50;
		public const int _READ = 51;
		public const int _BETWEEN = 52;
		public const int _FREETEXT = 53;
		public const int _READTEXT = 54;
		public const int _BREAK = 55;
		public const int _FREETEXTTABLE = 56;
		public const int _RECONFIGURE = 57;
		public const int _BROWSE = 58;
		public const int _FROMTOKEN = 59;
		public const int _REFERENCES = 60;
		public const int _BULK = 61;
		public const int _FULL = 62;
		public const int _REPLICATION = 63;
		public const int _BY = 64;
		public const int _FUNCTION = 65;
		public const int _RESTORE = 66;
		public const int _CASCADE = 67;
		public const int _GOTO = 68;
		public const int _RESTRICT = 69;
		public const int _CASE = 70;
		public const int _GRANT = 71;
		public const int _RETURN = 72;
		public const int _CHECK = 73;
		public const int _GROUP = 74;
		public const int _REVOKE = 75;
		public const int _CHECKPOINT = 76;
		public const int _HAVING = 77;
		public const int _RIGHT = 78;
		public const int _CLOSE = 79;
		public const int _HOLDLOCK = 80;
		public const int _ROLLBACK = 81;
		public const int _CLUSTERED = 82;
		public const int _IDENTITY = 83;
		public const int _ROWCOUNT = 84;
		public const int _IDENTITYINSERT = 85;
		public const int _ROWGUIDCOL = 86;
		public const int _COLLATE = 87;
		public const int _IDENTITYCOL = 88;
		public const int _RULE = 89;
		public const int _COLUMN = 90;
		public const int _IFTOKEN = 91;
		public const int _SAVE = 92;
		public const int _COMMIT = 93;
		public const int _IN = 94;
		public const int _SCHEMA = 95;
		public const int _COMPUTE = 96;
		public const int _INDEX = 97;
		public const int _SELECT = 98;
		public const int _CONSTRAINT = 99;
		public const int _INNER = 100;
		public const int _SESSIONUSER = 101;
		public const int _CONTAINS = 102;
		public const int _INSERT = 103;
		public const int _SET = 104;
		public const int _CONTAINSTABLE = 105;
		public const int _INTERSECT = 106;
		public const int _SETUSER = 107;
		public const int _CONTINUE = 108;
		public const int _INTO = 109;
		public const int _SHUTDOWN = 110;
		public const int _CONVERT = 111;
		public const int _IS = 112;
		public const int _SOME = 113;
		public const int _CREATE = 114;
		public const int _JOIN = 115;
		public const int _STATISTICS = 116;
		public const int _CROSS = 117;
		public const int _KEY = 118;
		public const int _SYSTEMUSER = 119;
		public const int _CURRENT = 120;
		public const int _KILL = 121;
		public const int _TABLE = 122;
		public const int _CURRENTDATE = 123;
		public const int _LEFT = 124;
		public const int _TEXTSIZE = 125;
		public const int _CURRENTTIME = 126;
		public const int _LIKE = 127;
		public const int _THEN = 128;
		public const int _CURRENTTIMESTAMP = 129;
		public const int _LINENO = 130;
		public const int _TOTOKEN = 131;
		public const int _CURRENTUSER = 132;
		public const int _LOAD = 133;
		public const int _TOP = 134;
		public const int _CURSOR = 135;
		public const int _NATIONAL = 136;
		public const int _TRAN = 137;
		public const int _DATABASE = 138;
		public const int _NOCHECK = 139;
		public const int _TRANSACTION = 140;
		public const int _DBCC = 141;
		public const int _NONCLUSTERED = 142;
		public const int _TRIGGER = 143;
		public const int _DEALLOCATE = 144;
		public const int _NOT = 145;
		public const int _TRUNCATE = 146;
		public const int _DECLARE = 147;
		public const int _NULL = 148;
		public const int _TSEQUAL = 149;
		public const int _DEFAULT = 150;
		public const int _NULLIF = 151;
		public const int _UNION = 152;
		public const int _DELETE = 153;
		public const int _OF = 154;
		public const int _UNIQUE = 155;
		public const int _DENY = 156;
		public const int _OFF = 157;
		public const int _UPDATE = 158;
		public const int _DESC = 159;
		public const int _OFFSETS = 160;
		public const int _UPDATETEXT = 161;
		public const int _DISK = 162;
		public const int _ON = 163;
		public const int _USE = 164;
		public const int _DISTINCT = 165;
		public const int _OPEN = 166;
		public const int _USER = 167;
		public const int _DISTRIBUTED = 168;
		public const int _OPENDATASOURCE = 169;
		public const int _VALUES = 170;
		public const int _DOUBLE = 171;
		public const int _OPENQUERY = 172;
		public const int _VARYING = 173;
		public const int _DROP = 174;
		public const int _OPENROWSET = 175;
		public const int _VIEW = 176;
		public const int _DUMMY = 177;
		public const int _OPENXML = 178;
		public const int _WAITFOR = 179;
		public const int _DUMP = 180;
		public const int _OPTION = 181;
		public const int _WHEN = 182;
		public const int _ELSE = 183;
		public const int _OR = 184;
		public const int _WHERE = 185;
		public const int _ENDTOKEN = 186;
		public const int _ORDER = 187;
		public const int _WHILE = 188;
		public const int _ERRLVL = 189;
		public const int _OUTER = 190;
		public const int _WITH = 191;
		public const int _ESCAPE = 192;
		public const int _OVER = 193;
		public const int _WRITETEXT = 194;

		/// <summary>
		/// Fills the ignore and start tables that NextToken indexes by character code. NextToken
		/// needs these tables filled before it is called.
		/// </summary>
		public override void InitInternal()
		{
			// ignore
			this.ignore[1] = true;
			// Together with the entry above, this marks codes 1 through 32 as skippable. That
			// range covers tab (9), line feed (10), carriage return (13) and space (32), and the
			// last entry uses _EXISTS only for its value 32. Code 0 is not set here.
			this.ignore[2] = true;
			this.ignore[3] = true;
			this.ignore[4] = true;
			this.ignore[5] = true;
			this.ignore[6] = true;
			this.ignore[7] = true;
			this.ignore[8] = true;
			this.ignore[9] = true;
			this.ignore[MSSQLScanner._SUM] = true;
			this.ignore[MSSQLScanner._COUNT] = true;
			this.ignore[MSSQLScanner._COUNTBIG] = true;
			this.ignore[MSSQLScanner._CHECKSUMAGG] = true;
			this.ignore[MSSQLScanner._MAX] = true;
			this.ignore[MSSQLScanner._MIN] = true;
			this.ignore[MSSQLScanner._STDEV] = true;
			this.ignore[MSSQLScanner._STDEVP] = true;
			this.ignore[MSSQLScanner._VAR] = true;
			this.ignore[MSSQLScanner._VARP] = true;
			this.ignore[MSSQLScanner._CHECKSUM] = true;
			this.ignore[MSSQLScanner._BINARYCHECKSUM] = true;
			this.ignore[MSSQLScanner._ADD] = true;
			this.ignore[MSSQLScanner._EXCEPT] = true;
			this.ignore[MSSQLScanner._PERCENT] = true;
			this.ignore[MSSQLScanner._ALL] = true;
			this.ignore[MSSQLScanner._EXEC] = true;
			this.ignore[MSSQLScanner._PLAN] = true;
			this.ignore[MSSQLScanner._ALTER] = true;
			this.ignore[MSSQLScanner._EXECUTE] = true;
			this.ignore[MSSQLScanner._PRECISION] = true;
			this.ignore[MSSQLScanner._AND] = true;
			this.ignore[MSSQLScanner._EXISTS] = true;
			// start
			this.start.DefaultState = MSSQLScanner._VAR;
			// Codes 1 to 32 start state 0 and so become one-character noSym tokens, which is seen
			// only when AllowSpaces is off. Any code with no entry uses DefaultState, set just
			// above to 18 (the value of _VAR), the identifier state. So letters, '#', '_', code 0
			// and every code above 125 begin identifiers.
			this.start[1] = 0;
			this.start[2] = 0;
			this.start[3] = 0;
			this.start[4] = 0;
			this.start[5] = 0;
			this.start[6] = 0;
			this.start[7] = 0;
			this.start[8] = 0;
			this.start[9] = 0;
			this.start[MSSQLScanner._SUM] = 0;
			this.start[MSSQLScanner._COUNT] = 0;
			this.start[MSSQLScanner._COUNTBIG] = 0;
			this.start[MSSQLScanner._CHECKSUMAGG] = 0;
			this.start[MSSQLScanner._MAX] = 0;
			this.start[MSSQLScanner._MIN] = 0;
			this.start[MSSQLScanner._STDEV] = 0;
			this.start[MSSQLScanner._STDEVP] = 0;
			this.start[MSSQLScanner._VAR] = 0;
			this.start[MSSQLScanner._VARP] = 0;
			this.start[MSSQLScanner._CHECKSUM] = 0;
			this.start[MSSQLScanner._BINARYCHECKSUM] = 0;
			this.start[MSSQLScanner._ADD] = 0;
			this.start[MSSQLScanner._EXCEPT] = 0;
			this.start[MSSQLScanner._PERCENT] = 0;
			this.start[MSSQLScanner._ALL] = 0;
			this.start[MSSQLScanner._EXEC] = 0;
			this.start[MSSQLScanner._PLAN] = 0;
			this.start[MSSQLScanner._ALTER] = 0;
			this.start[MSSQLScanner._EXECUTE] = 0;
			this.start[MSSQLScanner._PRECISION] = 0;
			this.start[MSSQLScanner._AND] = 0;
			this.start[MSSQLScanner._EXISTS] = 0;
			// Code 33 '!' starts state 68 and code 34 '"' starts state 20, a double-quoted
			// identifier.
			this.start[MSSQLScanner._PRIMARY] = MSSQLScanner._GOTO;
			this.start[MSSQLScanner._ANYTOKEN] = MSSQLScanner._CHECKSUM;
			// Code 36 '$' cannot start a token (state 0), although state 18 accepts it inside an
			// identifier, so "a$" is one identifier while "$a" is noSym followed by "a".
			this.start[MSSQLScanner._PRINT] = 0;
			// Codes 37 '%' and 38 '&' lead to the one-character states 54 and 52. Code 39, the
			// apostrophe, starts state 24, an ASCII string literal.
			this.start[MSSQLScanner._AS] = MSSQLScanner._READTEXT;
			this.start[MSSQLScanner._FETCH] = MSSQLScanner._BETWEEN;
			this.start[MSSQLScanner._PROC] = MSSQLScanner._PERCENT;
			// Codes 40 to 45 and 47, that is '(' ')' '*' '+' ',' '-' '/', each map to a state that
			// fixes a kind at once. The '-' and '/' only get this far when they do not open a
			// comment.
			this.start[MSSQLScanner._ASC] = MSSQLScanner._FILLFACTOR;
			this.start[MSSQLScanner._FILE] = MSSQLScanner._PUBLIC;
			this.start[MSSQLScanner._PROCEDURE] = MSSQLScanner._FOR;
			this.start[MSSQLScanner._AUTHORIZATION] = MSSQLScanner._FOREIGN;
			this.start[MSSQLScanner._FILLFACTOR] = MSSQLScanner._AUTHORIZATION;
			this.start[MSSQLScanner._PUBLIC] = MSSQLScanner._READ;
			// Code 46 '.' starts state 65, which can turn into a number like ".5", the pair ".*",
			// or a lone dot.
			this.start[MSSQLScanner._BACKUP] = MSSQLScanner._FUNCTION;
			this.start[MSSQLScanner._FOR] = MSSQLScanner._FREETEXT;
			// Digit '0' (48) starts state 31 so that "0x" can begin a hex literal, and digits '1'
			// to '9' (49 to 57) start state 30, the plain integer state.
			this.start[MSSQLScanner._RAISERROR] = MSSQLScanner._AND;
			this.start[MSSQLScanner._BEGIN] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._FOREIGN] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._READ] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._BETWEEN] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._FREETEXT] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._READTEXT] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._BREAK] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._FREETEXTTABLE] = MSSQLScanner._PRECISION;
			this.start[MSSQLScanner._RECONFIGURE] = MSSQLScanner._PRECISION;
			// Codes 58 ':' and 59 ';' go to the one-character states 56 and 42. Codes 60 '<', 61
			// '=' and 62 '>' go to 67, 46 and 69, so '<' and '>' can still combine with a
			// following character.
			this.start[MSSQLScanner._BROWSE] = MSSQLScanner._FREETEXTTABLE;
			this.start[MSSQLScanner._FROMTOKEN] = MSSQLScanner._PROCEDURE;
			this.start[MSSQLScanner._REFERENCES] = MSSQLScanner._CASCADE;
			this.start[MSSQLScanner._BULK] = MSSQLScanner._BACKUP;
			this.start[MSSQLScanner._FULL] = MSSQLScanner._RESTRICT;
			// Code 63 '?' goes to state 55, and code 64 '@' goes to state 66, which checks for a
			// second '@'.
			this.start[MSSQLScanner._REPLICATION] = MSSQLScanner._BREAK;
			this.start[MSSQLScanner._BY] = MSSQLScanner._RESTORE;
			// Code 91 '[' starts state 19, a bracketed identifier. Codes 92 '\', 93 ']' and 96 '`'
			// start state 0, and code 94 '^' starts state 48.
			this.start[MSSQLScanner._IFTOKEN] = MSSQLScanner._VARP;
			this.start[MSSQLScanner._SAVE] = 0;
			this.start[MSSQLScanner._COMMIT] = 0;
			this.start[MSSQLScanner._IN] = MSSQLScanner._RAISERROR;
			this.start[MSSQLScanner._COMPUTE] = 0;
			// Lowercase 'n' (110) gets its own state 32 to tell N-prefixed strings from
			// identifiers. Uppercase 'N' (78) has no entry and takes the default identifier state.
			this.start[MSSQLScanner._SHUTDOWN] = MSSQLScanner._EXISTS;
			// Code 123 '{' starts state 8, the ODBC escape literal. Code 124 '|' goes to state 49,
			// and code 125 '}' cannot start a token.
			this.start[MSSQLScanner._CURRENTDATE] = 8;
			this.start[MSSQLScanner._LEFT] = MSSQLScanner._BEGIN;
			this.start[MSSQLScanner._TEXTSIZE] = 0;
		}

		/// <summary>
		/// Turns an identifier token into a keyword token when its text matches a reserved word.
		/// NextToken calls it only from states 18 and 32, after t.val is set. Quoted identifiers
		/// never come here, so "[select]" stays a quoted identifier. When no case matches, the kind
		/// stays _NonQuotedIdentifier.
		/// </summary>
		public override void CheckLiteral(Token t)
		{
			// Lowercasing with the invariant culture makes the match case-insensitive and
			// independent of the current culture, so "SELECT", "Select" and "select" all give
			// _SELECT.
			switch (t.val.ToLower(System.Globalization.CultureInfo.InvariantCulture))
			{
				case "avg":
					{
						// The literal 9 is the value of _AVG.
						t.kind = 9;
						break;
					}
				case "sum":
					{
						t.kind = MSSQLScanner._SUM;
						break;
					}
				case "count":
					{
						t.kind = MSSQLScanner._COUNT;
						break;
					}
				case "count_big":
					{
						t.kind = MSSQLScanner._COUNTBIG;
						break;
					}
				case "checksum_agg":
					{
						t.kind = MSSQLScanner._CHECKSUMAGG;
						break;
					}
				case "max":
					{
						t.kind = MSSQLScanner._MAX;
						break;
					}
				case "min":
					{
						t.kind = MSSQLScanner._MIN;
						break;
					}
				case "stdev":
					{
						t.kind = MSSQLScanner._STDEV;
						break;
					}
				case "stdevp":
					{
						t.kind = MSSQLScanner._STDEVP;
						break;
					}
				case "var":
					{
						t.kind = MSSQLScanner._VAR;
						break;
					}
				case "varp":
					{
						t.kind = MSSQLScanner._VARP;
						break;
					}
				case "checksum":
					{
						t.kind = MSSQLScanner._CHECKSUM;
						break;
					}
				case "binary_checksum":
					{
						t.kind = MSSQLScanner._BINARYCHECKSUM;
						break;
					}
				case "add":
					{
						t.kind = MSSQLScanner._ADD;
						break;
					}
				case "except":
					{
						t.kind = MSSQLScanner._EXCEPT;
						break;
					}
				case "percent":
					{
						t.kind = MSSQLScanner._PERCENT;
						break;
					}
				case "all":
					{
						t.kind = MSSQLScanner._ALL;
						break;
					}
				case "exec":
					{
						t.kind = MSSQLScanner._EXEC;
						break;
					}
				case "plan":
					{
						t.kind = MSSQLScanner._PLAN;
						break;
					}
				case "alter":
					{
						t.kind = MSSQLScanner._ALTER;
						break;
					}
				case "execute":
					{
						t.kind = MSSQLScanner._EXECUTE;
						break;
					}
				case "precision":
					{
						t.kind = MSSQLScanner._PRECISION;
						break;
					}
				case "and":
					{
						t.kind = MSSQLScanner._AND;
						break;
					}
				case "exists":
					{
						t.kind = MSSQLScanner._EXISTS;
						break;
					}
				case "primary":
					{
						t.kind = MSSQLScanner._PRIMARY;
						break;
					}
				case "any":
					{
						t.kind = MSSQLScanner._ANYTOKEN;
						break;
					}
				case "exit":
					{
						t.kind = MSSQLScanner._EXIT;
						break;
					}
				case "print":
					{
						t.kind = MSSQLScanner._PRINT;
						break;
					}
				case "as":
					{
						t.kind = MSSQLScanner._AS;
						break;
					}
				case "fetch":
					{
						t.kind = MSSQLScanner._FETCH;
						break;
					}
				case "proc":
					{
						t.kind = MSSQLScanner._PROC;
						break;
					}
				case "asc":
					{
						t.kind = MSSQLScanner._ASC;
						break;
					}
				case "file":
					{
						t.kind = MSSQLScanner._FILE;
						break;
					}
				case "procedure":
					{
						t.kind = MSSQLScanner._PROCEDURE;
						break;
					}
				case "authorization":
					{
						t.kind = MSSQLScanner._AUTHORIZATION;
						break;
					}
				case "fillfactor":
					{
						t.kind = MSSQLScanner._FILLFACTOR;
						break;
					}
				case "public":
					{
						t.kind = MSSQLScanner._PUBLIC;
						break;
					}
				case "backup":
					{
						t.kind = MSSQLScanner._BACKUP;
						break;
					}
				case "for":
					{
						t.kind = MSSQLScanner._FOR;
						break;
					}
				case "raiserror":
					{
						t.kind = MSSQLScanner._RAISERROR;
						break;
					}
				case "begin":
					{
						t.kind = MSSQLScanner._BEGIN;
						break;
					}
				case "foreign":
					{
						t.kind = MSSQLScanner._FOREIGN;
						break;
					}
				case "read":
					{
						t.kind = MSSQLScanner._READ;
						break;
					}
				case "between":
					{
						t.kind = MSSQLScanner._BETWEEN;
						break;
					}
				case "freetext":
					{
						t.kind = MSSQLScanner._FREETEXT;
						break;
					}
				case "readtext":
					{
						t.kind = MSSQLScanner._READTEXT;
						break;
					}
				case "break":
					{
						t.kind = MSSQLScanner._BREAK;
						break;
					}
				case "freetexttable":
					{
						t.kind = MSSQLScanner._FREETEXTTABLE;
						break;
					}
				case "reconfigure":
					{
						t.kind = MSSQLScanner._RECONFIGURE;
						break;
					}
				case "browse":
					{
						t.kind = MSSQLScanner._BROWSE;
						break;
					}
				case "from":
					{
						t.kind = MSSQLScanner._FROMTOKEN;
						break;
					}
				case "references":
					{
						t.kind = MSSQLScanner._REFERENCES;
						break;
					}
				case "bulk":
					{
						t.kind = MSSQLScanner._BULK;
						break;
					}
				case "full":
					{
						t.kind = MSSQLScanner._FULL;
						break;
					}
				case "replication":
					{
						t.kind = MSSQLScanner._REPLICATION;
						break;
					}
				case "by":
					{
						t.kind = MSSQLScanner._BY;
						break;
					}
				case "function":
					{
						t.kind = MSSQLScanner._FUNCTION;
						break;
					}
				case "restore":
					{
						t.kind = MSSQLScanner._RESTORE;
						break;
					}
				case "cascade":
					{
						t.kind = MSSQLScanner._CASCADE;
						break;
					}
				case "goto":
					{
						t.kind = MSSQLScanner._GOTO;
						break;
					}
				case "restrict":
					{
						t.kind = MSSQLScanner._RESTRICT;
						break;
					}
				case "case":
					{
						t.kind = MSSQLScanner._CASE;
						break;
					}
				case "grant":
					{
						t.kind = MSSQLScanner._GRANT;
						break;
					}
				case "return":
					{
						t.kind = MSSQLScanner._RETURN;
						break;
					}
				case "check":
					{
						t.kind = MSSQLScanner._CHECK;
						break;
					}
				case "group":
					{
						t.kind = MSSQLScanner._GROUP;
						break;
					}
				case "revoke":
					{
						t.kind = MSSQLScanner._REVOKE;
						break;
					}
				case "checkpoint":
					{
						t.kind = MSSQLScanner._CHECKPOINT;
						break;
					}
				case "having":
					{
						t.kind = MSSQLScanner._HAVING;
						break;
					}
				case "right":
					{
						t.kind = MSSQLScanner._RIGHT;
						break;
					}
				case "close":
					{
						t.kind = MSSQLScanner._CLOSE;
						break;
					}
				case "holdlock":
					{
						t.kind = MSSQLScanner._HOLDLOCK;
						break;
					}
				case "rollback":
					{
						t.kind = MSSQLScanner._ROLLBACK;
						break;
					}
				case "clustered":
					{
						t.kind = MSSQLScanner._CLUSTERED;
						break;
					}
				case "identity":
					{
						t.kind = MSSQLScanner._IDENTITY;
						break;
					}
				case "rowcount":
					{
						t.kind = MSSQLScanner._ROWCOUNT;
						break;
					}
				case "identity_insert":
					{
						t.kind = MSSQLScanner._IDENTITYINSERT;
						break;
					}
				case "rowguidcol":
					{
						t.kind = MSSQLScanner._ROWGUIDCOL;
						break;
					}
				case "collate":
					{
						t.kind = MSSQLScanner._COLLATE;
						break;
					}
				case "identitycol":
					{
						t.kind = MSSQLScanner._IDENTITYCOL;
						break;
					}
				case "rule":
					{
						t.kind = MSSQLScanner._RULE;
						break;
					}
				case "column":
					{
						t.kind = MSSQLScanner._COLUMN;
						break;
					}
				case "if":
					{
						t.kind = MSSQLScanner._IFTOKEN;
						break;
					}
				case "save":
					{
						t.kind = MSSQLScanner._SAVE;
						break;
					}
				case "commit":
					{
						t.kind = MSSQLScanner._COMMIT;
						break;
					}
				case "in":
					{
						t.kind = MSSQLScanner._IN;
						break;
					}
				case "schema":
					{
						t.kind = MSSQLScanner._SCHEMA;
						break;
					}
				case "compute":
					{
						t.kind = MSSQLScanner._COMPUTE;
						break;
					}
				case "index":
					{
						t.kind = MSSQLScanner._INDEX;
						break;
					}
				case "select":
					{
						t.kind = MSSQLScanner._SELECT;
						break;
					}
				case "constraint":
					{
						t.kind = MSSQLScanner._CONSTRAINT;
						break;
					}
				case "inner":
					{
						t.kind = MSSQLScanner._INNER;
						break;
					}
				case "session_user":
					{
						t.kind = MSSQLScanner._SESSIONUSER;
						break;
					}
				case "contains":
					{
						t.kind = MSSQLScanner._CONTAINS;
						break;
					}
				case "insert":
					{
						t.kind = MSSQLScanner._INSERT;
						break;
					}
				case "set":
					{
						t.kind = MSSQLScanner._SET;
						break;
					}
				case "containstable":
					{
						t.kind = MSSQLScanner._CONTAINSTABLE;
						break;
					}
				case "intersect":
					{
						t.kind = MSSQLScanner._INTERSECT;
						break;
					}
				case "setuser":
					{
						t.kind = MSSQLScanner._SETUSER;
						break;
					}
				case "continue":
					{
						t.kind = MSSQLScanner._CONTINUE;
						break;
					}
				case "into":
					{
						t.kind = MSSQLScanner._INTO;
						break;
					}
				case "shutdown":
					{
						t.kind = MSSQLScanner._SHUTDOWN;
						break;
					}
				case "convert":
					{
						t.kind = MSSQLScanner._CONVERT;
						break;
					}
				case "is":
					{
						t.kind = MSSQLScanner._IS;
						break;
					}
				case "some":
					{
						t.kind = MSSQLScanner._SOME;
						break;
					}
				case "create":
					{
						t.kind = MSSQLScanner._CREATE;
						break;
					}
				case "join":
					{
						t.kind = MSSQLScanner._JOIN;
						break;
					}
				case "statistics":
					{
						t.kind = MSSQLScanner._STATISTICS;
						break;
					}
				case "cross":
					{
						t.kind = MSSQLScanner._CROSS;
						break;
					}
				case "key":
					{
						t.kind = MSSQLScanner._KEY;
						break;
					}
				case "system_user":
					{
						t.kind = MSSQLScanner._SYSTEMUSER;
						break;
					}
				case "current":
					{
						t.kind = MSSQLScanner._CURRENT;
						break;
					}
				case "kill":
					{
						t.kind = MSSQLScanner._KILL;
						break;
					}
				case "table":
					{
						t.kind = MSSQLScanner._TABLE;
						break;
					}
				case "current_date":
					{
						t.kind = MSSQLScanner._CURRENTDATE;
						break;
					}
				case "left":
					{
						t.kind = MSSQLScanner._LEFT;
						break;
					}
				case "textsize":
					{
						t.kind = MSSQLScanner._TEXTSIZE;
						break;
					}
				case "current_time":
					{
						t.kind = MSSQLScanner._CURRENTTIME;
						break;
					}
				case "like":
					{
						t.kind = MSSQLScanner._LIKE;
						break;
					}
				case "then":
					{
						t.kind = MSSQLScanner._THEN;
						break;
					}
				case "current_timestamp":
					{
						t.kind = MSSQLScanner._CURRENTTIMESTAMP;
						break;
					}
				case "lineno":
					{
						t.kind = MSSQLScanner._LINENO;
						break;
					}
				case "to":
					{
						t.kind = MSSQLScanner._TOTOKEN;
						break;
					}
				case "current_user":
					{
						t.kind = MSSQLScanner._CURRENTUSER;
						break;
					}
				case "load":
					{
						t.kind = MSSQLScanner._LOAD;
						break;
					}
				case "top":
					{
						t.kind = MSSQLScanner._TOP;
						break;
					}
				case "cursor":
					{
						t.kind = MSSQLScanner._CURSOR;
						break;
					}
				case "national":
					{
						t.kind = MSSQLScanner._NATIONAL;
						break;
					}
				case "tran":
					{
						t.kind = MSSQLScanner._TRAN;
						break;
					}
				case "database":
					{
						t.kind = MSSQLScanner._DATABASE;
						break;
					}
				case "nocheck":
					{
						t.kind = MSSQLScanner._NOCHECK;
						break;
					}
				case "transaction":
					{
						t.kind = MSSQLScanner._TRANSACTION;
						break;
					}
				case "dbcc":
					{
						t.kind = MSSQLScanner._DBCC;
						break;
					}
				case "nonclustered":
					{
						t.kind = MSSQLScanner._NONCLUSTERED;
						break;
					}
				case "trigger":
					{
						t.kind = MSSQLScanner._TRIGGER;
						break;
					}
				case "deallocate":
					{
						t.kind = MSSQLScanner._DEALLOCATE;
						break;
					}
				case "not":
					{
						t.kind = MSSQLScanner._NOT;
						break;
					}
				case "truncate":
					{
						t.kind = MSSQLScanner._TRUNCATE;
						break;
					}
				case "declare":
					{
						t.kind = MSSQLScanner._DECLARE;
						break;
					}
				case "null":
					{
						t.kind = MSSQLScanner._NULL;
						break;
					}
				case "tsequal":
					{
						t.kind = MSSQLScanner._TSEQUAL;
						break;
					}
				case "default":
					{
						t.kind = MSSQLScanner._DEFAULT;
						break;
					}
				case "nullif":
					{
						t.kind = MSSQLScanner._NULLIF;
						break;
					}
				case "union":
					{
						t.kind = MSSQLScanner._UNION;
						break;
					}
				case "delete":
					{
						t.kind = MSSQLScanner._DELETE;
						break;
					}
				case "of":
					{
						t.kind = MSSQLScanner._OF;
						break;
					}
				case "unique":
					{
						t.kind = MSSQLScanner._UNIQUE;
						break;
					}
				case "deny":
					{
						t.kind = MSSQLScanner._DENY;
						break;
					}
				case "off":
					{
						t.kind = MSSQLScanner._OFF;
						break;
					}
				case "update":
					{
						t.kind = MSSQLScanner._UPDATE;
						break;
					}
				case "desc":
					{
						t.kind = MSSQLScanner._DESC;
						break;
					}
				case "offsets":
					{
						t.kind = MSSQLScanner._OFFSETS;
						break;
					}
				case "updatetext":
					{
						t.kind = MSSQLScanner._UPDATETEXT;
						break;
					}
				case "disk":
					{
						t.kind = MSSQLScanner._DISK;
						break;
					}
				case "on":
					{
						t.kind = MSSQLScanner._ON;
						break;
					}
				case "use":
					{
						t.kind = MSSQLScanner._USE;
						break;
					}
				case "distinct":
					{
						t.kind = MSSQLScanner._DISTINCT;
						break;
					}
				case "open":
					{
						t.kind = MSSQLScanner._OPEN;
						break;
					}
				case "user":
					{
						t.kind = MSSQLScanner._USER;
						break;
					}
				case "distributed":
					{
						t.kind = MSSQLScanner._DISTRIBUTED;
						break;
					}
				case "opendatasource":
					{
						t.kind = MSSQLScanner._OPENDATASOURCE;
						break;
					}
				case "values":
					{
						t.kind = MSSQLScanner._VALUES;
						break;
					}
				case "double":
					{
						t.kind = MSSQLScanner._DOUBLE;
						break;
					}
				case "openquery":
					{
						t.kind = MSSQLScanner._OPENQUERY;
						break;
					}
				case "varying":
					{
						t.kind = MSSQLScanner._VARYING;
						break;
					}
				case "drop":
					{
						t.kind = MSSQLScanner._DROP;
						break;
					}
				case "openrowset":
					{
						t.kind = MSSQLScanner._OPENROWSET;
						break;
					}
				case "view":
					{
						t.kind = MSSQLScanner._VIEW;
						break;
					}
				case "dummy":
					{
						t.kind = MSSQLScanner._DUMMY;
						break;
					}
				case "openxml":
					{
						t.kind = MSSQLScanner._OPENXML;
						break;
					}
				case "waitfor":
					{
						t.kind = MSSQLScanner._WAITFOR;
						break;
					}
				case "dump":
					{
						t.kind = MSSQLScanner._DUMP;
						break;
					}
				case "option":
					{
						t.kind = MSSQLScanner._OPTION;
						break;
					}
				case "when":
					{
						t.kind = MSSQLScanner._WHEN;
						break;
					}
				case "else":
					{
						t.kind = MSSQLScanner._ELSE;
						break;
					}
				case "or":
					{
						t.kind = MSSQLScanner._OR;
						break;
					}
				case "where":
					{
						t.kind = MSSQLScanner._WHERE;
						break;
					}
				case "end":
					{
						t.kind = MSSQLScanner._ENDTOKEN;
						break;
					}
				case "order":
					{
						t.kind = MSSQLScanner._ORDER;
						break;
					}
				case "while":
					{
						t.kind = MSSQLScanner._WHILE;
						break;
					}
				case "errlvl":
					{
						t.kind = MSSQLScanner._ERRLVL;
						break;
					}
				case "outer":
					{
						t.kind = MSSQLScanner._OUTER;
						break;
					}
				case "with":
					{
						t.kind = MSSQLScanner._WITH;
						break;
					}
				case "escape":
					{
						t.kind = MSSQLScanner._ESCAPE;
						break;
					}
				case "over":
					{
						t.kind = MSSQLScanner._OVER;
						break;
					}
				case "writetext":
					{
						t.kind = MSSQLScanner._WRITETEXT;
						break;
					}
				// From here on, kinds are bare numbers without named constants. They fill the gaps
				// between NextToken's own numeric kinds (195, 197 to 199, 223, 227 to 238, 269,
				// 270, 285 and 321 to 328), so a new entry must pick a number neither list uses.
				case "go":
					{
						t.kind = 196;
						break;
					}
				case "ties":
					{
						t.kind = 200;
						break;
					}
				case "cube":
					{
						t.kind = 201;
						break;
					}
				case "rollup":
					{
						t.kind = 202;
						break;
					}
				case "hash":
					{
						t.kind = 203;
						break;
					}
				case "concat":
					{
						t.kind = 204;
						break;
					}
				case "merge":
					{
						t.kind = 205;
						break;
					}
				case "loop":
					{
						t.kind = 206;
						break;
					}
				case "fast":
					{
						t.kind = 207;
						break;
					}
				case "force":
					{
						t.kind = 208;
						break;
					}
				case "maxdop":
					{
						t.kind = 209;
						break;
					}
				case "robust":
					{
						t.kind = 210;
						break;
					}
				case "keep":
					{
						t.kind = 211;
						break;
					}
				case "keepfixed":
					{
						t.kind = 212;
						break;
					}
				case "expand":
					{
						t.kind = 213;
						break;
					}
				case "views":
					{
						t.kind = 214;
						break;
					}
				case "xml":
					{
						t.kind = 215;
						break;
					}
				case "raw":
					{
						t.kind = 216;
						break;
					}
				case "auto":
					{
						t.kind = 217;
						break;
					}
				case "explicit":
					{
						t.kind = 218;
						break;
					}
				case "xmldata":
					{
						t.kind = 219;
						break;
					}
				case "elements":
					{
						t.kind = 220;
						break;
					}
				case "binary":
					{
						t.kind = 221;
						break;
					}
				case "base64":
					{
						t.kind = 222;
						break;
					}
				// "true", "false" and "unknown" arrive as identifiers and leave with their own
				// kinds 224 to 226, so any letter case works.
				case "true":
					{
						t.kind = 224;
						break;
					}
				case "false":
					{
						t.kind = 225;
						break;
					}
				case "unknown":
					{
						t.kind = 226;
						break;
					}
				// A bare '~' reaches here because code 126 has no start entry and so begins an
				// identifier. State 18 also accepts '~' and every higher code as continuation, so
				// "a~b" is one identifier and only a lone "~" gets kind 235.
				case "~":
					{
						t.kind = 235;
						break;
					}
				case "partition":
					{
						t.kind = 239;
						break;
					}
				// Data type names such as "INT" or "nvarchar" are lexed as identifiers and only
				// become type kinds (240 to 267) here.
				case "bigint":
					{
						t.kind = 240;
						break;
					}
				case "int":
					{
						t.kind = 241;
						break;
					}
				case "integer":
					{
						t.kind = 242;
						break;
					}
				case "smallint":
					{
						t.kind = 243;
						break;
					}
				case "tinyint":
					{
						t.kind = 244;
						break;
					}
				case "bit":
					{
						t.kind = 245;
						break;
					}
				case "real":
					{
						t.kind = 246;
						break;
					}
				case "money":
					{
						t.kind = 247;
						break;
					}
				case "smallmoney":
					{
						t.kind = 248;
						break;
					}
				case "datetime":
					{
						t.kind = 249;
						break;
					}
				case "smalldatetime":
					{
						t.kind = 250;
						break;
					}
				case "text":
					{
						t.kind = 251;
						break;
					}
				case "ntext":
					{
						t.kind = 252;
						break;
					}
				case "image":
					{
						t.kind = 253;
						break;
					}
				case "sql_variant":
					{
						t.kind = 254;
						break;
					}
				case "timestamp":
					{
						t.kind = 255;
						break;
					}
				case "rowversion":
					{
						t.kind = 256;
						break;
					}
				case "uniqueidentifier":
					{
						t.kind = 257;
						break;
					}
				case "float":
					{
						t.kind = 258;
						break;
					}
				case "nchar":
					{
						t.kind = 259;
						break;
					}
				case "nvarchar":
					{
						t.kind = 260;
						break;
					}
				case "varchar":
					{
						t.kind = 261;
						break;
					}
				case "char":
					{
						t.kind = 262;
						break;
					}
				case "character":
					{
						t.kind = 263;
						break;
					}
				case "varbinary":
					{
						t.kind = 264;
						break;
					}
				case "decimal":
					{
						t.kind = 265;
						break;
					}
				case "dec":
					{
						t.kind = 266;
						break;
					}
				case "numeric":
					{
						t.kind = 267;
						break;
					}
				case "cast":
					{
						t.kind = 268;
						break;
					}
				// Table and query hint words get kinds 271 to 284. "fastfirstrow" is a separate
				// case from "fast", because the identifier loop reads the whole word before
				// matching.
				case "remote":
					{
						t.kind = 271;
						break;
					}
				case "fastfirstrow":
					{
						t.kind = 272;
						break;
					}
				case "nolock":
					{
						t.kind = 273;
						break;
					}
				case "paglock":
					{
						t.kind = 274;
						break;
					}
				case "readcommitted":
					{
						t.kind = 275;
						break;
					}
				case "readpast":
					{
						t.kind = 276;
						break;
					}
				case "readuncommitted":
					{
						t.kind = 277;
						break;
					}
				case "repeatableread":
					{
						t.kind = 278;
						break;
					}
				case "rowlock":
					{
						t.kind = 279;
						break;
					}
				case "serializable":
					{
						t.kind = 280;
						break;
					}
				case "tablock":
					{
						t.kind = 281;
						break;
					}
				case "tablockx":
					{
						t.kind = 282;
						break;
					}
				case "updlock":
					{
						t.kind = 283;
						break;
					}
				case "xlock":
					{
						t.kind = 284;
						break;
					}
				// The "f_" names reach this switch whole because state 18 accepts '_' (95) inside
				// identifiers. Each of them gets its own kind, 286 to 318.
				case "f_connections":
					{
						t.kind = 286;
						break;
					}
				case "f_cpu_busy":
					{
						t.kind = 287;
						break;
					}
				case "f_cursor_rows":
					{
						t.kind = 288;
						break;
					}
				case "f_datefirst":
					{
						t.kind = 289;
						break;
					}
				case "f_dbts":
					{
						t.kind = 290;
						break;
					}
				case "f_error":
					{
						t.kind = 291;
						break;
					}
				case "f_fetch_status":
					{
						t.kind = 292;
						break;
					}
				case "f_identity":
					{
						t.kind = 293;
						break;
					}
				case "f_idle":
					{
						t.kind = 294;
						break;
					}
				case "f_io_busy":
					{
						t.kind = 295;
						break;
					}
				case "f_langid":
					{
						t.kind = 296;
						break;
					}
				case "f_language":
					{
						t.kind = 297;
						break;
					}
				case "f_lock_timeout":
					{
						t.kind = 298;
						break;
					}
				case "f_max_connections":
					{
						t.kind = 299;
						break;
					}
				case "f_max_precision":
					{
						t.kind = 300;
						break;
					}
				case "f_nestlevel":
					{
						t.kind = 301;
						break;
					}
				case "f_options":
					{
						t.kind = 302;
						break;
					}
				case "f_pack_received":
					{
						t.kind = 303;
						break;
					}
				case "f_pack_sent":
					{
						t.kind = 304;
						break;
					}
				case "f_packet_errors":
					{
						t.kind = 305;
						break;
					}
				case "f_procid":
					{
						t.kind = 306;
						break;
					}
				case "f_remserver":
					{
						t.kind = 307;
						break;
					}
				case "f_rowcount":
					{
						t.kind = 308;
						break;
					}
				case "f_servername":
					{
						t.kind = 309;
						break;
					}
				case "f_servicename":
					{
						t.kind = 310;
						break;
					}
				case "f_spid":
					{
						t.kind = 311;
						break;
					}
				case "f_textsize":
					{
						t.kind = 312;
						break;
					}
				case "f_timeticks":
					{
						t.kind = 313;
						break;
					}
				case "f_total_errors":
					{
						t.kind = 314;
						break;
					}
				case "f_total_read":
					{
						t.kind = 315;
						break;
					}
				case "f_total_write":
					{
						t.kind = 316;
						break;
					}
				case "f_trancount":
					{
						t.kind = 317;
						break;
					}
				case "f_version":
					{
						t.kind = 318;
						break;
					}
				// The spellings "readcommited" and "readuncommited" get kinds 319 and 320, apart
				// from 275 and 277 for "readcommitted" and "readuncommitted". Code that compares
				// against one kind does not match the other.
				case "readcommited":
					{
						t.kind = 319;
						break;
					}
				case "readuncommited":
					{
						t.kind = 320;
						break;
					}
			}
		}

		/// <summary>
		/// Returns the next token, with its kind, text and 1-based line and column. It first drops
		/// skippable characters and comments, then looks up the first character's state in start
		/// and follows gotos through the switch until a state sets t.kind. Every path reads at
		/// least one character, so repeated calls move forward and end with _EOF once ch is -1.
		/// </summary>
		public override Token NextToken()
		{
			// Skipping happens only while AllowSpaces is set. The ch != -1 checks keep the
			// end-of-input marker from being used as an index into ignore.
			if (ch != -1 && this.AllowSpaces)
			{
				while (ch != -1 && this.ignore[ch])
					NextCh();
			}

			if (this.AllowComments)
			{
				if (ch == 45 && Comment0() || ch == 47 && Comment1())
					return NextToken();
			}

			// tval collects the raw text as read. No escape processing is done, so a doubled quote
			// inside a string stays doubled in t.val.
			int state;
			StringBuilder tval = new StringBuilder();

			Token t = new Token();
			t.pos.pos = pos;
			// The position is taken before any character is read, so it points at the token's
			// first character. The column is 1-based: with pos 10 and lineStart 7 it is 4.
			t.pos.col = pos - lineStart + 1;
			t.pos.line = line;

			// End of input goes to state -1. Otherwise the state comes from start, cast to int,
			// with DefaultState 18 for unlisted codes.
			if (ch == -1)
				state = -1;
			else
				state = (int)start[ch];

			// The first character is appended and consumed before the switch in every case,
			// including state -1, so each state below begins by looking at the second character.
			tval.Append(valCh);
			NextCh();

			switch (state)
			{
				case -1:
					{
						t.kind = MSSQLScanner._EOF;
						break;
					}
				// State 0 gives a one-character noSym token, so lexing resumes right after the bad
				// character.
				case 0:
					{
						t.kind = MSSQLScanner.noSym;
						break;
					}
				// State 1 is reached only from state 65, after a '.' followed by a digit, so ".5"
				// is handled here. It reads digits (codes 48 to 57), and a lowercase 'e' (101)
				// moves to the exponent states. Otherwise the token is _Real.
				case 1:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._SESSIONUSER)
						{
							tval.Append(valCh);
							NextCh();
							goto case 2;
						}
						else
						{
							t.kind = MSSQLScanner._Real;
							break;
						}
					}
				// State 2 begins an exponent and needs a digit or a sign, '+' (43) or '-' (45).
				// Anything else, as in ".5e", gives noSym with the text so far.
				case 2:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 4;
						}
						else if (ch == MSSQLScanner._AUTHORIZATION || ch == MSSQLScanner._PUBLIC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 3;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After a sign a digit is required: ".5e-" followed by a blank is noSym.
				case 3:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 4;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Reads the remaining exponent digits. A fraction with an exponent, like ".5e10",
				// ends here as _Real.
				case 4:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						t.kind = MSSQLScanner._Real;
						break;
					}
				// States 5 to 7 repeat states 2 to 4 for an exponent that follows an integer with
				// no point, reached from states 30 and 31. For example, "3e4" goes 30 to 5 to 7
				// and is _Real.
				case 5:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 7;
						}
						else if (ch == MSSQLScanner._AUTHORIZATION || ch == MSSQLScanner._PUBLIC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 6;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 6:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 7;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 7:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						t.kind = MSSQLScanner._Real;
						break;
					}
				// State 8 follows '{' for ODBC escapes such as "{d 'x'}" or "{ts 'x'}". It allows
				// one tab, line feed, carriage return or space (codes 9, 10, 13, 32), then 't'
				// (116) goes to 33 and 'd' (100) goes to 10. Uppercase letters give noSym.
				case 8:
					{
						if (ch >= MSSQLScanner._AVG && ch <= MSSQLScanner._SUM || ch == MSSQLScanner._CHECKSUMAGG || ch == MSSQLScanner._EXISTS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 9;
						}
						else if (ch == MSSQLScanner._STATISTICS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 33;
						}
						else if (ch == MSSQLScanner._INNER)
						{
							tval.Append(valCh);
							NextCh();
							goto case 10;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After the single allowed blank, only 't' or 'd' may follow. A second blank gives
				// noSym.
				case 9:
					{
						if (ch == MSSQLScanner._STATISTICS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 33;
						}
						else if (ch == MSSQLScanner._INNER)
						{
							tval.Append(valCh);
							NextCh();
							goto case 10;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Reached after 'd' or "ts". It allows one blank (to 11), an opening apostrophe
				// (39, to 13) or 'n' (110, to 12). For example, "{d 'x'}" goes 8, 10, 11, 13, 14,
				// 17.
				case 10:
					{
						if (ch >= MSSQLScanner._AVG && ch <= MSSQLScanner._SUM || ch == MSSQLScanner._CHECKSUMAGG || ch == MSSQLScanner._EXISTS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 11;
						}
						else if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 13;
						}
						else if (ch == MSSQLScanner._SHUTDOWN)
						{
							tval.Append(valCh);
							NextCh();
							goto case 12;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After the blank, either the quote or the 'n' prefix must follow.
				case 11:
					{
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 13;
						}
						else if (ch == MSSQLScanner._SHUTDOWN)
						{
							tval.Append(valCh);
							NextCh();
							goto case 12;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After 'n' the apostrophe must come at once.
				case 12:
					{
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 13;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Reads the quoted body up to the next apostrophe. End of input first gives noSym
				// holding everything read so far.
				case 13:
					{
						while (ch != MSSQLScanner._PROC && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 14;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After a closing apostrophe: one blank (to 15), the closing '}' (125, to 17), or
				// a second apostrophe (to 16). The second apostrophe treats the pair as an escaped
				// quote inside the body.
				case 14:
					{
						if (ch >= MSSQLScanner._AVG && ch <= MSSQLScanner._SUM || ch == MSSQLScanner._CHECKSUMAGG || ch == MSSQLScanner._EXISTS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 15;
						}
						else if (ch == MSSQLScanner._TEXTSIZE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 17;
						}
						else if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 16;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After the trailing blank only '}' can close the escape.
				case 15:
					{
						if (ch == MSSQLScanner._TEXTSIZE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 17;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Continues the body after a doubled apostrophe until the next apostrophe, then
				// returns to state 14.
				case 16:
					{
						while (ch != MSSQLScanner._PROC && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 14;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 17:
					{
						t.kind = MSSQLScanner._ODBCDateTime;
						break;
					}
				// Identifier body. It accepts code 0, '#' and '$' (35 and 36), digits, '@' through
				// 'Z' (64 to 90), '_' (95), 'a' through 'z' (97 to 122) and every code from 126
				// up, so "#tmp", "x@1" and non-ASCII names all stay whole. The token returns
				// directly after CheckLiteral, because the keyword lookup needs t.val before the
				// kind is final.
				case 18:
					{
						while (ch == 0 || ch >= MSSQLScanner._EXIT && ch <= MSSQLScanner._PRINT || ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE || ch >= MSSQLScanner._BY && ch <= MSSQLScanner._COLUMN || ch == MSSQLScanner._SCHEMA || ch >= MSSQLScanner._INDEX && ch <= MSSQLScanner._TABLE || ch >= MSSQLScanner._CURRENTTIME)
						{
							tval.Append(valCh);
							NextCh();
						}
						t.kind = MSSQLScanner._NonQuotedIdentifier;
						t.val = tval.ToString();
						this.CheckLiteral(t);
						return t;
					}
				// Bracketed identifier: reads up to the first ']' (93). A ']' inside the name ends
				// it, and end of input without ']' gives noSym.
				case 19:
					{
						while (ch != MSSQLScanner._COMMIT && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._COMMIT)
						{
							tval.Append(valCh);
							NextCh();
							goto case 21;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Double-quoted identifier, read up to the next '"' (34) in the same way as the
				// bracket form.
				case 20:
					{
						while (ch != MSSQLScanner._ANYTOKEN && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._ANYTOKEN)
						{
							tval.Append(valCh);
							NextCh();
							goto case 21;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Both quoted forms end here with the brackets or quotes still in t.val.
				case 21:
					{
						t.kind = MSSQLScanner._QuotedIdentifier;
						break;
					}
				// Reached only from state 31 after "0x". At least one digit or lowercase hex
				// letter 'a' to 'f' (97 to 102) is required, so "0x" alone is noSym.
				case 22:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE || ch >= MSSQLScanner._INDEX && ch <= MSSQLScanner._CONTAINS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 23;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Reads further hex digits. An uppercase letter such as 'F' (70) is outside the
				// range and ends the literal, so "0x1F" gives "0x1" and then an identifier "F".
				case 23:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE || ch >= MSSQLScanner._INDEX && ch <= MSSQLScanner._CONTAINS)
						{
							tval.Append(valCh);
							NextCh();
						}
						t.kind = MSSQLScanner._HexLiteral;
						break;
					}
				// ASCII string: reads up to the next apostrophe. Missing the close before end of
				// input gives noSym.
				case 24:
					{
						while (ch != MSSQLScanner._PROC && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 25;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// A second apostrophe right after the closing one continues the string (via 26).
				// Anything else ends it. For example, "'it''s'" goes 24, 25, 26, 25 and ends as
				// _ASCIIStringLiteral with the doubled quote kept in the text.
				case 25:
					{
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 26;
						}
						else
						{
							t.kind = MSSQLScanner._ASCIIStringLiteral;
							break;
						}
					}
				case 26:
					{
						while (ch != MSSQLScanner._PROC && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 25;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// States 27 to 29 repeat states 24 to 26 for strings opened by n' (from state 32)
				// and end as _UnicodeStringLiteral.
				case 27:
					{
						while (ch != MSSQLScanner._PROC && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 28;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 28:
					{
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 29;
						}
						else
						{
							t.kind = MSSQLScanner._UnicodeStringLiteral;
							break;
						}
					}
				case 29:
					{
						while (ch != MSSQLScanner._PROC && ch != -1)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 28;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Integer state for a token starting with '1' to '9' or reached from 31. A '.'
				// (46) leads to the fraction state 34, a lowercase 'e' (101) to the exponent state
				// 5, and anything else ends the token as _integer. For example, "42" gives
				// _integer and "42." gives _Real through state 34.
				case 30:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._BACKUP)
						{
							tval.Append(valCh);
							NextCh();
							goto case 34;
						}
						else
						{
							if (ch == MSSQLScanner._SESSIONUSER)
							{
								tval.Append(valCh);
								NextCh();
								goto case 5;
							}
							else
							{
								t.kind = MSSQLScanner._integer;
								break;
							}
						}
					}
				// State 31 follows a leading '0'. It acts like state 30 but also sends 'x' (120)
				// to the hex states, so "0x" needs a leading zero, while "07" continues as an
				// integer through state 30.
				case 31:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 30;
						}
						else
						{
							if (ch == MSSQLScanner._BACKUP)
							{
								tval.Append(valCh);
								NextCh();
								goto case 34;
							}
							else
							{
								if (ch == MSSQLScanner._SESSIONUSER)
								{
									tval.Append(valCh);
									NextCh();
									goto case 5;
								}
								else
								{
									if (ch == MSSQLScanner._CURRENT)
									{
										tval.Append(valCh);
										NextCh();
										goto case 22;
									}
									else
									{
										t.kind = MSSQLScanner._integer;
										break;
									}
								}
							}
						}
					}
				// After 'n': an identifier character continues in state 18, and an apostrophe
				// begins a Unicode string. Otherwise a lone "n" becomes an identifier and passes
				// through CheckLiteral, where it matches no keyword.
				case 32:
					{
						if (ch == 0 || ch >= MSSQLScanner._EXIT && ch <= MSSQLScanner._PRINT || ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE || ch >= MSSQLScanner._BY && ch <= MSSQLScanner._COLUMN || ch == MSSQLScanner._SCHEMA || ch >= MSSQLScanner._INDEX && ch <= MSSQLScanner._TABLE || ch >= MSSQLScanner._CURRENTTIME)
						{
							tval.Append(valCh);
							NextCh();
							goto case 18;
						}
						else if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 27;
						}
						else
						{
							t.kind = MSSQLScanner._NonQuotedIdentifier;
							t.val = tval.ToString();
							this.CheckLiteral(t);
							return t;
						}
					}
				// State 33 follows 't'. It allows one blank (to 11), 's' (115, to 10, giving
				// "ts"), the apostrophe (to 13) or 'n' (to 12).
				case 33:
					{
						if (ch >= MSSQLScanner._AVG && ch <= MSSQLScanner._SUM || ch == MSSQLScanner._CHECKSUMAGG || ch == MSSQLScanner._EXISTS)
						{
							tval.Append(valCh);
							NextCh();
							goto case 11;
						}
						else if (ch == MSSQLScanner._JOIN)
						{
							tval.Append(valCh);
							NextCh();
							goto case 10;
						}
						else if (ch == MSSQLScanner._PROC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 13;
						}
						else if (ch == MSSQLScanner._SHUTDOWN)
						{
							tval.Append(valCh);
							NextCh();
							goto case 12;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// Fraction start after "digits.". Digits continue in 35, and 'e' goes to 36.
				// Otherwise "12." alone is already _Real.
				case 34:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 35;
						}
						else if (ch == MSSQLScanner._SESSIONUSER)
						{
							tval.Append(valCh);
							NextCh();
							goto case 36;
						}
						else
						{
							t.kind = MSSQLScanner._Real;
							break;
						}
					}
				// Fraction digits. 'e' moves to exponent handling in 37, and otherwise the token
				// is _Real.
				case 35:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						if (ch == MSSQLScanner._SESSIONUSER)
						{
							tval.Append(valCh);
							NextCh();
							goto case 37;
						}
						else
						{
							t.kind = MSSQLScanner._Real;
							break;
						}
					}
				// States 36 to 41 mirror states 2 to 4 for exponents after a fraction. For
				// example, "12.5e-3" goes 30, 34, 35, 37, 41, 40 and is _Real, while "1.e"
				// followed by a blank is noSym.
				case 36:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 38;
						}
						else if (ch == MSSQLScanner._AUTHORIZATION || ch == MSSQLScanner._PUBLIC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 39;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 37:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 40;
						}
						else if (ch == MSSQLScanner._AUTHORIZATION || ch == MSSQLScanner._PUBLIC)
						{
							tval.Append(valCh);
							NextCh();
							goto case 41;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 38:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						t.kind = MSSQLScanner._Real;
						break;
					}
				case 39:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 38;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				case 40:
					{
						while (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
						}
						t.kind = MSSQLScanner._Real;
						break;
					}
				case 41:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 40;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// States 42 to 64 end one- or two-character operator tokens with fixed numeric
				// kinds and read nothing more.
				case 42:
					{
						t.kind = 195;
						break;
					}
				case 43:
					{
						t.kind = 197;
						break;
					}
				case 44:
					{
						t.kind = 198;
						break;
					}
				case 45:
					{
						t.kind = 199;
						break;
					}
				case 46:
					{
						t.kind = 223;
						break;
					}
				case 47:
					{
						t.kind = 227;
						break;
					}
				case 48:
					{
						t.kind = 228;
						break;
					}
				case 49:
					{
						t.kind = 229;
						break;
					}
				case 50:
					{
						t.kind = 230;
						break;
					}
				case 51:
					{
						t.kind = 231;
						break;
					}
				case 52:
					{
						t.kind = 232;
						break;
					}
				case 53:
					{
						t.kind = 233;
						break;
					}
				case 54:
					{
						t.kind = 234;
						break;
					}
				case 55:
					{
						t.kind = 236;
						break;
					}
				case 56:
					{
						t.kind = 237;
						break;
					}
				case 57:
					{
						t.kind = 269;
						break;
					}
				case 58:
					{
						t.kind = 270;
						break;
					}
				case 59:
					{
						t.kind = 321;
						break;
					}
				case 60:
					{
						t.kind = 322;
						break;
					}
				case 61:
					{
						t.kind = 323;
						break;
					}
				case 62:
					{
						t.kind = 324;
						break;
					}
				case 63:
					{
						t.kind = 326;
						break;
					}
				case 64:
					{
						t.kind = 327;
						break;
					}
				// After a leading '.': a digit goes to state 1 for a fraction like ".5", '*' (42)
				// forms the two-character kind 269 through state 57, and otherwise the lone dot is
				// kind 285.
				case 65:
					{
						if (ch >= MSSQLScanner._RAISERROR && ch <= MSSQLScanner._RECONFIGURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 1;
						}
						else if (ch == MSSQLScanner._PROCEDURE)
						{
							tval.Append(valCh);
							NextCh();
							goto case 57;
						}
						else
						{
							t.kind = 285;
							break;
						}
					}
				// After '@': a second '@' (64) gives kind 270 through state 58. Otherwise the
				// single '@' is kind 238, and the name that follows is lexed as a separate token.
				case 66:
					{
						if (ch == MSSQLScanner._BY)
						{
							tval.Append(valCh);
							NextCh();
							goto case 58;
						}
						else
						{
							t.kind = 238;
							break;
						}
					}
				// After '<': '>' (62) gives kind 321 and '=' (61) gives kind 323, and a lone '<'
				// is kind 325.
				case 67:
					{
						if (ch == MSSQLScanner._FULL)
						{
							tval.Append(valCh);
							NextCh();
							goto case 59;
						}
						else if (ch == MSSQLScanner._BULK)
						{
							tval.Append(valCh);
							NextCh();
							goto case 61;
						}
						else
						{
							t.kind = 325;
							break;
						}
					}
				// After '!': '=' gives 322, '>' gives 324 and '<' gives 327. A lone '!' has no
				// kind of its own and becomes noSym.
				case 68:
					{
						if (ch == MSSQLScanner._BULK)
						{
							tval.Append(valCh);
							NextCh();
							goto case 60;
						}
						else if (ch == MSSQLScanner._FULL)
						{
							tval.Append(valCh);
							NextCh();
							goto case 62;
						}
						else if (ch == MSSQLScanner._REFERENCES)
						{
							tval.Append(valCh);
							NextCh();
							goto case 64;
						}
						else
						{
							t.kind = MSSQLScanner.noSym;
							break;
						}
					}
				// After '>': '=' gives kind 326, and otherwise the lone '>' is kind 328.
				case 69:
					{
						if (ch == MSSQLScanner._BULK)
						{
							tval.Append(valCh);
							NextCh();
							goto case 63;
						}
						else
						{
							t.kind = 328;
							break;
						}
					}
			}
			// All states except the identifier paths arrive here, so t.val is the exact text read,
			// including quotes and prefixes.
			t.val = tval.ToString();
			return t;
		}

		/// <summary>
		/// Tries to read a "--" comment, with ch on the first '-'. It returns true after the
		/// comment's closing carriage return has been consumed. It returns false, with the reader
		/// put back on the '-', when the second character is not '-'.
		/// </summary>
		protected bool Comment0()
		{
			// Saves enough reader state to undo the one-character peek. level starts at 1, so the
			// first carriage return always closes the comment.
			int level = 1, pos0 = pos, line0 = line, lineStart0 = lineStart, apx = fBuffer.Pos;
			int oldCh = ch;
			char oldCharVal = valCh;
			NextCh();

			// Code 45 is '-'. Only a second '-' directly after the first begins the comment.
			if (ch == 45)
			{
				NextCh();

				for (; ; )
				{
					// Only carriage return (13) ends the comment. A line feed alone is read as
					// part of the comment text.
					if (ch == 13)
					{
						level--;
						if (level == 0)
						{
							// oldEols records how many lines the comment spanned, measured from
							// the line where it began.
							oldEols = line - line0;
							NextCh();
							return true;
						}
						NextCh();
					}
					else if (ch == -1)
					{
						// End of input inside the comment returns false with the reader left at
						// end of input. NextToken then sees ch as -1 and returns _EOF.
						return false;
					}
					else
					{
						NextCh();
					}
				}
			}
			else
			{
				// Undoes the peek. If it landed on a carriage return, the line number is stepped
				// back and lineStart restored. Then pos, the buffer position, ch and valCh are
				// reset, so NextToken lexes the '-' as an ordinary token.
				if (ch == 13)
				{
					line--;
					lineStart = lineStart0;
				}
				pos = pos0;
				fBuffer.Pos = apx;
				ch = oldCh;
				valCh = oldCharVal;
				return false;
			}
		}

		protected bool Comment1()
		{
			int level = 1, pos0 = pos, line0 = line, lineStart0 = lineStart, apx = fBuffer.Pos;
			int oldCh = ch;
			char oldCharVal = valCh;
			NextCh();

			// Code 42 is '*'. The comment starts only when '*' follows the '/' directly.
			if (ch == 42)
			{
				NextCh();

				for (; ; )
				{
					if (ch == 42)
					{
						NextCh();

						if (ch == 47)
						{
							level--;
							if (level == 0)
							{
								oldEols = line - line0;
								NextCh();
								return true;
							}
							NextCh();
						}
					}
					else if (ch == 47)
					{
						// A '/' followed by '*' opens a nested level. A '/' followed by anything
						// else is plain text, and that character is re-examined on the next pass.
						NextCh();

						if (ch == 42)
						{
							level++;
							NextCh();
						}
					}
					else if (ch == -1)
					{
						return false;
					}
					else
					{
						NextCh();
					}
				}
			}
			else
			{
				// Same undo as in Comment0. The reader goes back to the '/', which NextToken then
				// lexes as a one-character token.
				if (ch == 13)
				{
					line--;
					lineStart = lineStart0;
				}
				pos = pos0;
				fBuffer.Pos = apx;
				ch = oldCh;
				valCh = oldCharVal;
				return false;
			}
		}
	}
}
