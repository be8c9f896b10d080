/*
 * Splits MySQL query text into tokens for a parser built on BaseScanner. InitInternal fills the
 * whitespace table and the first-character start table. NextToken skips whitespace and comments,
 * then runs a state machine from the start state until no transition fits, and CheckLiteral turns
 * identifier text into keyword kinds. Token kinds are plain integers: 0 marks end of input and
 * noSym marks text that no state accepts. InitInternal has to run before NextToken, because the
 * ignore and start tables drive every decision. The three Comment methods read ahead from the
 * current character and either swallow a whole comment or, for '-' and '/', put the reader back
 * where it was.
 */
using System;
using System.Text;
using System.Globalization;



namespace Stimulsoft.Database
{
	internal class MySQLANSIScanner : Stimulsoft.Database.BaseScanner {
		/// <summary>
		/// Covers every UTF-16 code unit value, 0 through 65535.
		/// </summary>
		public const int charSetSize = 65536;
		public const int maxT = 227;
		/// <summary>
		/// Kind given when the first character has start state 0, or when a multi-character token
		/// breaks off midway, e.g. '!' not followed by '=', '&gt;' or '&lt;'.
		/// </summary>
		public const int noSym = 227;

		/// <summary>
		/// Kinds 0 to 24 have names; every other kind in this file (25 up to 226) is written as a
		/// bare number in NextToken and CheckLiteral.
		/// </summary>
		public const int _EOF=0;
		public const int _integer = 1;
		public const int _Real = 2;
		public const int _ODBCDateTime = 3;
		public const int _NonQuotedIdentifier = 4;
		public const int _QuotedIdentifier = 5;
		public const int _HexLiteral = 6;
		public const int _ASCIIStringLiteral = 7;
		public const int _Variable = 8;
		public const int _AVG = 9;
		public const int _GROUPCONCAT = 10;
		public const int _MIN = 11;
		public const int _MAX = 12;
		public const int _SUM = 13;
		public const int _BITAND = 14;
		public const int _BITOR = 15;
		public const int _BITXOR = 16;
		public const int _STD = 17;
		public const int _STDDEV = 18;
		public const int _STDDEVPOP = 19;
		public const int _STDDEVSAMP = 20;
		public const int _VARPOP = 21;
		public const int _VARSAMP = 22;
		public const int _VARIANCE = 23;
		public const int _COUNT = 24;

		/// <summary>
		/// Fills two tables keyed by character code. ignore marks codes 1 through 32, which
		/// NextToken skips when AllowSpaces is on. start gives the state NextToken enters for a
		/// token's first character, where 0 means no token can begin with it. Entries written with
		/// kind constants stand only for their numeric value: ignore[_GROUPCONCAT] marks code 10,
		/// and start[34] = _STDDEVSAMP sends '"' to state 20.
		/// </summary>
		public override void InitInternal() {
			ignore[1] = true;
			ignore[2] = true;
			ignore[3] = true;
			ignore[4] = true;
			ignore[5] = true;
			ignore[6] = true;
			ignore[7] = true;
			ignore[8] = true;
			ignore[9] = true;
			ignore[_GROUPCONCAT] = true;
			ignore[_MIN] = true;
			ignore[_MAX] = true;
			ignore[_SUM] = true;
			ignore[_BITAND] = true;
			ignore[_BITOR] = true;
			ignore[_BITXOR] = true;
			ignore[_STD] = true;
			ignore[_STDDEV] = true;
			ignore[_STDDEVPOP] = true;
			ignore[_STDDEVSAMP] = true;
			ignore[_VARPOP] = true;
			ignore[_VARSAMP] = true;
			ignore[_VARIANCE] = true;
			ignore[_COUNT] = true;
			ignore[25] = true;
			ignore[26] = true;
			ignore[27] = true;
			ignore[28] = true;
			ignore[29] = true;
			ignore[30] = true;
			ignore[31] = true;
			ignore[32] = true;
			// DefaultState is 18 here (the value of _STDDEV), the identifier state in NextToken;
			// letters, '$', '_' and '~' get no entry below.
			start.DefaultState = _STDDEV;
			// Codes 1 to 32 can never start a token: they map to state 0, so with AllowSpaces off
			// a space yields noSym.
			start[1] = (0);
			start[2] = (0);
			start[3] = (0);
			start[4] = (0);
			start[5] = (0);
			start[6] = (0);
			start[7] = (0);
			start[8] = (0);
			start[9] = (0);
			start[_GROUPCONCAT] = (0);
			start[_MIN] = (0);
			start[_MAX] = (0);
			start[_SUM] = (0);
			start[_BITAND] = (0);
			start[_BITOR] = (0);
			start[_BITXOR] = (0);
			start[_STD] = (0);
			start[_STDDEV] = (0);
			start[_STDDEVPOP] = (0);
			start[_STDDEVSAMP] = (0);
			start[_VARPOP] = (0);
			start[_VARSAMP] = (0);
			start[_VARIANCE] = (0);
			start[_COUNT] = (0);
			start[25] = (0);
			start[26] = (0);
			start[27] = (0);
			start[28] = (0);
			start[29] = (0);
			start[30] = (0);
			start[31] = (0);
			start[32] = (0);
			// '!' goes to state 60, which only accepts '!=', '!>' and '!<'.
			start[33] = (60);
			// '"' and, further down, '`' open quoted identifiers (states 20 and 19); the single
			// quote opens a string literal in state 24.
			start[34] = (_STDDEVSAMP);
			start[35] = (0);
			start[37] = (49);
			start[38] = (0);
			start[39] = (_COUNT);
			// Single punctuation such as '(' ')' '*' '+' ',' '-' '/' ';' '=' '%' '?' and ':' goes
			// to states 39 to 51, each of which ends the token at once with a fixed kind.
			start[40] = (41);
			start[41] = (42);
			start[42] = (43);
			start[43] = (46);
			start[44] = (40);
			start[45] = (47);
			// '.' goes to state 58, which can still grow into '.*' or a number such as '.5'.
			start[46] = (58);
			start[47] = (48);
			// '0' gets its own state 29 so that '0x' can start a hex literal; '1' to '9' go to
			// state 28.
			start[48] = (29);
			start[49] = (28);
			start[50] = (28);
			start[51] = (28);
			start[52] = (28);
			start[53] = (28);
			start[54] = (28);
			start[55] = (28);
			start[56] = (28);
			start[57] = (28);
			start[58] = (51);
			start[59] = (39);
			// '<' and '>' go to states 59 and 61, which look one more character ahead for '<>',
			// '<=', '<=>' and '>='.
			start[60] = (59);
			start[61] = (45);
			start[62] = (61);
			start[63] = (50);
			// '@' starts a variable in state 27.
			start[64] = (27);
			start[91] = (0);
			start[92] = (0);
			start[93] = (0);
			start[94] = (0);
			start[96] = (_STDDEVPOP);
			// '{' starts an ODBC escape such as {d '...'} or {ts '...'} in state 8.
			start[123] = (8);
			start[124] = (0);
			start[125] = (0);

		}

		/// <summary>
		/// Runs only for tokens from the identifier state. It matches the text case-insensitively
		/// by lowering it with the invariant culture, so 'Select' and 'SELECT' both become kind 46.
		/// Text with no case here keeps kind 4, an ordinary identifier.
		/// </summary>
		public override void CheckLiteral(Token t) {
			switch (t.val.ToLower(CultureInfo.InvariantCulture)) {
				case "avg": t.kind = 9; break;
				case "group_concat": t.kind = _GROUPCONCAT; break;
				case "min": t.kind = _MIN; break;
				case "max": t.kind = _MAX; break;
				case "sum": t.kind = _SUM; break;
				case "bit_and": t.kind = _BITAND; break;
				case "bit_or": t.kind = _BITOR; break;
				case "bit_xor": t.kind = _BITXOR; break;
				case "std": t.kind = _STD; break;
				case "stddev": t.kind = _STDDEV; break;
				case "stddev_pop": t.kind = _STDDEVPOP; break;
				case "stddev_samp": t.kind = _STDDEVSAMP; break;
				case "var_pop": t.kind = _VARPOP; break;
				case "var_samp": t.kind = _VARSAMP; break;
				case "variance": t.kind = _VARIANCE; break;
				case "count": t.kind = _COUNT; break;
				case "order": t.kind = 26; break;
				case "by": t.kind = 27; break;
				case "asc": t.kind = 29; break;
				case "desc": t.kind = 30; break;
				case "union": t.kind = 31; break;
				case "all": t.kind = 32; break;
				case "where": t.kind = 35; break;
				case "having": t.kind = 36; break;
				case "for": t.kind = 37; break;
				case "update": t.kind = 38; break;
				case "lock": t.kind = 39; break;
				case "in": t.kind = 40; break;
				case "share": t.kind = 41; break;
				case "mode": t.kind = 42; break;
				case "procedure": t.kind = 43; break;
				case "limit": t.kind = 44; break;
				case "offset": t.kind = 45; break;
				case "select": t.kind = 46; break;
				case "distinct": t.kind = 47; break;
				case "distinctrow": t.kind = 48; break;
				case "high_priority": t.kind = 49; break;
				case "straight_join": t.kind = 50; break;
				case "sql_small_result": t.kind = 51; break;
				case "sql_big_result": t.kind = 52; break;
				case "sql_buffer_result": t.kind = 53; break;
				case "sql_cache": t.kind = 54; break;
				case "sql_no_cache": t.kind = 55; break;
				case "sql_calc_found_rows": t.kind = 56; break;
				case "into": t.kind = 57; break;
				case "outfile": t.kind = 58; break;
				case "fields": t.kind = 59; break;
				case "terminated": t.kind = 60; break;
				case "optionally": t.kind = 61; break;
				case "enclosed": t.kind = 62; break;
				case "escaped": t.kind = 63; break;
				case "lines": t.kind = 64; break;
				case "starting": t.kind = 65; break;
				case "dumpfile": t.kind = 66; break;
				case "group": t.kind = 67; break;
				case "with": t.kind = 68; break;
				case "rollup": t.kind = 69; break;
				case "as": t.kind = 72; break;
				case "from": t.kind = 73; break;
				case "cross": t.kind = 74; break;
				case "join": t.kind = 75; break;
				case "inner": t.kind = 76; break;
				case "left": t.kind = 77; break;
				case "right": t.kind = 78; break;
				case "full": t.kind = 79; break;
				case "outer": t.kind = 80; break;
				case "on": t.kind = 81; break;
				case "or": t.kind = 82; break;
				case "and": t.kind = 83; break;
				case "not": t.kind = 84; break;
				case "true": t.kind = 86; break;
				case "false": t.kind = 87; break;
				case "is": t.kind = 88; break;
				case "null": t.kind = 89; break;
				case "like": t.kind = 90; break;
				case "escape": t.kind = 91; break;
				case "between": t.kind = 92; break;
				case "exists": t.kind = 93; break;
				case "some": t.kind = 94; break;
				case "any": t.kind = 95; break;
				// '~' has no start entry, so the identifier state scans it and it reaches this
				// table as the one-character text "~". When identifier characters follow, as in
				// '~a', the token stays an identifier.
				case "~": t.kind = 100; break;
				case "interval": t.kind = 103; break;
				case "microsecond": t.kind = 104; break;
				case "second": t.kind = 105; break;
				case "minute": t.kind = 106; break;
				case "hour": t.kind = 107; break;
				case "day": t.kind = 108; break;
				case "week": t.kind = 109; break;
				case "month": t.kind = 110; break;
				case "quarter": t.kind = 111; break;
				case "year": t.kind = 112; break;
				case "second_microsecond": t.kind = 113; break;
				case "minute_microsecond": t.kind = 114; break;
				case "minute_second": t.kind = 115; break;
				case "hour_microsecond": t.kind = 116; break;
				case "hour_second": t.kind = 117; break;
				case "hour_minute": t.kind = 118; break;
				case "day_microsecond": t.kind = 119; break;
				case "day_second": t.kind = 120; break;
				case "day_minute": t.kind = 121; break;
				case "day_hour": t.kind = 122; break;
				case "year_month": t.kind = 123; break;
				case "convert": t.kind = 124; break;
				case "using": t.kind = 125; break;
				case "separator": t.kind = 126; break;
				case "case": t.kind = 127; break;
				case "when": t.kind = 128; break;
				case "then": t.kind = 129; break;
				case "else": t.kind = 130; break;
				case "end": t.kind = 131; break;
				case "bool": t.kind = 132; break;
				case "boolean": t.kind = 133; break;
				case "date": t.kind = 134; break;
				case "datetime": t.kind = 135; break;
				case "time": t.kind = 136; break;
				case "tinyblob": t.kind = 137; break;
				case "tinytext": t.kind = 138; break;
				case "mediumblob": t.kind = 139; break;
				case "mediumtext": t.kind = 140; break;
				case "longblob": t.kind = 141; break;
				case "longtext": t.kind = 142; break;
				case "geometry": t.kind = 143; break;
				case "point": t.kind = 144; break;
				case "linestring": t.kind = 145; break;
				case "polygon": t.kind = 146; break;
				case "multigeometry": t.kind = 147; break;
				case "multipoint": t.kind = 148; break;
				case "multilinestring": t.kind = 149; break;
				case "multipolygon": t.kind = 150; break;
				case "bit": t.kind = 151; break;
				case "tinyint": t.kind = 152; break;
				case "smallint": t.kind = 153; break;
				case "mediumint": t.kind = 154; break;
				case "int": t.kind = 155; break;
				case "integer": t.kind = 156; break;
				case "bigint": t.kind = 157; break;
				case "timestamp": t.kind = 158; break;
				case "nchar": t.kind = 159; break;
				case "nvarchar": t.kind = 160; break;
				case "varchar": t.kind = 161; break;
				case "national": t.kind = 162; break;
				case "char": t.kind = 163; break;
				case "character": t.kind = 164; break;
				case "varying": t.kind = 165; break;
				case "binary": t.kind = 166; break;
				case "varbinary": t.kind = 167; break;
				case "blob": t.kind = 168; break;
				case "text": t.kind = 169; break;
				case "float": t.kind = 170; break;
				case "double": t.kind = 171; break;
				case "precision": t.kind = 172; break;
				case "decimal": t.kind = 173; break;
				case "dec": t.kind = 174; break;
				case "numeric": t.kind = 175; break;
				case "fixed": t.kind = 176; break;
				case "enum": t.kind = 177; break;
				case "set": t.kind = 178; break;
				case "cast": t.kind = 179; break;
				case "f_connections": t.kind = 181; break;
				case "f_cpu_busy": t.kind = 182; break;
				case "f_cursor_rows": t.kind = 183; break;
				case "f_datefirst": t.kind = 184; break;
				case "f_dbts": t.kind = 185; break;
				case "f_error": t.kind = 186; break;
				case "f_fetch_status": t.kind = 187; break;
				case "f_identity": t.kind = 188; break;
				case "f_idle": t.kind = 189; break;
				case "f_io_busy": t.kind = 190; break;
				case "f_langid": t.kind = 191; break;
				case "f_language": t.kind = 192; break;
				case "f_lock_timeout": t.kind = 193; break;
				case "f_max_connections": t.kind = 194; break;
				case "f_max_precision": t.kind = 195; break;
				case "f_nestlevel": t.kind = 196; break;
				case "f_options": t.kind = 197; break;
				case "f_pack_received": t.kind = 198; break;
				case "f_pack_sent": t.kind = 199; break;
				case "f_packet_errors": t.kind = 200; break;
				case "f_procid": t.kind = 201; break;
				case "f_remserver": t.kind = 202; break;
				case "f_rowcount": t.kind = 203; break;
				case "f_servername": t.kind = 204; break;
				case "f_servicename": t.kind = 205; break;
				case "f_spid": t.kind = 206; break;
				case "f_textsize": t.kind = 207; break;
				case "f_timeticks": t.kind = 208; break;
				case "f_total_errors": t.kind = 209; break;
				case "f_total_read": t.kind = 210; break;
				case "f_total_write": t.kind = 211; break;
				case "f_trancount": t.kind = 212; break;
				case "f_version": t.kind = 213; break;
				case "stdev": t.kind = 214; break;
				case "collate": t.kind = 215; break;
				case "current_timestamp": t.kind = 216; break;
				case "current_user": t.kind = 217; break;
				default: break;
			}
		}

		/// <summary>
		/// Reads one token starting at ch. After optional whitespace and comment skipping, it picks
		/// a start state from the first character. Each case then appends the current character,
		/// advances and jumps to the next state until a character fits no transition, and the last
		/// state decides the kind. A token that stops in a state needing more input, such as '12e'
		/// with no exponent digits, gets noSym with the text read so far.
		/// </summary>
		public override Token NextToken() {
			// -1 marks end of input and is never used as an index into ignore.
			if ((ch != -1) && AllowSpaces) {
				while  ((ch != -1 && ignore[ch])) NextCh();
			}
			if (AllowComments){ 
				// A successful comment skip restarts the whole method, so whitespace after the
				// comment is skipped too; each comment in a row adds one call level. If a helper
				// returns false, either a '-' or '/' was put back and is scanned as a normal
				// token, or an unterminated comment left ch at -1, which yields end of input.
				if ((ch == '#' && Comment0() ||ch == '-' && Comment1() ||ch == '/' && Comment2())) return NextToken();
			}
			StringBuilder valb = new StringBuilder();
			Token t = new Token();
			// Column is 1-based: pos equal to lineStart gives column 1.
			t.pos.pos = pos; t.pos.col = pos - lineStart + 1; t.pos.line = line; 
			int state;
			// Any character code other than -1 indexes the start table built in InitInternal.
			if (ch == -1) state = -1; else state = (int)start[ch];
			// The first character is stored before any state runs, so even a noSym token carries
			// the offending character as its text.
			valb.Append(valCh);
			NextCh();

			// End of input gives kind 0. State 0 means no token starts with this character, and
			// that single character becomes a noSym token.
			if (state == -1) { t.kind = 0; goto done; } if (state == 0) { t.kind = noSym; goto done; }
			switch (state) {
				// States 1 to 4 read the fraction of a number that began with '.'. For example,
				// '.5e-3' goes '.' (58) -> '5' (1) -> 'e' (2) -> '-' (3) -> '3' (4) and ends as
				// Real (kind 2).
				case 1:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 1;}
						else if ((ch == 'e')) {valb.Append(valCh); NextCh(); goto case 2;}
						else {t.kind = 2; goto done;}
					}
				case 2:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 4;}
						else if ((ch == '+' || ch == '-')) {valb.Append(valCh); NextCh(); goto case 3;}
						else {t.kind = noSym; goto done;}
					}
				case 3:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 4;}
						else {t.kind = noSym; goto done;}
					}
				case 4:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 4;}
						else {t.kind = 2; goto done;}
					}
				// States 5 to 7 repeat the exponent steps for an integer with no fraction, reached
				// from 28 or 29 on 'e'; '12e3' ends here as Real. Only lowercase 'e' is accepted.
				case 5:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 7;}
						else if ((ch == '+' || ch == '-')) {valb.Append(valCh); NextCh(); goto case 6;}
						else {t.kind = noSym; goto done;}
					}
				case 6:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 7;}
						else {t.kind = noSym; goto done;}
					}
				case 7:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 7;}
						else {t.kind = 2; goto done;}
					}
				// States 8 to 17 read ODBC escapes. After '{' one whitespace character is allowed,
				// then 't' or 'd', and 't' may be followed by 's'. Next come at most one
				// whitespace character or an 'n', then quoted parts, then '}' (kind 3). "{ts 'x'}"
				// runs 8 -> 30 -> 10 -> 11 -> 13 -> 14 -> 17. Each place allows only one
				// whitespace character, since states 9, 11 and 15 do not loop.
				case 8:
					{
						if ((ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ')) {valb.Append(valCh); NextCh(); goto case 9;}
						else if ((ch == 't')) {valb.Append(valCh); NextCh(); goto case 30;}
						else if ((ch == 'd')) {valb.Append(valCh); NextCh(); goto case 10;}
						else {t.kind = noSym; goto done;}
					}
				case 9:
					{
						if ((ch == 't')) {valb.Append(valCh); NextCh(); goto case 30;}
						else if ((ch == 'd')) {valb.Append(valCh); NextCh(); goto case 10;}
						else {t.kind = noSym; goto done;}
					}
				case 10:
					{
						if ((ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ')) {valb.Append(valCh); NextCh(); goto case 11;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 13;}
						else if ((ch == 'n')) {valb.Append(valCh); NextCh(); goto case 12;}
						else {t.kind = noSym; goto done;}
					}
				case 11:
					{
						if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 13;}
						else if ((ch == 'n')) {valb.Append(valCh); NextCh(); goto case 12;}
						else {t.kind = noSym; goto done;}
					}
				case 12:
					{
						if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 13;}
						else {t.kind = noSym; goto done;}
					}
				// Quoted part: any character but a quote or end of input; reaching end of input
				// here gives noSym.
				case 13:
					{
						if ((!(ch == '\'' || ch == -1))) {valb.Append(valCh); NextCh(); goto case 13;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 14;}
						else {t.kind = noSym; goto done;}
					}
				// After a quoted part, a second quote opens another part (state 16), so adjacent
				// parts like 'a''b' are read as one run. A '}', with at most one whitespace
				// character before it, closes the escape.
				case 14:
					{
						if ((ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ')) {valb.Append(valCh); NextCh(); goto case 15;}
						else if ((ch == '}')) {valb.Append(valCh); NextCh(); goto case 17;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 16;}
						else {t.kind = noSym; goto done;}
					}
				case 15:
					{
						if ((ch == '}')) {valb.Append(valCh); NextCh(); goto case 17;}
						else {t.kind = noSym; goto done;}
					}
				case 16:
					{
						if ((!(ch == '\'' || ch == -1))) {valb.Append(valCh); NextCh(); goto case 16;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 14;}
						else {t.kind = noSym; goto done;}
					}
				case 17:
					{t.kind = 3; goto done;}
				// Identifier characters are digits, ASCII letters, '$', '_', code 0 and everything
				// from '~' upward, which takes in all non-ASCII characters. The token returns here
				// rather than at done because CheckLiteral needs the finished text to pick a
				// keyword kind.
				case 18:
					{
						if ((ch == 0 || (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '$' || ch == '_' || (ch >= 'a' && ch <= 'z') || ch >= '~')) {valb.Append(valCh); NextCh(); goto case 18;}
						else {
							t.kind = 4;
							t.val = valb.ToString(); CheckLiteral(t);
							return t;
						}
					}
				// Backtick-quoted identifier: everything up to the next backtick, with no escape
				// for an inner backtick, and the quotes stay in the token text. Reaching end of
				// input first gives noSym.
				case 19:
					{
						if ((!(ch == '`' || ch == -1))) {valb.Append(valCh); NextCh(); goto case 19;}
						else if ((ch == '`')) {valb.Append(valCh); NextCh(); goto case 21;}
						else {t.kind = noSym; goto done;}
					}
				// Same as state 19 but for double quotes; both end in state 21 as kind 5.
				case 20:
					{
						if ((!(ch == '"' || ch == -1))) {valb.Append(valCh); NextCh(); goto case 20;}
						else if ((ch == '"')) {valb.Append(valCh); NextCh(); goto case 21;}
						else {t.kind = noSym; goto done;}
					}
				case 21:
					{t.kind = 5; goto done;}
				// Hex digits after '0x' must be 0-9 or lowercase a-f, and at least one is needed.
				// '0x1f' is kind 6, while '0xFF' stops at 'F' and yields noSym with text '0x'.
				case 22:
					{
						if ((ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f')) {valb.Append(valCh); NextCh(); goto case 23;}
						else {t.kind = noSym; goto done;}
					}
				case 23:
					{
						if ((ch >= '0' && ch <= '9' || ch >= 'a' && ch <= 'f')) {valb.Append(valCh); NextCh(); goto case 23;}
						else {t.kind = 6; goto done;}
					}
				// String literal, in which an inner quote is written doubled. In 'it''s', the
				// first closing quote leads to 25, the next quote to 26 and the final quote back
				// to 25. There a non-quote character ends kind 7, whose text includes the quotes.
				// A backslash has no special meaning.
				case 24:
					{
						if ((!(ch == '\'' || ch == -1))) {valb.Append(valCh); NextCh(); goto case 24;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 25;}
						else {t.kind = noSym; goto done;}
					}
				case 25:
					{
						if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 26;}
						else {t.kind = 7; goto done;}
					}
				case 26:
					{
						if ((!(ch == '\'' || ch == -1))) {valb.Append(valCh); NextCh(); goto case 26;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 25;}
						else {t.kind = noSym; goto done;}
					}
				// Variable: '@' followed by zero or more identifier characters, so a lone '@' is
				// also kind 8. Unlike identifiers, no keyword lookup is made.
				case 27:
					{
						if ((ch == 0 || (ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || ch == '$' || ch == '_' || (ch >= 'a' && ch <= 'z') || ch >= '~')) {valb.Append(valCh); NextCh(); goto case 27;}
						else {t.kind = 8; goto done;}
					}
				// Integer part: digits keep the state, '.' moves to the fraction (31), 'e' to the
				// exponent (5), and anything else ends kind 1. '123' gives an integer, while
				// '123.' already gives Real.
				case 28:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 28;}
						else if ((ch == '.')) {valb.Append(valCh); NextCh(); goto case 31;}
						else if ((ch == 'e')) {valb.Append(valCh); NextCh(); goto case 5;}
						else {t.kind = 1; goto done;}
					}
				// State for a leading '0': same as 28, but 'x' opens a hex literal. '0x' is
				// therefore recognised only directly after a first '0', so '10x' is integer '10'
				// followed by identifier 'x'.
				case 29:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 28;}
						else if ((ch == '.')) {valb.Append(valCh); NextCh(); goto case 31;}
						else if ((ch == 'e')) {valb.Append(valCh); NextCh(); goto case 5;}
						else if ((ch == 'x')) {valb.Append(valCh); NextCh(); goto case 22;}
						else {t.kind = 1; goto done;}
					}
				// Reached after '{t'; an 's' makes it '{ts' and continues as state 10 does.
				case 30:
					{
						if ((ch >= '\t' && ch <= '\n' || ch == '\r' || ch == ' ')) {valb.Append(valCh); NextCh(); goto case 11;}
						else if ((ch == 's')) {valb.Append(valCh); NextCh(); goto case 10;}
						else if ((ch == '\'')) {valb.Append(valCh); NextCh(); goto case 13;}
						else if ((ch == 'n')) {valb.Append(valCh); NextCh(); goto case 12;}
						else {t.kind = noSym; goto done;}
					}
				// After digits and '.': more digits go to 32, 'e' goes to the exponent (33), and
				// otherwise the token is kind 2, so '5.' is Real.
				case 31:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 32;}
						else if ((ch == 'e')) {valb.Append(valCh); NextCh(); goto case 33;}
						else {t.kind = 2; goto done;}
					}
				case 32:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 32;}
						else if ((ch == 'e')) {valb.Append(valCh); NextCh(); goto case 34;}
						else {t.kind = 2; goto done;}
					}
				// States 33 to 38 read the exponent after a fraction; a sign must be followed by
				// at least one digit, and the result is Real.
				case 33:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 35;}
						else if ((ch == '+' || ch == '-')) {valb.Append(valCh); NextCh(); goto case 36;}
						else {t.kind = noSym; goto done;}
					}
				case 34:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 37;}
						else if ((ch == '+' || ch == '-')) {valb.Append(valCh); NextCh(); goto case 38;}
						else {t.kind = noSym; goto done;}
					}
				case 35:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 35;}
						else {t.kind = 2; goto done;}
					}
				case 36:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 35;}
						else {t.kind = noSym; goto done;}
					}
				case 37:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 37;}
						else {t.kind = 2; goto done;}
					}
				case 38:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 37;}
						else {t.kind = noSym; goto done;}
					}
				// States 39 to 57 close single- or fixed multi-character symbols without reading
				// further; which start or look-ahead state led here decides the kind.
				case 39:
					{t.kind = 25; goto done;}
				case 40:
					{t.kind = 28; goto done;}
				case 41:
					{t.kind = 33; goto done;}
				case 42:
					{t.kind = 34; goto done;}
				case 43:
					{t.kind = 70; goto done;}
				case 44:
					{t.kind = 71; goto done;}
				case 45:
					{t.kind = 85; goto done;}
				case 46:
					{t.kind = 96; goto done;}
				case 47:
					{t.kind = 97; goto done;}
				case 48:
					{t.kind = 98; goto done;}
				case 49:
					{t.kind = 99; goto done;}
				case 50:
					{t.kind = 101; goto done;}
				case 51:
					{t.kind = 102; goto done;}
				case 52:
					{t.kind = 218; goto done;}
				case 53:
					{t.kind = 219; goto done;}
				case 54:
					{t.kind = 221; goto done;}
				case 55:
					{t.kind = 223; goto done;}
				case 56:
					{t.kind = 224; goto done;}
				case 57:
					{t.kind = 226; goto done;}
				// '.' alone is kind 180; '.5' continues as a number in state 1, and '.*' becomes
				// kind 71.
				case 58:
					{
						if ((ch >= '0' && ch <= '9')) {valb.Append(valCh); NextCh(); goto case 1;}
						else if ((ch == '*')) {valb.Append(valCh); NextCh(); goto case 44;}
						else {t.kind = 180; goto done;}
					}
				// '<' alone is kind 222 and '<>' is 218; '<=' goes to state 62 to check for '<=>'.
				case 59:
					{
						if ((ch == '>')) {valb.Append(valCh); NextCh(); goto case 52;}
						else if ((ch == '=')) {valb.Append(valCh); NextCh(); goto case 62;}
						else {t.kind = 222; goto done;}
					}
				// '!' on its own fits no token, so without '=', '>' or '<' after it the result is
				// noSym.
				case 60:
					{
						if ((ch == '=')) {valb.Append(valCh); NextCh(); goto case 53;}
						else if ((ch == '>')) {valb.Append(valCh); NextCh(); goto case 54;}
						else if ((ch == '<')) {valb.Append(valCh); NextCh(); goto case 56;}
						else {t.kind = noSym; goto done;}
					}
				// '>' alone is kind 225, and '>=' is 223.
				case 61:
					{
						if ((ch == '=')) {valb.Append(valCh); NextCh(); goto case 55;}
						else {t.kind = 225; goto done;}
					}
				// '<=' is kind 220 unless '>' follows, which makes '<=>' kind 226.
				case 62:
					{
						if ((ch == '>')) {valb.Append(valCh); NextCh(); goto case 57;}
						else {t.kind = 220; goto done;}
					}
			}
			// Common exit: copies the collected characters into the token text.
			done:
			t.val = valb.ToString();
			return t;
		}

		/// <summary>
		/// Skips a '#' comment. Only character 13 (carriage return) ends it, and that character is
		/// consumed too; oldEols records how many lines the skip crossed. At end of input it
		/// returns false with ch at -1, so NextToken then returns end of input.
		/// </summary>
		protected bool Comment0() {
			int level = 1, line0 = line;
			NextCh();
			for(;;) {
				if (ch == 13) {
					level--;
					if (level == 0) { oldEols = line - line0; NextCh(); return true; }
					NextCh();
				} else if (ch == -1) return false;
				else NextCh();
			}
		}

		/// <summary>
		/// Handles '-' by reading one character ahead; a second '-' makes it skip to the next
		/// carriage return as Comment0 does. Otherwise it restores the saved position, buffer
		/// position, ch and valCh, so NextToken scans the '-' as a minus token as if nothing had
		/// been read.
		/// </summary>
		protected bool Comment1()
		{
			int level = 1, line0 = line, lineStart0 = lineStart, bufferPos0 = pos, bufferPos = fBuffer.Pos;
			int restoreCh = ch;
			char restoreValCh = valCh;
			NextCh();
			if (ch == '-') {
				NextCh();
				for(;;) {
					if (ch == 13) {
						level--;
						if (level == 0) { oldEols = line - line0; NextCh(); return true; }
						NextCh();
					} else if (ch == -1) return false;
					else NextCh();
				}
			}
			else {
				// When the look-ahead character was a carriage return, line and lineStart are put
				// back as well so the restored '-' keeps its line and column.
				if (ch == 13) { line--; lineStart = lineStart0; }
				pos = bufferPos0; fBuffer.Pos = bufferPos; ch = restoreCh;
				valCh = restoreValCh;
				return false;
			}
		}

		protected bool Comment2()
		{
			int level = 1, line0 = line, lineStart0 = lineStart, bufferPos0 = pos, bufferPos = fBuffer.Pos;
			int restoreCh = ch;
			char restoreValCh = valCh;
			NextCh();
			if (ch == '*') {
				NextCh();
for(;;) {
				if (ch == '*') {
						NextCh();
						if (ch == '/') {
							level--;
							if (level == 0) { oldEols = line - line0; NextCh(); return true; }
							NextCh();
						}
					} else if (ch == '/') {
						// Likewise, a '/' not followed by '*' leaves the following character for
						// the next loop pass to examine.
						NextCh();
						if (ch == '*') {
							level++; NextCh();
						}
        } else if (ch == -1) return false;
        else NextCh();
    }
			}
			else {
				if (ch == 13) { line--; lineStart = lineStart0; }
				pos = bufferPos0; fBuffer.Pos = bufferPos; ch = restoreCh;
				valCh = restoreValCh;
				return false;
			}
		}
	} // end MySQLANSIScanner
}
