/*
 * Splits MySQL-style SQL text into tokens for a parser that works on numeric token kinds.
 * InitInternal fills two tables inherited from BaseScanner: ignore marks the characters skipped
 * between tokens, and start maps a token's first character to a state of the automaton in
 * NextToken. NextToken skips ignored characters and comments, then moves from state to state by
 * goto until no transition fits, leaving the kind and the consumed text in a Token. Bare words go
 * through CheckLiteral, which swaps the identifier kind for a keyword kind. The tables must be
 * filled before NextToken runs, and the read position, line and current character persist across
 * calls.
 */
using System.Text;
using System.Globalization;


namespace Stimulsoft.Database
{
	
	/// <summary>
	/// Gives BaseScanner this dialect's character tables, keyword lookup, token automaton and
	/// comment readers.
	/// </summary>
	internal class MySQLScanner :BaseScanner
	{
		/// <summary>
		/// charSetSize equals the number of UTF-16 char values. noSym has the same value as maxT,
		/// 227, and is the kind given to any character or sequence the automaton cannot complete.
		/// </summary>
		public const int charSetSize=65536;public const int maxT=227;public const int noSym=227;
		/// <summary>
		/// Only kinds 0 to 24 are named; every other kind appears as a bare number in CheckLiteral
		/// and NextToken.
		/// </summary>
		public const int _EOF= 0;public const int _integer= 1;public const int _Real= 2;
		public const int _ODBCDateTime= 3;public const int _NonQuotedIdentifier= 4;public const int _QuotedIdentifier= 5;
		public const int _HexLiteral= 6;public const int _ASCIIStringLiteral= 7;public const int _Variable= 8;
		public const int _AVG= 9;public const int _GROUPCONCAT= 10;public const int _MIN= 11;
		public const int _MAX= 12;public const int _SUM= 13;public const int _BITAND= 14;
		public const int _BITOR= 15;public const int _BITXOR= 16;public const int _STD= 17;
		public const int _STDDEV= 18;public const int _STDDEVPOP= 19;public const int _STDDEVSAMP= 20;
		public const int _VARPOP= 21;public const int _VARSAMP= 22;public const int _VARIANCE= 23;
		public const int _COUNT= 24;
		
		/// <summary>
		/// Fills ignore and start. Several entries are written through named token constants that
		/// stand here only for their numeric value, for example _STDDEV as 18.
		/// </summary>
		public override void InitInternal() {
			// Characters 1 through 32, the control codes and space, are skipped between tokens.
			// The constants in this block supply the codes 10 to 24, so _GROUPCONCAT marks line
			// feed (10) and _MAX marks carriage return (13).
			ignore[(char)1] = true;ignore[(char)2] = true;ignore[(char)3] = true;ignore[(char)4] = true;
			ignore[(char)5] = true;ignore[(char)6] = true;ignore[(char)7] = true;ignore[(char)8] = true;
			ignore[(char)9] = true;ignore[(char)_GROUPCONCAT] = true;ignore[(char)_MIN] = true;ignore[(char)_MAX] = true;
			ignore[(char)_SUM] = true;ignore[(char)_BITAND] = true;ignore[(char)_BITOR] = true;ignore[(char)_BITXOR] = true;
			ignore[(char)_STD] = true;ignore[(char)_STDDEV] = true;ignore[(char)_STDDEVPOP] = true;ignore[(char)_STDDEVSAMP] = true;
			ignore[(char)_VARPOP] = true;ignore[(char)_VARSAMP] = true;ignore[(char)_VARIANCE] = true;ignore[(char)_COUNT] = true;
			ignore[(char)25] = true;ignore[(char)26] = true;ignore[(char)27] = true;ignore[(char)28] = true;
			ignore[(char)29] = true;ignore[(char)30] = true;ignore[(char)31] = true;ignore[(char)32] = true;
			// A character with no entry below starts state 18, the bare-identifier state. This
			// covers letters, '_', '$', '~' and every character above '}'.
			start.DefaultState = _STDDEV;
			// State 0 gives noSym. Control characters and space map there, so with AllowSpaces off
			// a space becomes a one-character noSym token.
			start[(int)(char)1] = (int)(char)0;
			start[(int)(char)2] = (int)(char)0;
			start[(int)(char)3] = (int)(char)0;
			start[(int)(char)4] = (int)(char)0;
			start[(int)(char)5] = (int)(char)0;
			start[(int)(char)6] = (int)(char)0;
			start[(int)(char)7] = (int)(char)0;
			start[(int)(char)8] = (int)(char)0;
			start[(int)(char)9] = (int)(char)0;
			start[(int)(char)_GROUPCONCAT] = (int)(char)0;
			start[(int)(char)_MIN] = (int)(char)0;
			start[(int)(char)_MAX] = (int)(char)0;
			start[(int)(char)_SUM] = (int)(char)0;
			start[(int)(char)_BITAND] = (int)(char)0;
			start[(int)(char)_BITOR] = (int)(char)0;
			start[(int)(char)_BITXOR] = (int)(char)0;
			start[(int)(char)_STD] = (int)(char)0;
			start[(int)(char)_STDDEV] = (int)(char)0;
			start[(int)(char)_STDDEVPOP] = (int)(char)0;
			start[(int)(char)_STDDEVSAMP] = (int)(char)0;
			start[(int)(char)_VARPOP] = (int)(char)0;
			start[(int)(char)_VARSAMP] = (int)(char)0;
			start[(int)(char)_VARIANCE] = (int)(char)0;
			start[(int)(char)_COUNT] = (int)(char)0;
			start[(int)(char)25] = (int)(char)0;
			start[(int)(char)26] = (int)(char)0;
			start[(int)(char)27] = (int)(char)0;
			start[(int)(char)28] = (int)(char)0;
			start[(int)(char)29] = (int)(char)0;
			start[(int)(char)30] = (int)(char)0;
			start[(int)(char)31] = (int)(char)0;
			start[(int)(char)32] = (int)(char)0;
			// '!' goes to state 62, which needs a following '=', '>' or '<'.
			start[(int)(char)33] = (int)(char)62;
			// '"' opens a double-quoted string in state 26.
			start[(int)(char)34] = (int)(char)26;
			// '#' only reaches this table when comments are off, and then it gives noSym.
			start[(int)(char)35] = (int)(char)0;
			start[(int)(char)37] = (int)(char)51;
			start[(int)(char)38] = (int)(char)0;
			// The apostrophe (39) goes to state 23, the value of _VARIANCE, which reads a
			// single-quoted string.
			start[(int)(char)39] = (int)(char)_VARIANCE;
			// Single-character tokens go to states 41 to 59, each of which sets one fixed kind;
			// '(' and ')' get kinds 33 and 34.
			start[(int)(char)40] = (int)(char)43;
			start[(int)(char)41] = (int)(char)44;
			start[(int)(char)42] = (int)(char)45;
			start[(int)(char)43] = (int)(char)48;
			start[(int)(char)44] = (int)(char)42;
			start[(int)(char)45] = (int)(char)49;
			// '.' goes to state 60, which can start a real such as ".5", form ".*", or stand
			// alone.
			start[(int)(char)46] = (int)(char)60;
			start[(int)(char)47] = (int)(char)50;
			// '0' has its own state 31 because only a leading zero may begin a "0x" hex literal;
			// the digits 1 to 9 go straight to the decimal state 30.
			start[(int)(char)48] = (int)(char)31;
			start[(int)(char)49] = (int)(char)30;
			start[(int)(char)50] = (int)(char)30;
			start[(int)(char)51] = (int)(char)30;
			start[(int)(char)52] = (int)(char)30;
			start[(int)(char)53] = (int)(char)30;
			start[(int)(char)54] = (int)(char)30;
			start[(int)(char)55] = (int)(char)30;
			start[(int)(char)56] = (int)(char)30;
			start[(int)(char)57] = (int)(char)30;
			start[(int)(char)58] = (int)(char)53;
			start[(int)(char)59] = (int)(char)41;
			// '<' and '>' go to states that look ahead for '=' or '>', while '=' gives kind 85
			// directly.
			start[(int)(char)60] = (int)(char)61;
			start[(int)(char)61] = (int)(char)47;
			start[(int)(char)62] = (int)(char)63;
			start[(int)(char)63] = (int)(char)52;
			// '@' begins a variable in state 29.
			start[(int)(char)64] = (int)(char)29;
			// '[', backslash, ']', '^', '|' and '}' all give noSym.
			start[(int)(char)91] = (int)(char)0;
			start[(int)(char)92] = (int)(char)0;
			start[(int)(char)93] = (int)(char)0;
			start[(int)(char)94] = (int)(char)0;
			// The backtick (96) goes to state 19, the value of _STDDEVPOP, which reads a quoted
			// identifier.
			start[(int)(char)96] = (int)(char)_STDDEVPOP;
			// '{' starts the ODBC escape states beginning at 8.
			start[(int)(char)123] = (int)(char)8;
			start[(int)(char)124] = (int)(char)0;
			start[(int)(char)125] = (int)(char)0;
		}
		
		/// <summary>
		/// Called only from the bare-identifier state, so quoted identifiers and string literals
		/// never become keywords. The match uses the invariant lower-case form, so "Select" and
		/// "SELECT" both get kind 46. t.val keeps the original spelling, and a word not listed
		/// keeps kind _NonQuotedIdentifier.
		/// </summary>
		public override void CheckLiteral(Token t)
		{
			switch (t.val.ToLower(CultureInfo.InvariantCulture)) {
				case "avg" : t.kind = (int)_AVG; break;
				case "group_concat" : t.kind = (int)_GROUPCONCAT; break;
				case "min" : t.kind = (int)_MIN; break;
				case "max" : t.kind = (int)_MAX; break;
				case "sum" : t.kind = (int)_SUM; break;
				case "bit_and" : t.kind = (int)_BITAND; break;
				case "bit_or" : t.kind = (int)_BITOR; break;
				case "bit_xor" : t.kind = (int)_BITXOR; break;
				case "std" : t.kind = (int)_STD; break;
				case "stddev" : t.kind = (int)_STDDEV; break;
				case "stddev_pop" : t.kind = (int)_STDDEVPOP; break;
				case "stddev_samp" : t.kind = (int)_STDDEVSAMP; break;
				case "var_pop" : t.kind = (int)_VARPOP; break;
				case "var_samp" : t.kind = (int)_VARSAMP; break;
				case "variance" : t.kind = (int)_VARIANCE; break;
				case "count" : t.kind = (int)_COUNT; break;
				case "order" : t.kind = (int)26; break;
				case "by" : t.kind = (int)27; break;
				case "asc" : t.kind = (int)29; break;
				case "desc" : t.kind = (int)30; break;
				case "union" : t.kind = (int)31; break;
				case "all" : t.kind = (int)32; break;
				case "where" : t.kind = (int)35; break;
				case "having" : t.kind = (int)36; break;
				case "for" : t.kind = (int)37; break;
				case "update" : t.kind = (int)38; break;
				case "lock" : t.kind = (int)39; break;
				case "in" : t.kind = (int)40; break;
				case "share" : t.kind = (int)41; break;
				case "mode" : t.kind = (int)42; break;
				case "procedure" : t.kind = (int)43; break;
				case "limit" : t.kind = (int)44; break;
				case "offset" : t.kind = (int)45; break;
				case "select" : t.kind = (int)46; break;
				case "distinct" : t.kind = (int)47; break;
				case "distinctrow" : t.kind = (int)48; break;
				case "high_priority" : t.kind = (int)49; break;
				case "straight_join" : t.kind = (int)50; break;
				case "sql_small_result" : t.kind = (int)51; break;
				case "sql_big_result" : t.kind = (int)52; break;
				case "sql_buffer_result" : t.kind = (int)53; break;
				case "sql_cache" : t.kind = (int)54; break;
				case "sql_no_cache" : t.kind = (int)55; break;
				case "sql_calc_found_rows" : t.kind = (int)56; break;
				case "into" : t.kind = (int)57; break;
				case "outfile" : t.kind = (int)58; break;
				case "fields" : t.kind = (int)59; break;
				case "terminated" : t.kind = (int)60; break;
				case "optionally" : t.kind = (int)61; break;
				case "enclosed" : t.kind = (int)62; break;
				case "escaped" : t.kind = (int)63; break;
				case "lines" : t.kind = (int)64; break;
				case "starting" : t.kind = (int)65; break;
				case "dumpfile" : t.kind = (int)66; break;
				case "group" : t.kind = (int)67; break;
				case "with" : t.kind = (int)68; break;
				case "rollup" : t.kind = (int)69; break;
				case "as" : t.kind = (int)72; break;
				case "from" : t.kind = (int)73; break;
				case "cross" : t.kind = (int)74; break;
				case "join" : t.kind = (int)75; break;
				case "inner" : t.kind = (int)76; break;
				case "left" : t.kind = (int)77; break;
				case "right" : t.kind = (int)78; break;
				case "full" : t.kind = (int)79; break;
				case "outer" : t.kind = (int)80; break;
				case "on" : t.kind = (int)81; break;
				case "or" : t.kind = (int)82; break;
				case "and" : t.kind = (int)83; break;
				case "not" : t.kind = (int)84; break;
				case "true" : t.kind = (int)86; break;
				case "false" : t.kind = (int)87; break;
				case "is" : t.kind = (int)88; break;
				case "null" : t.kind = (int)89; break;
				case "like" : t.kind = (int)90; break;
				case "escape" : t.kind = (int)91; break;
				case "between" : t.kind = (int)92; break;
				case "exists" : t.kind = (int)93; break;
				case "some" : t.kind = (int)94; break;
				case "any" : t.kind = (int)95; break;
				// '~' has no start entry, so it is read by the identifier state and reaches this
				// switch. A lone "~" becomes kind 100, while "~x" stays one identifier and matches
				// nothing here.
				case "~" : t.kind = (int)100; break;
				case "interval" : t.kind = (int)103; break;
				case "microsecond" : t.kind = (int)104; break;
				case "second" : t.kind = (int)105; break;
				case "minute" : t.kind = (int)106; break;
				case "hour" : t.kind = (int)107; break;
				case "day" : t.kind = (int)108; break;
				case "week" : t.kind = (int)109; break;
				case "month" : t.kind = (int)110; break;
				case "quarter" : t.kind = (int)111; break;
				case "year" : t.kind = (int)112; break;
				case "second_microsecond" : t.kind = (int)113; break;
				case "minute_microsecond" : t.kind = (int)114; break;
				case "minute_second" : t.kind = (int)115; break;
				case "hour_microsecond" : t.kind = (int)116; break;
				case "hour_second" : t.kind = (int)117; break;
				case "hour_minute" : t.kind = (int)118; break;
				case "day_microsecond" : t.kind = (int)119; break;
				case "day_second" : t.kind = (int)120; break;
				case "day_minute" : t.kind = (int)121; break;
				case "day_hour" : t.kind = (int)122; break;
				case "year_month" : t.kind = (int)123; break;
				case "convert" : t.kind = (int)124; break;
				case "using" : t.kind = (int)125; break;
				case "separator" : t.kind = (int)126; break;
				case "case" : t.kind = (int)127; break;
				case "when" : t.kind = (int)128; break;
				case "then" : t.kind = (int)129; break;
				case "else" : t.kind = (int)130; break;
				case "end" : t.kind = (int)131; break;
				case "bool" : t.kind = (int)132; break;
				case "boolean" : t.kind = (int)133; break;
				case "date" : t.kind = (int)134; break;
				case "datetime" : t.kind = (int)135; break;
				case "time" : t.kind = (int)136; break;
				case "tinyblob" : t.kind = (int)137; break;
				case "tinytext" : t.kind = (int)138; break;
				case "mediumblob" : t.kind = (int)139; break;
				case "mediumtext" : t.kind = (int)140; break;
				case "longblob" : t.kind = (int)141; break;
				case "longtext" : t.kind = (int)142; break;
				case "geometry" : t.kind = (int)143; break;
				case "point" : t.kind = (int)144; break;
				case "linestring" : t.kind = (int)145; break;
				case "polygon" : t.kind = (int)146; break;
				case "multigeometry" : t.kind = (int)147; break;
				case "multipoint" : t.kind = (int)148; break;
				case "multilinestring" : t.kind = (int)149; break;
				case "multipolygon" : t.kind = (int)150; break;
				case "bit" : t.kind = (int)151; break;
				case "tinyint" : t.kind = (int)152; break;
				case "smallint" : t.kind = (int)153; break;
				case "mediumint" : t.kind = (int)154; break;
				case "int" : t.kind = (int)155; break;
				case "integer" : t.kind = (int)156; break;
				case "bigint" : t.kind = (int)157; break;
				case "timestamp" : t.kind = (int)158; break;
				case "nchar" : t.kind = (int)159; break;
				case "nvarchar" : t.kind = (int)160; break;
				case "varchar" : t.kind = (int)161; break;
				case "national" : t.kind = (int)162; break;
				case "char" : t.kind = (int)163; break;
				case "character" : t.kind = (int)164; break;
				case "varying" : t.kind = (int)165; break;
				case "binary" : t.kind = (int)166; break;
				case "varbinary" : t.kind = (int)167; break;
				case "blob" : t.kind = (int)168; break;
				case "text" : t.kind = (int)169; break;
				case "float" : t.kind = (int)170; break;
				case "double" : t.kind = (int)171; break;
				case "precision" : t.kind = (int)172; break;
				case "decimal" : t.kind = (int)173; break;
				case "dec" : t.kind = (int)174; break;
				case "numeric" : t.kind = (int)175; break;
				case "fixed" : t.kind = (int)176; break;
				case "enum" : t.kind = (int)177; break;
				case "set" : t.kind = (int)178; break;
				case "cast" : t.kind = (int)179; break;
				// The f_ names are matched as ordinary words; kind 180, which falls between the
				// listed numbers, is given to a lone '.' in NextToken.
				case "f_connections" : t.kind = (int)181; break;
				case "f_cpu_busy" : t.kind = (int)182; break;
				case "f_cursor_rows" : t.kind = (int)183; break;
				case "f_datefirst" : t.kind = (int)184; break;
				case "f_dbts" : t.kind = (int)185; break;
				case "f_error" : t.kind = (int)186; break;
				case "f_fetch_status" : t.kind = (int)187; break;
				case "f_identity" : t.kind = (int)188; break;
				case "f_idle" : t.kind = (int)189; break;
				case "f_io_busy" : t.kind = (int)190; break;
				case "f_langid" : t.kind = (int)191; break;
				case "f_language" : t.kind = (int)192; break;
				case "f_lock_timeout" : t.kind = (int)193; break;
				case "f_max_connections" : t.kind = (int)194; break;
				case "f_max_precision" : t.kind = (int)195; break;
				case "f_nestlevel" : t.kind = (int)196; break;
				case "f_options" : t.kind = (int)197; break;
				case "f_pack_received" : t.kind = (int)198; break;
				case "f_pack_sent" : t.kind = (int)199; break;
				case "f_packet_errors" : t.kind = (int)200; break;
				case "f_procid" : t.kind = (int)201; break;
				case "f_remserver" : t.kind = (int)202; break;
				case "f_rowcount" : t.kind = (int)203; break;
				case "f_servername" : t.kind = (int)204; break;
				case "f_servicename" : t.kind = (int)205; break;
				case "f_spid" : t.kind = (int)206; break;
				case "f_textsize" : t.kind = (int)207; break;
				case "f_timeticks" : t.kind = (int)208; break;
				case "f_total_errors" : t.kind = (int)209; break;
				case "f_total_read" : t.kind = (int)210; break;
				case "f_total_write" : t.kind = (int)211; break;
				case "f_trancount" : t.kind = (int)212; break;
				case "f_version" : t.kind = (int)213; break;
				// "stdev" gets its own kind 214, separate from "stddev", which maps to _STDDEV.
				case "stdev" : t.kind = (int)214; break;
				case "collate" : t.kind = (int)215; break;
				case "current_timestamp" : t.kind = (int)216; break;
				case "current_user" : t.kind = (int)217; break;
			}
		}

		
		/// <summary>
		/// Returns one token per call, giving _EOF once the input is exhausted. Every transition
		/// appends the current character and advances, so buf holds exactly the consumed text. A
		/// state with no matching transition ends the token at the current character without
		/// consuming it.
		/// </summary>
		public override Token NextToken() {
			while (ch != -1 && AllowSpaces && ignore[(char)ch]) NextCh();
			// After a comment is consumed, the recursive call skips the whitespace that follows
			// it. A failed Comment1 or Comment2 restores the reader, so '-' and '/' are then
			// scanned as operators. An unterminated comment consumes everything to the end of
			// input, so the token returned is _EOF.
			if (AllowComments && (ch == '#' && Comment0() || ch == '-' && Comment1() || ch == '/' && Comment2())) return NextToken();
			// The position is taken after skipping, so it points at the token's first character;
			// the column counts from 1.
			StringBuilder buf = new StringBuilder();Token t = new Token();t.pos.pos = pos; t.pos.col = pos - lineStart + 1; t.pos.line = line;
			// At end of input, apx becomes -1 instead of indexing the table.
			int apx = ch == -1 ? -1 : (int)start[ch];
			// The first character is appended before the switch, so every state below only handles
			// the characters after it.
			buf.Append(valCh);
			NextCh();
			switch (apx) {
				case -1: {t.kind = _EOF; break;}
				case 0: {t.kind = noSym; break;}
				// Reached only from a leading '.' followed by a digit. It reads more digits and
				// allows a lower-case 'e' exponent; ".5" ends as _Real.
				case 1: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 1;} 
					else if (ch == 'e') {buf.Append(valCh);NextCh();goto case 2;}
					else {t.kind = _Real; break;}}
				// The exponent after ".5e" needs a sign or a digit, so ".5e" alone ends as noSym.
				case 2: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 4;} 
					else if (ch == '-' || ch == '+') {buf.Append(valCh);NextCh();goto case 3;}
					else {t.kind = noSym; break;}}
				case 3: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 4;} 
					else {t.kind = noSym; break;}}
				case 4: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 4;} 
					else {t.kind = _Real; break;}}
				// The exponent of a plain integer: "12e5" passes 30, 5 and 7 and becomes _Real,
				// while "12e+" stops in state 6 as noSym.
				case 5: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 7;} 
					else if (ch == '-' || ch == '+') {buf.Append(valCh);NextCh();goto case 6;}
					else {t.kind = noSym; break;}}
				case 6: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 7;} 
					else {t.kind = noSym; break;}}
				case 7: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 7;} 
					else {t.kind = _Real; break;}}
				// Trace "{ts 'x'}": '{' to 8, 't' to 32, 's' to 10, space to 11, quote to 13, 'x'
				// stays in 13, quote to 14, '}' to 17, giving _ODBCDateTime. Only one whitespace
				// character is accepted between '{' and the letter, because state 9 does not loop.
				case 8: 
					{if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {buf.Append(valCh);NextCh();goto case 9;} 
					else if (ch == 't') {buf.Append(valCh);NextCh();goto case 32;} 
					else if (ch == 'd') {buf.Append(valCh);NextCh();goto case 10;}
					else {t.kind = noSym; break;}}
				case 9: 
					{if (ch == 't') {buf.Append(valCh);NextCh();goto case 32;} 
					else if (ch == 'd') {buf.Append(valCh);NextCh();goto case 10;}
					else {t.kind = noSym; break;}}
				case 10: 
					{if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {buf.Append(valCh);NextCh();goto case 11;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 13;} 
					else if (ch == 'n') {buf.Append(valCh);NextCh();goto case 12;}
					else {t.kind = noSym; break;}}
				case 11: 
					{if (ch == '\'') {buf.Append(valCh);NextCh();goto case 13;} 
					else if (ch == 'n') {buf.Append(valCh);NextCh();goto case 12;}
					else {t.kind = noSym; break;}}
				// After the 'n' prefix, the opening quote is required.
				case 12: 
					{if (ch == '\'') {buf.Append(valCh);NextCh();goto case 13;}
					else {t.kind = noSym; break;}}
				// Reads the quoted body up to the closing quote; reaching end of input first gives
				// noSym.
				case 13: 
					{if (ch != '\'' && ch != -1) {buf.Append(valCh);NextCh();goto case 13;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 14;}
					else {t.kind = noSym; break;}}
				// After a closing quote, the token accepts '}', one whitespace character then '}',
				// or another quote that reopens the body through state 16, so a doubled quote
				// stays inside the value.
				case 14: 
					{if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {buf.Append(valCh);NextCh();goto case 15;} 
					else if (ch == '}') {buf.Append(valCh);NextCh();goto case 17;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 16;}
					else {t.kind = noSym; break;}}
				case 15: 
					{if (ch == '}') {buf.Append(valCh);NextCh();goto case 17;}
					else {t.kind = noSym; break;}}
				case 16: 
					{if (ch != '\'' && ch != -1) {buf.Append(valCh);NextCh();goto case 16;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 14;}
					else {t.kind = noSym; break;}}
				case 17: 
					{t.kind = _ODBCDateTime; break;}
				// Identifier characters are NUL, '$', digits, letters, '_' and every code from '~'
				// upward. This path sets val itself and returns early, because CheckLiteral reads
				// t.val.
				case 18: 
					{if (ch == 0 || ch == '$' || ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z' || ch >= '~') {buf.Append(valCh);NextCh();goto case 18;} 
					else {t.kind = _NonQuotedIdentifier;t.val = buf.ToString();CheckLiteral(t); return t;}}
				case 19: 
					{if (ch != '`' && ch != -1) {buf.Append(valCh);NextCh();goto case 19;}
					else if (ch == '`') {buf.Append(valCh);NextCh();goto case 20;}
					else {t.kind = noSym; break;}}
				case 20: 
					{t.kind = _QuotedIdentifier; break;}
				// After "0x", only digits and lower-case a to f count. "0x1f" becomes _HexLiteral,
				// while "0xA" ends as noSym with val "0x".
				case 21: 
					{if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {buf.Append(valCh);NextCh();goto case 22;}
					else {t.kind = noSym; break;}}
				case 22: {
					if (ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f') {buf.Append(valCh);NextCh();goto case 22;}
					else {t.kind = _HexLiteral; break;}}
				// Trace "'it''s'": 23 reads to the second quote and moves to 24, which sees a
				// third quote and moves to 25, reads "s" and returns to 24 at the last quote, then
				// ends as a single _ASCIIStringLiteral. Backslash gets no special treatment.
				case 23: 
					{if (ch != '\'' && ch != -1) {buf.Append(valCh);NextCh();goto case 23;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 24;}
					else {t.kind = noSym; break;}}
				case 24: 
					{if (ch == '\'') {buf.Append(valCh);NextCh();goto case 25;} 
					else {t.kind = _ASCIIStringLiteral; break;}}
				case 25: 
					{if (ch != '\'' && ch != -1) {buf.Append(valCh);NextCh();goto case 25;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 24;}
					else {t.kind = noSym; break;}}
				// Double-quoted strings follow the same doubling scheme and get the same
				// _ASCIIStringLiteral kind.
				case 26: 
					{if (ch != '"' && ch != -1) {buf.Append(valCh);NextCh();goto case 26;} 
					else if (ch == '"') {buf.Append(valCh);NextCh();goto case 27;}
					else {t.kind = noSym; break;}}
				case 27: 
					{if (ch == '"') {buf.Append(valCh);NextCh();goto case 28;} 
					else {t.kind = _ASCIIStringLiteral; break;}}
				case 28: 
					{if (ch != '"' && ch != -1) {buf.Append(valCh);NextCh();goto case 28;}
					else if (ch == '"') {buf.Append(valCh);NextCh();goto case 27;}
					else {t.kind = noSym; break;}}
				// A lone "@" still becomes _Variable with val "@". In "@@x", the second '@' is not
				// in the set, so the result is "@" followed by a separate token "@x".
				case 29: 
					{if (ch == 0 || ch == '$' || ch >= '0' && ch <= '9' || ch >= 'A' && ch <= 'Z' || ch == '_' || ch >= 'a' && ch <= 'z' || ch >= '~') {buf.Append(valCh);NextCh();goto case 29;} 
					else {t.kind = _Variable; break;}}
				// Trace "12.5e-3": 30 reads "12", '.' goes to 33, '5' to 34, 'e' to 36, '-' to 40,
				// '3' to 39, and the end gives _Real. Plain "12" ends as _integer.
				case 30: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 30;} 
					else if (ch == '.') {buf.Append(valCh);NextCh();goto case 33;} 
					else if (ch == 'e') {buf.Append(valCh);NextCh();goto case 5;}
					else {t.kind = _integer; break;}}
				// "07" continues in state 30 as an integer, and "0x" switches to hex.
				case 31: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 30;} 
					else if (ch == '.') {buf.Append(valCh);NextCh();goto case 33;} 
					else if (ch == 'e') {buf.Append(valCh);NextCh();goto case 5;} 
					else if (ch == 'x') {buf.Append(valCh);NextCh();goto case 21;}
					else {t.kind = _integer; break;}}
				// Reached after "{t". An 's' makes the "ts" form, which continues in state 10;
				// otherwise this state behaves like the one reached after 'd'.
				case 32: 
					{if (ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ') {buf.Append(valCh);NextCh();goto case 11;} 
					else if (ch == 's') {buf.Append(valCh);NextCh();goto case 10;} 
					else if (ch == '\'') {buf.Append(valCh);NextCh();goto case 13;} 
					else if (ch == 'n') {buf.Append(valCh);NextCh();goto case 12;}
					else {t.kind = noSym; break;}}
				// "12." alone is already _Real. An 'e' directly after the dot needs a sign or a
				// digit in state 35.
				case 33: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 34;} 
					else if (ch == 'e') {buf.Append(valCh);NextCh();goto case 35;}
					else {t.kind = _Real; break;}}
				case 34: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 34;} 
					else if (ch == 'e') {buf.Append(valCh);NextCh();goto case 36;}
					else {t.kind = _Real; break;}}
				case 35: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 37;} 
					else if (ch == '-' || ch == '+') {buf.Append(valCh);NextCh();goto case 38;}
					else {t.kind = noSym; break;}}
				case 36: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 39;} 
					else if (ch == '-' || ch == '+') {buf.Append(valCh);NextCh();goto case 40;}
					else {t.kind = noSym; break;}}
				case 37: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 37;} 
					else {t.kind = _Real; break;}}
				case 38: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 37;}
					else {t.kind = noSym; break;}}
				case 39: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 39;} 
					else {t.kind = _Real; break;}}
				case 40: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 39;}
					else {t.kind = noSym; break;}}
				// Fixed kinds for single-character tokens: ';' 25, ',' 28, '*' 70, '=' 85, '+' 96,
				// '-' 97, '/' 98, '%' 99, '?' 101, ':' 102.
				case 41: {t.kind = 25; break;}
				case 42: {t.kind = 28; break;}
				case 43: {t.kind = 33; break;}
				case 44: {t.kind = 34; break;}
				case 45: {t.kind = 70; break;}
				case 46: {t.kind = 71; break;}
				case 47: {t.kind = 85; break;}
				case 48: {t.kind = 96; break;}
				case 49: {t.kind = 97; break;}
				case 50: {t.kind = 98; break;}
				case 51: {t.kind = 99; break;}
				case 52: {t.kind = 101; break;}
				case 53: {t.kind = 102; break;}
				// States 54 to 59 are only reached from the '<', '!' and '>' look-ahead states
				// below.
				case 54: {t.kind = 218; break;}
				case 55: {t.kind = 219; break;}
				case 56: {t.kind = 221; break;}
				case 57: {t.kind = 223; break;}
				case 58: {t.kind = 224; break;}
				case 59: {t.kind = 226; break;}
				// ".5" continues as a real in state 1, ".*" becomes kind 71 through state 46, and
				// any other '.' becomes kind 180.
				case 60: 
					{if (ch >= '0' && ch <= '9') {buf.Append(valCh);NextCh();goto case 1;} 
					else if (ch == '*') {buf.Append(valCh);NextCh();goto case 46;}
					else {t.kind = 180; break;}}
				// "<>" gives 218, "<=" gives 220 and "<=>" gives 226 through state 64; a lone '<'
				// gives 222.
				case 61: 
					{if (ch == '>') {buf.Append(valCh);NextCh();goto case 54;} 
					else if (ch == '=') {buf.Append(valCh);NextCh();goto case 64;}
					else {t.kind = 222; break;}}
				// "!=" gives 219, "!>" gives 221 and "!<" gives 224; a lone '!' gives noSym.
				case 62: 
					{if (ch == '=') {buf.Append(valCh);NextCh();goto case 55;} 
					else if (ch == '>') {buf.Append(valCh);NextCh();goto case 56;} 
					else if (ch == '<') {buf.Append(valCh);NextCh();goto case 58;}
					else {t.kind = noSym; break;}}
				// ">=" gives 223 and a lone '>' gives 225.
				case 63: 
					{if (ch == '=') {buf.Append(valCh);NextCh();goto case 57;}
					else {t.kind = 225; break;}}
				case 64: 
					{if (ch == '>') {buf.Append(valCh);NextCh();goto case 59;}
					else {t.kind = 220; break;}}
			}
			// Every path except the identifier path, which has already returned, sets val from buf
			// here.
			t.val = buf.ToString();
			return t;
		}
		
		/// <summary>
		/// Reads a '#' comment up to the next carriage return (code 13) and consumes that
		/// character. A line ended only by a line feed does not stop it, and reaching end of input
		/// returns false. It saves no state, because '#' alone already opens the comment.
		/// </summary>
		protected bool Comment0() {
			int level = 1, oldLine = line;
			NextCh();
			for(;;) {
				if (ch == 13) {
					level--;
					// oldEols records how many line breaks the comment spanned.
					if (level == 0) { oldEols = line - oldLine; NextCh(); return true; }
					NextCh();
				} else if (ch == -1) return false;
				else NextCh();
			}
		}

		/// <summary>
		/// Saves the position, buffer offset, ch and valCh before looking ahead, so a lone '-' can
		/// be given back to NextToken.
		/// </summary>
		protected bool Comment1() {
			int level = 1, oldLine = line, oldLineStart = lineStart, oldPos = pos;
			int oldBufferPos = fBuffer.Pos; int oldch = ch; char oldvalCh = (char)valCh;
			NextCh();
			// Only a second '-' makes a comment, which then runs to the next carriage return in
			// the same way as Comment0.
			if (ch == '-') {
				NextCh();
				for(;;) {
					if (ch == 13) {
						level--;
						if (level == 0) { oldEols = line - oldLine; NextCh(); return true; }
						NextCh();
					} else if (ch == -1) return false;
					else NextCh();
				}
			} else {
				// The code treats reading a carriage return as having advanced line and lineStart,
				// so it reverses them before restoring the saved reader state.
				if (ch == 13) { line--; lineStart = oldLineStart; }
				pos = oldPos; fBuffer.Pos = oldBufferPos; ch = oldch; valCh = oldvalCh;
				return false;
			}
		}

		protected bool Comment2() {
			int level = 1, oldLine = line, oldLineStart = lineStart, oldPos = pos;
			int oldBufferPos = fBuffer.Pos; int oldch = ch; char oldvalCh = (char)valCh;
			NextCh();
			if (ch == '*') {
				NextCh();
				for(;;) {
					// A '*' not followed by '/' is already consumed, so the loop continues from
					// the character after it.
					if (ch == '*') {
						NextCh();
						if (ch == '/') {
							level--;
							if (level == 0) { oldEols = line - oldLine; NextCh(); return true; }
							NextCh();
						}
					} else if (ch == '/') {
						// A '/' followed by '*' inside the comment opens one more level.
						NextCh();
						if (ch == '*') {
							level++; NextCh();
						}
					} else if (ch == -1) return false;
					else NextCh();
				}
			} else {
				// With the state restored, a lone '/' is scanned as division, kind 98.
				if (ch == 13) { line--; lineStart = oldLineStart; }
				pos = oldPos; fBuffer.Pos = oldBufferPos; ch = oldch; valCh = oldvalCh;
				return false;
			}
		}
		
		/// <summary>
		/// The tables are filled by InitInternal, not here.
		/// </summary>
		public MySQLScanner() {}
	} // end Scanner
}
