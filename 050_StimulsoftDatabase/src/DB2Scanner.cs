using System;
using System.Text;

namespace Stimulsoft.Database
{
	/// <summary>
	/// Supplies BaseScanner with the DB2 character tables, the token state machine, keyword lookup
	/// and comment skipping; the integer kinds it assigns are what the parser compares against.
	/// </summary>
	internal class DB2Scanner : BaseScanner {
	/// <summary>
	/// 65536 is the number of UTF-16 code units, 0 to 65535.
	/// </summary>
	public const int charSetSize = 65536;
	/// <summary>
	/// maxT equals noSym: the highest real token kind is 547, and 548 is the first number past it.
	/// </summary>
	public const int maxT = 548;
	/// <summary>
	/// Kind for text the state machine can't complete, such as a lone '|', '0x' with no hex digit
	/// or an unterminated quoted string; the token still carries the text that was consumed.
	/// </summary>
	public const int noSym = 548;

	/// <summary>
	/// Named end-of-input kind; NextToken itself reports end of input through eofSym when ch equals
	/// EOF.
	/// </summary>
	public const int _EOF = 0;
	/// <summary>
	/// Set only by states 33 and 34, when a run of digits ends with no point or exponent, e.g. '42'
	/// or '007'.
	/// </summary>
	public const int _integer = 1;
	/// <summary>
	/// Set for any number with a point or an exponent: '12.', '.5', '3e7' and '1.5e-3' all end
	/// here. Only a lowercase e starts an exponent, so '1E5' scans as integer 1 followed by the
	/// identifier E5.
	/// </summary>
	public const int _Real = 2;
	/// <summary>
	/// Set only by state 17, once a brace form such as {d '...'}, {t '...'} or {ts '...'} has been
	/// closed with '}'.
	/// </summary>
	public const int _ODBCDateTime = 3;
	/// <summary>
	/// Every identifier-shaped token starts with this kind; CheckLiteral overwrites it when the
	/// lowercased text is a keyword, so only words that aren't keywords keep 4.
	/// </summary>
	public const int _NonQuotedIdentifier = 4;
	/// <summary>
	/// Double-quoted names. The text keeps its quotes, and a doubled quote inside does not end the
	/// name. These never pass through CheckLiteral, so a quoted select stays kind 5.
	/// </summary>
	public const int _QuotedIdentifier = 5;
	/// <summary>
	/// '0x' followed by at least one digit or lowercase a-f; the token text includes the 0x prefix.
	/// </summary>
	public const int _HexLiteral = 6;
	/// <summary>
	/// Single-quoted strings, in which '' stands for an embedded quote; a string still open at end
	/// of input becomes noSym.
	/// </summary>
	public const int _ASCIIStringLiteral = 7;
	/// <summary>
	/// Given to a lone '.'; a '.' followed by a digit starts a real number instead, and '.*'
	/// becomes kind 524.
	/// </summary>
	public const int _DOT = 8;
	/// <summary>
	/// Produced by state 27; apart from _DOT and _ENDEXEC, the other punctuation and operator kinds
	/// are bare numbers set directly in NextToken.
	/// </summary>
	public const int _COMMA = 9;
	/// <summary>
	/// Kinds 10 to 34 are aggregate and statistical function names, matched by CheckLiteral from
	/// their lowercased spelling with underscores kept, e.g. 'regr_avgx' gives _REGRAVGX.
	/// </summary>
	public const int _AVG = 10;
	public const int _CORR = 11;
	public const int _CORRELATION = 12;
	public const int _COUNT = 13;
	/// <summary>
	/// Matched from 'count_big'; the constant names drop the underscores that the matched words
	/// contain.
	/// </summary>
	public const int _COUNTBIG = 14;
	public const int _COVAR = 15;
	public const int _COVARIANCE = 16;
	public const int _GROUPING = 17;
	public const int _MAX = 18;
	public const int _MIN = 19;
	public const int _XMLAGG = 20;
	public const int _REGRAVGX = 21;
	public const int _REGRAVGY = 22;
	public const int _REGRCOUNT = 23;
	public const int _REGRINTERCEPT = 24;
	public const int _REGRICPT = 25;
	public const int _REGRR2 = 26;
	public const int _REGRSLOPE = 27;
	public const int _REGRSXX = 28;
	public const int _REGRSXY = 29;
	public const int _REGRSYY = 30;
	public const int _STDDEV = 31;
	public const int _SUM = 32;
	public const int _VAR = 33;
	public const int _VARIANCE = 34;
	/// <summary>
	/// Kinds 35 to 405 are the general keyword block. A name ending in TOKEN is still matched from
	/// the plain word, e.g. 'any' gives _ANYTOKEN and 'from' gives _FROMTOKEN.
	/// </summary>
	public const int _ACTIVATE = 35;
	public const int _ADD = 36;
	public const int _AFTER = 37;
	public const int _ALIAS = 38;
	public const int _ALL = 39;
	public const int _ALLOCATE = 40;
	public const int _ALLOW = 41;
	public const int _ALTER = 42;
	public const int _AND = 43;
	public const int _ANYTOKEN = 44;
	public const int _AS = 45;
	public const int _ASENSITIVE = 46;
	public const int _ASSOCIATE = 47;
	public const int _ASUTIME = 48;
	public const int _AT = 49;
	public const int _ATTRIBUTES = 50;
	public const int _AUDIT = 51;
	public const int _AUTHORIZATION = 52;
	public const int _AUX = 53;
	public const int _AUXILIARY = 54;
	public const int _BEFORE = 55;
	public const int _BEGIN = 56;
	public const int _BETWEEN = 57;
	public const int _BINARY = 58;
	public const int _BUFFERPOOL = 59;
	public const int _BY = 60;
	public const int _CACHE = 61;
	public const int _CALL = 62;
	public const int _CALLED = 63;
	public const int _CAPTURE = 64;
	public const int _CARDINALITY = 65;
	public const int _CASCADED = 66;
	public const int _CASE = 67;
	public const int _CAST = 68;
	public const int _CCSID = 69;
	public const int _CHAR = 70;
	public const int _CHARACTER = 71;
	public const int _CHECK = 72;
	public const int _CLOSE = 73;
	public const int _CLUSTER = 74;
	public const int _COLLECTION = 75;
	public const int _COLLID = 76;
	public const int _COLUMN = 77;
	public const int _COMMENT = 78;
	public const int _COMMIT = 79;
	public const int _CONCAT = 80;
	public const int _CONDITION = 81;
	public const int _CONNECT = 82;
	public const int _CONNECTION = 83;
	public const int _CONSTRAINT = 84;
	public const int _CONTAINS = 85;
	public const int _CONTINUE = 86;
	public const int _CREATE = 87;
	public const int _CROSS = 88;
	public const int _CURRENT = 89;
	public const int _CURRENTDATE = 90;
	public const int _CURRENTLCCTYPE = 91;
	public const int _CURRENTPATH = 92;
	public const int _CURRENTSCHEMA = 93;
	public const int _CURRENTSERVER = 94;
	public const int _CURRENTTIME = 95;
	public const int _CURRENTTIMESTAMP = 96;
	public const int _CURRENTTIMEZONE = 97;
	public const int _CURRENTUSER = 98;
	public const int _CURSOR = 99;
	public const int _CYCLE = 100;
	public const int _DATA = 101;
	public const int _DATABASE = 102;
	public const int _DATAPARTITIONNAME = 103;
	public const int _DATAPARTITIONNUM = 104;
	public const int _DATE = 105;
	public const int _DAY = 106;
	public const int _DAYS = 107;
	public const int _DB2GENERAL = 108;
	public const int _DB2GENRL = 109;
	public const int _DB2SQL = 110;
	public const int _DBINFO = 111;
	public const int _DBPARTITIONNAME = 112;
	public const int _DBPARTITIONNUM = 113;
	public const int _DEALLOCATE = 114;
	public const int _DECLARE = 115;
	public const int _DEFAULT = 116;
	public const int _DEFAULTS = 117;
	public const int _DEFINITION = 118;
	public const int _DELETE = 119;
	/// <summary>
	/// 'dense_rank' and 'denserank' are both keywords but get different kinds, 120 and 121; the
	/// same holds for 'row_number' and 'rownumber' with 324 and 325.
	/// </summary>
	public const int _DENSERANK1 = 120;
	public const int _DENSERANK2 = 121;
	public const int _DESCRIBE = 122;
	public const int _DESCRIPTOR = 123;
	public const int _DETERMINISTIC = 124;
	public const int _DIAGNOSTICS = 125;
	public const int _DISABLE = 126;
	public const int _DISALLOW = 127;
	public const int _DISCONNECT = 128;
	public const int _DISTINCT = 129;
	public const int _DO = 130;
	public const int _DOUBLE = 131;
	public const int _DROP = 132;
	public const int _DSSIZE = 133;
	public const int _DYNAMIC = 134;
	public const int _EACH = 135;
	public const int _EDITPROC = 136;
	public const int _ELSE = 137;
	public const int _ELSEIF = 138;
	public const int _ENABLE = 139;
	public const int _ENCODING = 140;
	public const int _ENCRYPTION = 141;
	/// <summary>
	/// Given to the word 'end'. Lowercase 'end-exec' is instead built character by character in
	/// states 35, 38, 41 and 28 to 32 and gets _ENDEXEC.
	/// </summary>
	public const int _ENDTOKEN = 142;
	/// <summary>
	/// Set only by state 32, never by CheckLiteral, because the hyphen can't be part of an
	/// identifier.
	/// </summary>
	public const int _ENDEXEC = 143;
	public const int _ENDING = 144;
	public const int _ERASE = 145;
	public const int _ESCAPE = 146;
	public const int _EVERY = 147;
	public const int _EXCEPT = 148;
	public const int _EXCEPTION = 149;
	public const int _EXCLUDING = 150;
	public const int _EXCLUSIVE = 151;
	public const int _EXECUTE = 152;
	public const int _EXISTS = 153;
	public const int _EXIT = 154;
	public const int _EXPLAIN = 155;
	public const int _EXTERNAL = 156;
	public const int _EXTRACT = 157;
	public const int _FENCED = 158;
	public const int _FETCH = 159;
	public const int _FIELDPROC = 160;
	public const int _FILE = 161;
	public const int _FINAL = 162;
	public const int _FOR = 163;
	public const int _FOREIGN = 164;
	public const int _FREE = 165;
	public const int _FROMTOKEN = 166;
	public const int _FULL = 167;
	public const int _FUNCTION = 168;
	public const int _GENERAL = 169;
	public const int _GENERATED = 170;
	public const int _GET = 171;
	public const int _GLOBAL = 172;
	public const int _GO = 173;
	public const int _GOTO = 174;
	public const int _GRANT = 175;
	public const int _GRAPHIC = 176;
	public const int _GROUP = 177;
	public const int _HANDLER = 178;
	public const int _HASH = 179;
	public const int _HASHEDVALUE = 180;
	public const int _HAVING = 181;
	public const int _HINT = 182;
	public const int _HOLD = 183;
	public const int _HOUR = 184;
	public const int _HOURS = 185;
	public const int _IDENTITY = 186;
	public const int _IFTOKEN = 187;
	public const int _IMMEDIATE = 188;
	public const int _IN = 189;
	public const int _INCLUDING = 190;
	public const int _INCLUSIVE = 191;
	public const int _INCREMENT = 192;
	public const int _INDEX = 193;
	public const int _INDICATOR = 194;
	public const int _INHERIT = 195;
	public const int _INNER = 196;
	public const int _INOUT = 197;
	public const int _INSENSITIVE = 198;
	public const int _INSERT = 199;
	public const int _INTEGRITY = 200;
	public const int _INTERSECT = 201;
	public const int _INTO = 202;
	public const int _IS = 203;
	public const int _ISOBID = 204;
	public const int _ISOLATION = 205;
	public const int _ITERATE = 206;
	public const int _JAR = 207;
	public const int _JAVA = 208;
	public const int _JOIN = 209;
	public const int _KEY = 210;
	public const int _LABEL = 211;
	public const int _LANGUAGE = 212;
	public const int _LATERAL = 213;
	public const int _LCCTYPE = 214;
	public const int _LEAVE = 215;
	public const int _LEFT = 216;
	public const int _LIKE = 217;
	public const int _LINKTYPE = 218;
	public const int _LOCAL = 219;
	public const int _LOCALDATE = 220;
	public const int _LOCALE = 221;
	public const int _LOCALTIME = 222;
	public const int _LOCALTIMESTAMP = 223;
	public const int _LOCATOR = 224;
	public const int _LOCATORS = 225;
	public const int _LOCK = 226;
	public const int _LOCKMAX = 227;
	public const int _LOCKSIZE = 228;
	public const int _LONG = 229;
	public const int _LOOP = 230;
	public const int _MAINTAINED = 231;
	public const int _MATERIALIZED = 232;
	public const int _MAXVALUE = 233;
	public const int _MICROSECOND = 234;
	public const int _MICROSECONDS = 235;
	public const int _MINUTE = 236;
	public const int _MINUTES = 237;
	public const int _MINVALUE = 238;
	public const int _MODE = 239;
	public const int _MODIFIES = 240;
	public const int _MONTH = 241;
	public const int _MONTHS = 242;
	public const int _NEW = 243;
	public const int _NEWTABLE = 244;
	public const int _NEXTVAL = 245;
	public const int _NO = 246;
	public const int _NOCACHE = 247;
	public const int _NOCYCLE = 248;
	public const int _NODENAME = 249;
	public const int _NODENUMBER = 250;
	public const int _NOMAXVALUE = 251;
	public const int _NOMINVALUE = 252;
	public const int _NONE = 253;
	public const int _NOORDER = 254;
	public const int _NORMALIZED = 255;
	public const int _NOT = 256;
	public const int _NULL = 257;
	public const int _NULLS = 258;
	public const int _NUMPARTS = 259;
	public const int _OBID = 260;
	public const int _OF = 261;
	public const int _OLD = 262;
	public const int _OLDTABLE = 263;
	public const int _ON = 264;
	public const int _OPEN = 265;
	public const int _OPTIMIZATION = 266;
	public const int _OPTIMIZE = 267;
	public const int _OPTION = 268;
	public const int _OR = 269;
	public const int _ORDER = 270;
	public const int _OUT = 271;
	public const int _OUTER = 272;
	public const int _OVER = 273;
	public const int _OVERRIDING = 274;
	public const int _PACKAGE = 275;
	public const int _PADDED = 276;
	public const int _PAGESIZE = 277;
	public const int _PARAMETER = 278;
	public const int _PART = 279;
	public const int _PARTITION = 280;
	public const int _PARTITIONED = 281;
	public const int _PARTITIONING = 282;
	public const int _PARTITIONS = 283;
	public const int _PASSWORD = 284;
	public const int _PATH = 285;
	public const int _PIECESIZE = 286;
	public const int _PLAN = 287;
	public const int _POSITION = 288;
	public const int _PRECISION = 289;
	public const int _PREPARE = 290;
	public const int _PREVVAL = 291;
	public const int _PRIMARY = 292;
	public const int _PRIQTY = 293;
	public const int _PRIVILEGES = 294;
	public const int _PROCEDURE = 295;
	public const int _PROGRAM = 296;
	public const int _PSID = 297;
	public const int _QUERY = 298;
	public const int _QUERYNO = 299;
	public const int _RANGE = 300;
	public const int _RANK = 301;
	public const int _READ = 302;
	public const int _READS = 303;
	public const int _RECOVERY = 304;
	public const int _REFERENCES = 305;
	public const int _REFERENCING = 306;
	public const int _REFRESH = 307;
	public const int _RELEASE = 308;
	public const int _RENAME = 309;
	public const int _REPEAT = 310;
	public const int _RESET = 311;
	public const int _RESIGNAL = 312;
	public const int _RESTART = 313;
	public const int _RESTRICT = 314;
	public const int _RESULT = 315;
	public const int _RESULTSETLOCATOR = 316;
	public const int _RETURN = 317;
	public const int _RETURNS = 318;
	public const int _REVOKE = 319;
	public const int _RIGHT = 320;
	public const int _ROLLBACK = 321;
	public const int _ROUTINE = 322;
	public const int _ROW = 323;
	public const int _ROWNUMBER1 = 324;
	public const int _ROWNUMBER2 = 325;
	public const int _ROWS = 326;
	public const int _ROWSET = 327;
	public const int _RRN = 328;
	public const int _RUN = 329;
	public const int _SAVEPOINT = 330;
	public const int _SCHEMA = 331;
	public const int _SCRATCHPAD = 332;
	public const int _SCROLL = 333;
	public const int _SEARCH = 334;
	public const int _SECOND = 335;
	public const int _SECONDS = 336;
	public const int _SECQTY = 337;
	public const int _SECURITY = 338;
	public const int _SELECT = 339;
	public const int _SENSITIVE = 340;
	public const int _SEQUENCE = 341;
	public const int _SESSION = 342;
	public const int _SESSIONUSER = 343;
	public const int _SET = 344;
	public const int _SIGNAL = 345;
	public const int _SIMPLE = 346;
	public const int _SOME = 347;
	public const int _SOURCE = 348;
	public const int _SPECIFIC = 349;
	public const int _SQL = 350;
	public const int _SQLID = 351;
	public const int _STACKED = 352;
	public const int _STANDARD = 353;
	public const int _START = 354;
	public const int _STARTING = 355;
	public const int _STATEMENT = 356;
	public const int _STATIC = 357;
	public const int _STAY = 358;
	public const int _STOGROUP = 359;
	public const int _STORES = 360;
	public const int _STYLE = 361;
	public const int _SUBSTRING = 362;
	public const int _SUMMARY = 363;
	public const int _SYNONYM = 364;
	public const int _SYSTEM = 365;
	public const int _SYSTEMUSER = 366;
	public const int _TABLE = 367;
	public const int _TABLESPACE = 368;
	public const int _THEN = 369;
	public const int _TIME = 370;
	public const int _TIMESTAMP = 371;
	public const int _TOTOKEN = 372;
	public const int _TRANSACTION = 373;
	public const int _TRIGGER = 374;
	public const int _TRIM = 375;
	public const int _TYPE = 376;
	public const int _UNDO = 377;
	public const int _UNION = 378;
	public const int _UNIQUE = 379;
	public const int _UNTIL = 380;
	public const int _UPDATE = 381;
	public const int _USAGE = 382;
	public const int _USER = 383;
	public const int _USING = 384;
	public const int _VALIDPROC = 385;
	public const int _VALUE = 386;
	public const int _VALUES = 387;
	public const int _VARIABLE = 388;
	public const int _VARIANT = 389;
	public const int _VCAT = 390;
	public const int _VERSION = 391;
	public const int _VIEW = 392;
	public const int _VOLATILE = 393;
	public const int _VOLUMES = 394;
	public const int _WHEN = 395;
	public const int _WHENEVER = 396;
	public const int _WHERE = 397;
	public const int _WHILE = 398;
	public const int _WITH = 399;
	public const int _WITHOUT = 400;
	public const int _WLM = 401;
	public const int _WRITE = 402;
	public const int _XMLELEMENT = 403;
	public const int _YEAR = 404;
	public const int _YEARS = 405;
	/// <summary>
	/// Kinds 406 to 507 form a second keyword block and are also reached only through CheckLiteral.
	/// </summary>
	public const int _ABS = 406;
	public const int _ARE = 407;
	public const int _ARRAY = 408;
	public const int _ASYMMETRIC = 409;
	public const int _ATOMIC = 410;
	public const int _BIGINT = 411;
	public const int _BLOB = 412;
	public const int _BOOLEAN = 413;
	public const int _BOTH = 414;
	public const int _CEIL = 415;
	public const int _CEILING = 416;
	public const int _CHARLENGTH = 417;
	public const int _CHARACTERLENGTH = 418;
	public const int _CLOB = 419;
	public const int _COALESCE = 420;
	public const int _COLLATE = 421;
	public const int _COLLECT = 422;
	public const int _CONVERT = 423;
	public const int _CORRESPONDING = 424;
	public const int _COVARPOP = 425;
	public const int _COVARSAMP = 426;
	public const int _CUBE = 427;
	public const int _CUMEDIST = 428;
	public const int _CURRENTDEFAULTTRANSFORMGROUP = 429;
	public const int _CURRENTROLE = 430;
	public const int _CURRENTTRANSFORMGROUPFORTYPE = 431;
	public const int _DEC = 432;
	public const int _DECIMAL = 433;
	public const int _DEREF = 434;
	public const int _ELEMENT = 435;
	public const int _EXEC = 436;
	public const int _EXP = 437;
	public const int _FALSE = 438;
	public const int _FILTER = 439;
	public const int _FLOAT = 440;
	public const int _FLOOR = 441;
	public const int _FUSION = 442;
	public const int _INT = 443;
	public const int _INTEGERTOKEN = 444;
	public const int _INTERSECTION = 445;
	public const int _INTERVAL = 446;
	public const int _LARGE = 447;
	public const int _LEADING = 448;
	public const int _LN = 449;
	public const int _LOWER = 450;
	public const int _MATCH = 451;
	public const int _MEMBER = 452;
	public const int _MERGE = 453;
	public const int _METHOD = 454;
	public const int _MOD = 455;
	public const int _MODULE = 456;
	public const int _MULTISET = 457;
	public const int _NATIONAL = 458;
	public const int _NATURAL = 459;
	public const int _NCHAR = 460;
	public const int _NCLOB = 461;
	public const int _NORMALIZE = 462;
	public const int _NULLIF = 463;
	public const int _NUMERIC = 464;
	public const int _OCTETLENGTH = 465;
	public const int _ONLY = 466;
	public const int _OVERLAPS = 467;
	public const int _OVERLAY = 468;
	public const int _PERCENTRANK = 469;
	public const int _PERCENTILECONT = 470;
	public const int _PERCENTILEDISC = 471;
	public const int _POWER = 472;
	public const int _REALTOKEN = 473;
	public const int _RECURSIVE = 474;
	public const int _REF = 475;
	public const int _ROLLUP = 476;
	public const int _SCOPE = 477;
	public const int _SIMILAR = 478;
	public const int _SMALLINT = 479;
	public const int _SPECIFICTYPE = 480;
	public const int _SQLEXCEPTION = 481;
	public const int _SQLSTATE = 482;
	public const int _SQLWARNING = 483;
	public const int _SQRT = 484;
	public const int _STDDEVPOP = 485;
	public const int _STDDEVSAMP = 486;
	public const int _SUBMULTISET = 487;
	public const int _SYMMETRIC = 488;
	public const int _TABLESAMPLE = 489;
	public const int _TIMEZONEHOUR = 490;
	public const int _TIMEZONEMINUTE = 491;
	public const int _TRAILING = 492;
	public const int _TRANSLATE = 493;
	public const int _TRANSLATION = 494;
	public const int _TREAT = 495;
	public const int _TRUE = 496;
	public const int _UESCAPE = 497;
	public const int _UNKNOWN = 498;
	public const int _UNNEST = 499;
	public const int _UPPER = 500;
	public const int _VARPOP = 501;
	public const int _VARSAMP = 502;
	public const int _VARCHAR = 503;
	public const int _VARYING = 504;
	public const int _WIDTHBUCKET = 505;
	public const int _WINDOW = 506;
	/// <summary>
	/// After this, CheckLiteral gives bare numbers between 509 and 539 to words that have no
	/// constant here, such as 'asc' 519 and 'desc' 520. The numbers in that range it doesn't use
	/// belong to operators built in NextToken.
	/// </summary>
	public const int _WITHIN = 507;







		/// <summary>
		/// Fills the two tables NextToken reads: ignore marks the character codes skipped between
		/// tokens, and start gives the first state for each character code. On both sides of these
		/// assignments, constants are used only for their integer values, as character codes or
		/// state numbers, never as token kinds.
		/// </summary>
		public override void InitInternal() {
			// Entries 1 to 9 here and, through _AVG (10) to _SUM (32), entries 10 to 32 are
			// marked, so every code from 1 to 32 (control characters, tab, line feed, carriage
			// return and space) is ignorable. Code 0 is not.
			ignore[(int)1] = true ;
			ignore[(int)2] = true ;
			ignore[(int)3] = true ;
			ignore[(int)4] = true ;
			ignore[(int)5] = true ;
			ignore[(int)6] = true ;
			ignore[(int)7] = true ;
			ignore[(int)8] = true ;
			ignore[(int)9] = true ;
			// Each constant stands for its value: _AVG is 10 and _SUM is 32.
			ignore[(int)_AVG] = true ;
			ignore[(int)_CORR] = true ;
			ignore[(int)_CORRELATION] = true ;
			ignore[(int)_COUNT] = true ;
			ignore[(int)_COUNTBIG] = true ;
			ignore[(int)_COVAR] = true ;
			ignore[(int)_COVARIANCE] = true ;
			ignore[(int)_GROUPING] = true ;
			ignore[(int)_MAX] = true ;
			ignore[(int)_MIN] = true ;
			ignore[(int)_XMLAGG] = true ;
			ignore[(int)_REGRAVGX] = true ;
			ignore[(int)_REGRAVGY] = true ;
			ignore[(int)_REGRCOUNT] = true ;
			ignore[(int)_REGRINTERCEPT] = true ;
			ignore[(int)_REGRICPT] = true ;
			ignore[(int)_REGRR2] = true ;
			ignore[(int)_REGRSLOPE] = true ;
			ignore[(int)_REGRSXX] = true ;
			ignore[(int)_REGRSXY] = true ;
			ignore[(int)_REGRSYY] = true ;
			ignore[(int)_STDDEV] = true ;
			ignore[(int)_SUM] = true ;

			// Any code without its own entry starts in state 18, the identifier state; _MAX is
			// used for its value, 18. This covers uppercase letters, lowercase letters other than
			// e, '_', '$', code 0 and every code from 126 up.
			start.DefaultState = (int)_MAX;
			// Codes 1 to 32 start in state 0 and become noSym. When AllowSpaces is set they are
			// skipped before this table is read, so these entries matter only when spaces are not
			// allowed.
			start[(int)1] = (int)0;
			start[(int)2] = (int)0;
			start[(int)3] = (int)0;
			start[(int)4] = (int)0;
			start[(int)5] = (int)0;
			start[(int)6] = (int)0;
			start[(int)7] = (int)0;
			start[(int)8] = (int)0;
			start[(int)9] = (int)0;
			start[(int)_AVG] = (int)0;
			start[(int)_CORR] = (int)0;
			start[(int)_CORRELATION] = (int)0;
			start[(int)_COUNT] = (int)0;
			start[(int)_COUNTBIG] = (int)0;
			start[(int)_COVAR] = (int)0;
			start[(int)_COVARIANCE] = (int)0;
			start[(int)_GROUPING] = (int)0;
			start[(int)_MAX] = (int)0;
			start[(int)_MIN] = (int)0;
			start[(int)_XMLAGG] = (int)0;
			start[(int)_REGRAVGX] = (int)0;
			start[(int)_REGRAVGY] = (int)0;
			start[(int)_REGRCOUNT] = (int)0;
			start[(int)_REGRINTERCEPT] = (int)0;
			start[(int)_REGRICPT] = (int)0;
			start[(int)_REGRR2] = (int)0;
			start[(int)_REGRSLOPE] = (int)0;
			start[(int)_REGRSXX] = (int)0;
			start[(int)_REGRSXY] = (int)0;
			start[(int)_REGRSYY] = (int)0;
			start[(int)_STDDEV] = (int)0;
			start[(int)_SUM] = (int)0;
			// Code 33 ('!') enters state 69. The value side of each entry is a state number
			// spelled with whichever constant has that value, so _CCSID here means 69.
			start[(int)_VAR] = (int)_CCSID;
			// '"' (34) enters state 19, the quoted identifier; _MIN is 19.
			start[(int)_VARIANCE] = (int)_MIN;
			// '#' (35), and below '&', '@', '[', '\', ']', '^', '`' and '}', map to state 0, so
			// each becomes a one-character noSym token.
			start[(int)_ACTIVATE] = (int)0;
			// '%' (37) enters state 58, which yields kind 533.
			start[(int)_AFTER] = (int)_BINARY;
			start[(int)_ALIAS] = (int)0;
			// The apostrophe (39) enters state 24, the string literal.
			start[(int)_ALL] = (int)_REGRINTERCEPT;
			// '(' and ')' (40, 41) enter states 48 and 49, giving kinds 517 and 518; '*' and '+'
			// enter states 50 and 53.
			start[(int)_ALLOCATE] = (int)_ASUTIME;
			start[(int)_ALLOW] = (int)_AT;
			start[(int)_ALTER] = (int)_ATTRIBUTES;
			start[(int)_AND] = (int)_AUX;
			// ',' (44) enters state 27 and yields _COMMA. '-' (45) enters state 54, kind 530, once
			// Comment1 has declined it.
			start[(int)_ANYTOKEN] = (int)_REGRSLOPE;
			start[(int)_AS] = (int)_AUXILIARY;
			// '.' (46) enters state 67, which also begins numbers like '.5'.
			start[(int)_ASENSITIVE] = (int)_CASE;
			// '/' (47) enters state 57, kind 532, when Comment0 has found no comment.
			start[(int)_ASSOCIATE] = (int)_BETWEEN;
			// '0' (48) gets state 34, the only number state that can go on to a hex literal; '1'
			// to '9' (49 to 57) below share state 33.
			start[(int)_ASUTIME] = (int)_VARIANCE;
			start[(int)_AT] = (int)_VAR;
			start[(int)_ATTRIBUTES] = (int)_VAR;
			start[(int)_AUDIT] = (int)_VAR;
			start[(int)_AUTHORIZATION] = (int)_VAR;
			start[(int)_AUX] = (int)_VAR;
			start[(int)_AUXILIARY] = (int)_VAR;
			start[(int)_BEFORE] = (int)_VAR;
			start[(int)_BEGIN] = (int)_VAR;
			start[(int)_BETWEEN] = (int)_VAR;
			// ':' (58) goes to state 60 (536), ';' (59) to 47 (508), '<' (60) to 68, '=' (61) to
			// 51 (523), '>' (62) to 70 and '?' (63) to 59 (535).
			start[(int)_BINARY] = (int)_BY;
			start[(int)_BUFFERPOOL] = (int)_ASSOCIATE;
			start[(int)_BY] = (int)_CAST;
			start[(int)_CACHE] = (int)_AUDIT;
			start[(int)_CALL] = (int)_CHAR;
			start[(int)_CALLED] = (int)_BUFFERPOOL;
			start[(int)_CAPTURE] = (int)0;
			start[(int)_CURRENTLCCTYPE] = (int)0;
			start[(int)_CURRENTPATH] = (int)0;
			start[(int)_CURRENTSCHEMA] = (int)0;
			start[(int)_CURRENTSERVER] = (int)0;
			start[(int)_CURRENTTIMESTAMP] = (int)0;
			// Of all the letters, only lowercase e (101) has its own entry, state 35, so that
			// 'end-exec' can be recognised; every other letter falls to the default state 18.
			start[(int)_DATA] = (int)_ACTIVATE;
			// '{' (123) enters state 8, the brace literal, and '|' (124) enters state 55, which
			// needs a second '|'.
			start[(int)_DESCRIPTOR] = (int)8;
			start[(int)_DETERMINISTIC] = (int)_BEFORE;
			start[(int)_DIAGNOSTICS] = (int)0;

		}

/// <summary>
/// Turns an identifier token into a keyword token when its text, lowercased with the invariant
/// culture, matches a case below. Only kind changes; val keeps the original spelling, and an
/// unmatched word keeps kind 4. Because the culture is invariant, 'SELECT', 'Select' and 'select'
/// all give _SELECT whatever the current culture is.
/// </summary>
public override void CheckLiteral(Token t) {
		// A token that is already lowercase yields an equal string, so every spelling of a word
		// reaches the same case.
		string ident = t.val.ToLower(System.Globalization.CultureInfo.InvariantCulture);
		switch (ident) {
		// The case labels contain underscores where the kind names have none, e.g. 'count_big' or
		// 'regr_r2'; a word written without its underscore doesn't match.
		case "avg": t.kind = _AVG; break;
		case "corr": t.kind = _CORR; break;
		case "correlation": t.kind = _CORRELATION; break;
		case "count": t.kind = _COUNT; break;
		case "count_big": t.kind = _COUNTBIG; break;
		case "covar": t.kind = _COVAR; break;
		case "covariance": t.kind = _COVARIANCE; break;
		case "grouping": t.kind = _GROUPING; break;
		case "max": t.kind = _MAX; break;
		case "min": t.kind = _MIN; break;
		case "xmlagg": t.kind = _XMLAGG; break;
		case "regr_avgx": t.kind = _REGRAVGX; break;
		case "regr_avgy": t.kind = _REGRAVGY; break;
		case "regr_count": t.kind = _REGRCOUNT; break;
		case "regr_intercept": t.kind = _REGRINTERCEPT; break;
		case "regr_icpt": t.kind = _REGRICPT; break;
		case "regr_r2": t.kind = _REGRR2; break;
		case "regr_slope": t.kind = _REGRSLOPE; break;
		case "regr_sxx": t.kind = _REGRSXX; break;
		case "regr_sxy": t.kind = _REGRSXY; break;
		case "regr_syy": t.kind = _REGRSYY; break;
		case "stddev": t.kind = _STDDEV; break;
		case "sum": t.kind = _SUM; break;
		case "var": t.kind = _VAR; break;
		case "variance": t.kind = _VARIANCE; break;
		case "activate": t.kind = _ACTIVATE; break;
		case "add": t.kind = _ADD; break;
		case "after": t.kind = _AFTER; break;
		case "alias": t.kind = _ALIAS; break;
		case "all": t.kind = _ALL; break;
		case "allocate": t.kind = _ALLOCATE; break;
		case "allow": t.kind = _ALLOW; break;
		case "alter": t.kind = _ALTER; break;
		case "and": t.kind = _AND; break;
		case "any": t.kind = _ANYTOKEN; break;
		case "as": t.kind = _AS; break;
		case "asensitive": t.kind = _ASENSITIVE; break;
		case "associate": t.kind = _ASSOCIATE; break;
		case "asutime": t.kind = _ASUTIME; break;
		case "at": t.kind = _AT; break;
		case "attributes": t.kind = _ATTRIBUTES; break;
		case "audit": t.kind = _AUDIT; break;
		case "authorization": t.kind = _AUTHORIZATION; break;
		case "aux": t.kind = _AUX; break;
		case "auxiliary": t.kind = _AUXILIARY; break;
		case "before": t.kind = _BEFORE; break;
		case "begin": t.kind = _BEGIN; break;
		case "between": t.kind = _BETWEEN; break;
		case "binary": t.kind = _BINARY; break;
		case "bufferpool": t.kind = _BUFFERPOOL; break;
		case "by": t.kind = _BY; break;
		case "cache": t.kind = _CACHE; break;
		case "call": t.kind = _CALL; break;
		case "called": t.kind = _CALLED; break;
		case "capture": t.kind = _CAPTURE; break;
		case "cardinality": t.kind = _CARDINALITY; break;
		case "cascaded": t.kind = _CASCADED; break;
		case "case": t.kind = _CASE; break;
		case "cast": t.kind = _CAST; break;
		case "ccsid": t.kind = _CCSID; break;
		case "char": t.kind = _CHAR; break;
		case "character": t.kind = _CHARACTER; break;
		case "check": t.kind = _CHECK; break;
		case "close": t.kind = _CLOSE; break;
		case "cluster": t.kind = _CLUSTER; break;
		case "collection": t.kind = _COLLECTION; break;
		case "collid": t.kind = _COLLID; break;
		case "column": t.kind = _COLUMN; break;
		case "comment": t.kind = _COMMENT; break;
		case "commit": t.kind = _COMMIT; break;
		case "concat": t.kind = _CONCAT; break;
		case "condition": t.kind = _CONDITION; break;
		case "connect": t.kind = _CONNECT; break;
		case "connection": t.kind = _CONNECTION; break;
		case "constraint": t.kind = _CONSTRAINT; break;
		case "contains": t.kind = _CONTAINS; break;
		case "continue": t.kind = _CONTINUE; break;
		case "create": t.kind = _CREATE; break;
		case "cross": t.kind = _CROSS; break;
		case "current": t.kind = _CURRENT; break;
		case "current_date": t.kind = _CURRENTDATE; break;
		case "current_lc_ctype": t.kind = _CURRENTLCCTYPE; break;
		case "current_path": t.kind = _CURRENTPATH; break;
		case "current_schema": t.kind = _CURRENTSCHEMA; break;
		case "current_server": t.kind = _CURRENTSERVER; break;
		case "current_time": t.kind = _CURRENTTIME; break;
		case "current_timestamp": t.kind = _CURRENTTIMESTAMP; break;
		case "current_timezone": t.kind = _CURRENTTIMEZONE; break;
		case "current_user": t.kind = _CURRENTUSER; break;
		case "cursor": t.kind = _CURSOR; break;
		case "cycle": t.kind = _CYCLE; break;
		case "data": t.kind = _DATA; break;
		case "database": t.kind = _DATABASE; break;
		case "datapartitionname": t.kind = _DATAPARTITIONNAME; break;
		case "datapartitionnum": t.kind = _DATAPARTITIONNUM; break;
		case "date": t.kind = _DATE; break;
		case "day": t.kind = _DAY; break;
		case "days": t.kind = _DAYS; break;
		case "db2general": t.kind = _DB2GENERAL; break;
		case "db2genrl": t.kind = _DB2GENRL; break;
		case "db2sql": t.kind = _DB2SQL; break;
		case "dbinfo": t.kind = _DBINFO; break;
		case "dbpartitionname": t.kind = _DBPARTITIONNAME; break;
		case "dbpartitionnum": t.kind = _DBPARTITIONNUM; break;
		case "deallocate": t.kind = _DEALLOCATE; break;
		case "declare": t.kind = _DECLARE; break;
		case "default": t.kind = _DEFAULT; break;
		case "defaults": t.kind = _DEFAULTS; break;
		case "definition": t.kind = _DEFINITION; break;
		case "delete": t.kind = _DELETE; break;
		case "dense_rank": t.kind = _DENSERANK1; break;
		case "denserank": t.kind = _DENSERANK2; break;
		case "describe": t.kind = _DESCRIBE; break;
		case "descriptor": t.kind = _DESCRIPTOR; break;
		case "deterministic": t.kind = _DETERMINISTIC; break;
		case "diagnostics": t.kind = _DIAGNOSTICS; break;
		case "disable": t.kind = _DISABLE; break;
		case "disallow": t.kind = _DISALLOW; break;
		case "disconnect": t.kind = _DISCONNECT; break;
		case "distinct": t.kind = _DISTINCT; break;
		case "do": t.kind = _DO; break;
		case "double": t.kind = _DOUBLE; break;
		case "drop": t.kind = _DROP; break;
		case "dssize": t.kind = _DSSIZE; break;
		case "dynamic": t.kind = _DYNAMIC; break;
		case "each": t.kind = _EACH; break;
		case "editproc": t.kind = _EDITPROC; break;
		case "else": t.kind = _ELSE; break;
		case "elseif": t.kind = _ELSEIF; break;
		case "enable": t.kind = _ENABLE; break;
		case "encoding": t.kind = _ENCODING; break;
		case "encryption": t.kind = _ENCRYPTION; break;
		// Only the bare word 'end' arrives here. State 41 returns it as an identifier when no '-'
		// follows.
		case "end": t.kind = _ENDTOKEN; break;
		case "ending": t.kind = _ENDING; break;
		case "erase": t.kind = _ERASE; break;
		case "escape": t.kind = _ESCAPE; break;
		case "every": t.kind = _EVERY; break;
		case "except": t.kind = _EXCEPT; break;
		case "exception": t.kind = _EXCEPTION; break;
		case "excluding": t.kind = _EXCLUDING; break;
		case "exclusive": t.kind = _EXCLUSIVE; break;
		case "execute": t.kind = _EXECUTE; break;
		case "exists": t.kind = _EXISTS; break;
		case "exit": t.kind = _EXIT; break;
		case "explain": t.kind = _EXPLAIN; break;
		case "external": t.kind = _EXTERNAL; break;
		case "extract": t.kind = _EXTRACT; break;
		case "fenced": t.kind = _FENCED; break;
		case "fetch": t.kind = _FETCH; break;
		case "fieldproc": t.kind = _FIELDPROC; break;
		case "file": t.kind = _FILE; break;
		case "final": t.kind = _FINAL; break;
		case "for": t.kind = _FOR; break;
		case "foreign": t.kind = _FOREIGN; break;
		case "free": t.kind = _FREE; break;
		case "from": t.kind = _FROMTOKEN; break;
		case "full": t.kind = _FULL; break;
		case "function": t.kind = _FUNCTION; break;
		case "general": t.kind = _GENERAL; break;
		case "generated": t.kind = _GENERATED; break;
		case "get": t.kind = _GET; break;
		case "global": t.kind = _GLOBAL; break;
		case "go": t.kind = _GO; break;
		case "goto": t.kind = _GOTO; break;
		case "grant": t.kind = _GRANT; break;
		case "graphic": t.kind = _GRAPHIC; break;
		case "group": t.kind = _GROUP; break;
		case "handler": t.kind = _HANDLER; break;
		case "hash": t.kind = _HASH; break;
		case "hashed_value": t.kind = _HASHEDVALUE; break;
		case "having": t.kind = _HAVING; break;
		case "hint": t.kind = _HINT; break;
		case "hold": t.kind = _HOLD; break;
		case "hour": t.kind = _HOUR; break;
		case "hours": t.kind = _HOURS; break;
		case "identity": t.kind = _IDENTITY; break;
		case "if": t.kind = _IFTOKEN; break;
		case "immediate": t.kind = _IMMEDIATE; break;
		case "in": t.kind = _IN; break;
		case "including": t.kind = _INCLUDING; break;
		case "inclusive": t.kind = _INCLUSIVE; break;
		case "increment": t.kind = _INCREMENT; break;
		case "index": t.kind = _INDEX; break;
		case "indicator": t.kind = _INDICATOR; break;
		case "inherit": t.kind = _INHERIT; break;
		case "inner": t.kind = _INNER; break;
		case "inout": t.kind = _INOUT; break;
		case "insensitive": t.kind = _INSENSITIVE; break;
		case "insert": t.kind = _INSERT; break;
		case "integrity": t.kind = _INTEGRITY; break;
		case "intersect": t.kind = _INTERSECT; break;
		case "into": t.kind = _INTO; break;
		case "is": t.kind = _IS; break;
		case "isobid": t.kind = _ISOBID; break;
		case "isolation": t.kind = _ISOLATION; break;
		case "iterate": t.kind = _ITERATE; break;
		case "jar": t.kind = _JAR; break;
		case "java": t.kind = _JAVA; break;
		case "join": t.kind = _JOIN; break;
		case "key": t.kind = _KEY; break;
		case "label": t.kind = _LABEL; break;
		case "language": t.kind = _LANGUAGE; break;
		case "lateral": t.kind = _LATERAL; break;
		case "lc_ctype": t.kind = _LCCTYPE; break;
		case "leave": t.kind = _LEAVE; break;
		case "left": t.kind = _LEFT; break;
		case "like": t.kind = _LIKE; break;
		case "linktype": t.kind = _LINKTYPE; break;
		case "local": t.kind = _LOCAL; break;
		case "localdate": t.kind = _LOCALDATE; break;
		case "locale": t.kind = _LOCALE; break;
		case "localtime": t.kind = _LOCALTIME; break;
		case "localtimestamp": t.kind = _LOCALTIMESTAMP; break;
		case "locator": t.kind = _LOCATOR; break;
		case "locators": t.kind = _LOCATORS; break;
		case "lock": t.kind = _LOCK; break;
		case "lockmax": t.kind = _LOCKMAX; break;
		case "locksize": t.kind = _LOCKSIZE; break;
		case "long": t.kind = _LONG; break;
		case "loop": t.kind = _LOOP; break;
		case "maintained": t.kind = _MAINTAINED; break;
		case "materialized": t.kind = _MATERIALIZED; break;
		case "maxvalue": t.kind = _MAXVALUE; break;
		case "microsecond": t.kind = _MICROSECOND; break;
		case "microseconds": t.kind = _MICROSECONDS; break;
		case "minute": t.kind = _MINUTE; break;
		case "minutes": t.kind = _MINUTES; break;
		case "minvalue": t.kind = _MINVALUE; break;
		case "mode": t.kind = _MODE; break;
		case "modifies": t.kind = _MODIFIES; break;
		case "month": t.kind = _MONTH; break;
		case "months": t.kind = _MONTHS; break;
		case "new": t.kind = _NEW; break;
		case "new_table": t.kind = _NEWTABLE; break;
		case "nextval": t.kind = _NEXTVAL; break;
		case "no": t.kind = _NO; break;
		case "nocache": t.kind = _NOCACHE; break;
		case "nocycle": t.kind = _NOCYCLE; break;
		case "nodename": t.kind = _NODENAME; break;
		case "nodenumber": t.kind = _NODENUMBER; break;
		case "nomaxvalue": t.kind = _NOMAXVALUE; break;
		case "nominvalue": t.kind = _NOMINVALUE; break;
		case "none": t.kind = _NONE; break;
		case "noorder": t.kind = _NOORDER; break;
		case "normalized": t.kind = _NORMALIZED; break;
		case "not": t.kind = _NOT; break;
		case "null": t.kind = _NULL; break;
		case "nulls": t.kind = _NULLS; break;
		case "numparts": t.kind = _NUMPARTS; break;
		case "obid": t.kind = _OBID; break;
		case "of": t.kind = _OF; break;
		case "old": t.kind = _OLD; break;
		case "old_table": t.kind = _OLDTABLE; break;
		case "on": t.kind = _ON; break;
		case "open": t.kind = _OPEN; break;
		case "optimization": t.kind = _OPTIMIZATION; break;
		case "optimize": t.kind = _OPTIMIZE; break;
		case "option": t.kind = _OPTION; break;
		case "or": t.kind = _OR; break;
		case "order": t.kind = _ORDER; break;
		case "out": t.kind = _OUT; break;
		case "outer": t.kind = _OUTER; break;
		case "over": t.kind = _OVER; break;
		case "overriding": t.kind = _OVERRIDING; break;
		case "package": t.kind = _PACKAGE; break;
		case "padded": t.kind = _PADDED; break;
		case "pagesize": t.kind = _PAGESIZE; break;
		case "parameter": t.kind = _PARAMETER; break;
		case "part": t.kind = _PART; break;
		case "partition": t.kind = _PARTITION; break;
		case "partitioned": t.kind = _PARTITIONED; break;
		case "partitioning": t.kind = _PARTITIONING; break;
		case "partitions": t.kind = _PARTITIONS; break;
		case "password": t.kind = _PASSWORD; break;
		case "path": t.kind = _PATH; break;
		case "piecesize": t.kind = _PIECESIZE; break;
		case "plan": t.kind = _PLAN; break;
		case "position": t.kind = _POSITION; break;
		case "precision": t.kind = _PRECISION; break;
		case "prepare": t.kind = _PREPARE; break;
		case "prevval": t.kind = _PREVVAL; break;
		case "primary": t.kind = _PRIMARY; break;
		case "priqty": t.kind = _PRIQTY; break;
		case "privileges": t.kind = _PRIVILEGES; break;
		case "procedure": t.kind = _PROCEDURE; break;
		case "program": t.kind = _PROGRAM; break;
		case "psid": t.kind = _PSID; break;
		case "query": t.kind = _QUERY; break;
		case "queryno": t.kind = _QUERYNO; break;
		case "range": t.kind = _RANGE; break;
		case "rank": t.kind = _RANK; break;
		case "read": t.kind = _READ; break;
		case "reads": t.kind = _READS; break;
		case "recovery": t.kind = _RECOVERY; break;
		case "references": t.kind = _REFERENCES; break;
		case "referencing": t.kind = _REFERENCING; break;
		case "refresh": t.kind = _REFRESH; break;
		case "release": t.kind = _RELEASE; break;
		case "rename": t.kind = _RENAME; break;
		case "repeat": t.kind = _REPEAT; break;
		case "reset": t.kind = _RESET; break;
		case "resignal": t.kind = _RESIGNAL; break;
		case "restart": t.kind = _RESTART; break;
		case "restrict": t.kind = _RESTRICT; break;
		case "result": t.kind = _RESULT; break;
		case "result_set_locator": t.kind = _RESULTSETLOCATOR; break;
		case "return": t.kind = _RETURN; break;
		case "returns": t.kind = _RETURNS; break;
		case "revoke": t.kind = _REVOKE; break;
		case "right": t.kind = _RIGHT; break;
		case "rollback": t.kind = _ROLLBACK; break;
		case "routine": t.kind = _ROUTINE; break;
		case "row": t.kind = _ROW; break;
		case "row_number": t.kind = _ROWNUMBER1; break;
		case "rownumber": t.kind = _ROWNUMBER2; break;
		case "rows": t.kind = _ROWS; break;
		case "rowset": t.kind = _ROWSET; break;
		case "rrn": t.kind = _RRN; break;
		case "run": t.kind = _RUN; break;
		case "savepoint": t.kind = _SAVEPOINT; break;
		case "schema": t.kind = _SCHEMA; break;
		case "scratchpad": t.kind = _SCRATCHPAD; break;
		case "scroll": t.kind = _SCROLL; break;
		case "search": t.kind = _SEARCH; break;
		case "second": t.kind = _SECOND; break;
		case "seconds": t.kind = _SECONDS; break;
		case "secqty": t.kind = _SECQTY; break;
		case "security": t.kind = _SECURITY; break;
		case "select": t.kind = _SELECT; break;
		case "sensitive": t.kind = _SENSITIVE; break;
		case "sequence": t.kind = _SEQUENCE; break;
		case "session": t.kind = _SESSION; break;
		case "session_user": t.kind = _SESSIONUSER; break;
		case "set": t.kind = _SET; break;
		case "signal": t.kind = _SIGNAL; break;
		case "simple": t.kind = _SIMPLE; break;
		case "some": t.kind = _SOME; break;
		case "source": t.kind = _SOURCE; break;
		case "specific": t.kind = _SPECIFIC; break;
		case "sql": t.kind = _SQL; break;
		case "sqlid": t.kind = _SQLID; break;
		case "stacked": t.kind = _STACKED; break;
		case "standard": t.kind = _STANDARD; break;
		case "start": t.kind = _START; break;
		case "starting": t.kind = _STARTING; break;
		case "statement": t.kind = _STATEMENT; break;
		case "static": t.kind = _STATIC; break;
		case "stay": t.kind = _STAY; break;
		case "stogroup": t.kind = _STOGROUP; break;
		case "stores": t.kind = _STORES; break;
		case "style": t.kind = _STYLE; break;
		case "substring": t.kind = _SUBSTRING; break;
		case "summary": t.kind = _SUMMARY; break;
		case "synonym": t.kind = _SYNONYM; break;
		case "system": t.kind = _SYSTEM; break;
		case "system_user": t.kind = _SYSTEMUSER; break;
		case "table": t.kind = _TABLE; break;
		case "tablespace": t.kind = _TABLESPACE; break;
		case "then": t.kind = _THEN; break;
		case "time": t.kind = _TIME; break;
		case "timestamp": t.kind = _TIMESTAMP; break;
		case "to": t.kind = _TOTOKEN; break;
		case "transaction": t.kind = _TRANSACTION; break;
		case "trigger": t.kind = _TRIGGER; break;
		case "trim": t.kind = _TRIM; break;
		case "type": t.kind = _TYPE; break;
		case "undo": t.kind = _UNDO; break;
		case "union": t.kind = _UNION; break;
		case "unique": t.kind = _UNIQUE; break;
		case "until": t.kind = _UNTIL; break;
		case "update": t.kind = _UPDATE; break;
		case "usage": t.kind = _USAGE; break;
		case "user": t.kind = _USER; break;
		case "using": t.kind = _USING; break;
		case "validproc": t.kind = _VALIDPROC; break;
		case "value": t.kind = _VALUE; break;
		case "values": t.kind = _VALUES; break;
		case "variable": t.kind = _VARIABLE; break;
		case "variant": t.kind = _VARIANT; break;
		case "vcat": t.kind = _VCAT; break;
		case "version": t.kind = _VERSION; break;
		case "view": t.kind = _VIEW; break;
		case "volatile": t.kind = _VOLATILE; break;
		case "volumes": t.kind = _VOLUMES; break;
		case "when": t.kind = _WHEN; break;
		case "whenever": t.kind = _WHENEVER; break;
		case "where": t.kind = _WHERE; break;
		case "while": t.kind = _WHILE; break;
		case "with": t.kind = _WITH; break;
		case "without": t.kind = _WITHOUT; break;
		case "wlm": t.kind = _WLM; break;
		case "write": t.kind = _WRITE; break;
		case "xmlelement": t.kind = _XMLELEMENT; break;
		case "year": t.kind = _YEAR; break;
		case "years": t.kind = _YEARS; break;
		case "abs": t.kind = _ABS; break;
		case "are": t.kind = _ARE; break;
		case "array": t.kind = _ARRAY; break;
		case "asymmetric": t.kind = _ASYMMETRIC; break;
		case "atomic": t.kind = _ATOMIC; break;
		case "bigint": t.kind = _BIGINT; break;
		case "blob": t.kind = _BLOB; break;
		case "boolean": t.kind = _BOOLEAN; break;
		case "both": t.kind = _BOTH; break;
		case "ceil": t.kind = _CEIL; break;
		case "ceiling": t.kind = _CEILING; break;
		case "char_length": t.kind = _CHARLENGTH; break;
		case "character_length": t.kind = _CHARACTERLENGTH; break;
		case "clob": t.kind = _CLOB; break;
		case "coalesce": t.kind = _COALESCE; break;
		case "collate": t.kind = _COLLATE; break;
		case "collect": t.kind = _COLLECT; break;
		case "convert": t.kind = _CONVERT; break;
		case "corresponding": t.kind = _CORRESPONDING; break;
		case "covar_pop": t.kind = _COVARPOP; break;
		case "covar_samp": t.kind = _COVARSAMP; break;
		case "cube": t.kind = _CUBE; break;
		case "cume_dist": t.kind = _CUMEDIST; break;
		case "current_default_transform_group": t.kind = _CURRENTDEFAULTTRANSFORMGROUP; break;
		case "current_role": t.kind = _CURRENTROLE; break;
		case "current_transform_group_for_type": t.kind = _CURRENTTRANSFORMGROUPFORTYPE; break;
		case "dec": t.kind = _DEC; break;
		case "decimal": t.kind = _DECIMAL; break;
		case "deref": t.kind = _DEREF; break;
		case "element": t.kind = _ELEMENT; break;
		case "exec": t.kind = _EXEC; break;
		case "exp": t.kind = _EXP; break;
		case "false": t.kind = _FALSE; break;
		case "filter": t.kind = _FILTER; break;
		case "float": t.kind = _FLOAT; break;
		case "floor": t.kind = _FLOOR; break;
		case "fusion": t.kind = _FUSION; break;
		case "int": t.kind = _INT; break;
		case "integer": t.kind = _INTEGERTOKEN; break;
		case "intersection": t.kind = _INTERSECTION; break;
		case "interval": t.kind = _INTERVAL; break;
		case "large": t.kind = _LARGE; break;
		case "leading": t.kind = _LEADING; break;
		case "ln": t.kind = _LN; break;
		case "lower": t.kind = _LOWER; break;
		case "match": t.kind = _MATCH; break;
		case "member": t.kind = _MEMBER; break;
		case "merge": t.kind = _MERGE; break;
		case "method": t.kind = _METHOD; break;
		case "mod": t.kind = _MOD; break;
		case "module": t.kind = _MODULE; break;
		case "multiset": t.kind = _MULTISET; break;
		case "national": t.kind = _NATIONAL; break;
		case "natural": t.kind = _NATURAL; break;
		case "nchar": t.kind = _NCHAR; break;
		case "nclob": t.kind = _NCLOB; break;
		case "normalize": t.kind = _NORMALIZE; break;
		case "nullif": t.kind = _NULLIF; break;
		case "numeric": t.kind = _NUMERIC; break;
		case "octet_length": t.kind = _OCTETLENGTH; break;
		case "only": t.kind = _ONLY; break;
		case "overlaps": t.kind = _OVERLAPS; break;
		case "overlay": t.kind = _OVERLAY; break;
		case "percent_rank": t.kind = _PERCENTRANK; break;
		case "percentile_cont": t.kind = _PERCENTILECONT; break;
		case "percentile_disc": t.kind = _PERCENTILEDISC; break;
		case "power": t.kind = _POWER; break;
		case "real": t.kind = _REALTOKEN; break;
		case "recursive": t.kind = _RECURSIVE; break;
		case "ref": t.kind = _REF; break;
		case "rollup": t.kind = _ROLLUP; break;
		case "scope": t.kind = _SCOPE; break;
		case "similar": t.kind = _SIMILAR; break;
		case "smallint": t.kind = _SMALLINT; break;
		case "specifictype": t.kind = _SPECIFICTYPE; break;
		case "sqlexception": t.kind = _SQLEXCEPTION; break;
		case "sqlstate": t.kind = _SQLSTATE; break;
		case "sqlwarning": t.kind = _SQLWARNING; break;
		case "sqrt": t.kind = _SQRT; break;
		case "stddev_pop": t.kind = _STDDEVPOP; break;
		case "stddev_samp": t.kind = _STDDEVSAMP; break;
		case "submultiset": t.kind = _SUBMULTISET; break;
		case "symmetric": t.kind = _SYMMETRIC; break;
		case "tablesample": t.kind = _TABLESAMPLE; break;
		case "timezone_hour": t.kind = _TIMEZONEHOUR; break;
		case "timezone_minute": t.kind = _TIMEZONEMINUTE; break;
		case "trailing": t.kind = _TRAILING; break;
		case "translate": t.kind = _TRANSLATE; break;
		case "translation": t.kind = _TRANSLATION; break;
		case "treat": t.kind = _TREAT; break;
		case "true": t.kind = _TRUE; break;
		case "uescape": t.kind = _UESCAPE; break;
		case "unknown": t.kind = _UNKNOWN; break;
		case "unnest": t.kind = _UNNEST; break;
		case "upper": t.kind = _UPPER; break;
		case "var_pop": t.kind = _VARPOP; break;
		case "var_samp": t.kind = _VARSAMP; break;
		case "varchar": t.kind = _VARCHAR; break;
		case "varying": t.kind = _VARYING; break;
		case "width_bucket": t.kind = _WIDTHBUCKET; break;
		case "window": t.kind = _WINDOW; break;
		case "within": t.kind = _WITHIN; break;
		// The words from here on have no named constant, so their kinds are written as numbers.
		case "rr": t.kind = 509; break;
		case "rs": t.kind = 510; break;
		case "cs": t.kind = 511; break;
		case "ur": t.kind = 512; break;
		case "use": t.kind = 513; break;
		case "keep": t.kind = 514; break;
		case "share": t.kind = 515; break;
		case "locks": t.kind = 516; break;
		case "asc": t.kind = 519; break;
		case "desc": t.kind = 520; break;
		case "first": t.kind = 521; break;
		case "federated": t.kind = 525; break;
		case "sqlcode": t.kind = 526; break;
		case "bernoulli": t.kind = 527; break;
		case "repeatable": t.kind = 528; break;
		// '~' arrives here because code 126 is an identifier character with no start entry. A lone
		// '~' is scanned as the identifier '~' and given kind 534, while '~' followed by letters
		// stays an ordinary identifier.
		case "~": t.kind = 534; break;
		case "bit": t.kind = 537; break;
		case "zone": t.kind = 538; break;
		case "server": t.kind = 539; break;

		// Any other word, including one containing digits, '$' or non-ASCII characters, stays kind
		// 4.
		default: break;
		}
}

		//-----------------------------------------------------
		public override Token NextToken() {
			// Whitespace is skipped only when AllowSpaces is set; otherwise codes 1 to 32 reach
			// the start table and each one becomes a noSym token.
			while (ch != EOF && AllowSpaces && ignore[ch])
				NextCh();
			if (AllowComments && ((ch == 47) && Comment0() || (ch == 45) && Comment1())) 
				return NextToken();
			StringBuilder buf = new StringBuilder();
			Token t = new Token();
			// The position is recorded before the first character is consumed, and the column is
			// 1-based: pos 14 with lineStart 10 gives column 5.
			t.pos.pos = pos; t.pos.col = pos - this.lineStart + 1; t.pos.line = this.line; 
			// At end of input the state is -1. Otherwise the first character's start entry chooses
			// the branch, e.g. '0' gives 34, 'e' gives 35 and 'X' the default 18.
			int state = ch == EOF ? -1 : (int)start[ch];
			// The first character is always appended and consumed, so even a noSym token moves the
			// reader forward by one character.
			buf.Append(valCh); 
			NextCh();
			switch (state) {
			case -1: { t.kind = eofSym; break; } // NextCh already done
			case 0: {t.kind = noSym; break;} // NextCh already done
			// Reached from state 67 once a digit follows '.'. Further digits stay here, a
			// lowercase e moves to exponent states 2 to 4, and anything else ends a real, e.g.
			// '.25' is kind 2.
			case 1:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 1;}
				else if (ch == 101) {buf.Append(valCh); NextCh(); goto case 2;}
				else {t.kind = 2; break;}
			// A digit or a single sign must follow the e, so '.5e' or '.5e+' ends as noSym
			// carrying that text.
			case 2:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 4;}
				else if (ch == 43 || ch == 45) {buf.Append(valCh); NextCh(); goto case 3;}
				else {t.kind = noSym; break;}
			case 3:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 4;}
				else {t.kind = noSym; break;}
			case 4:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 4;}
				else {t.kind = 2; break;}
			// Exponent of a number with no point, entered from 33 or 34 on e: '3e7' runs 33, 5, 7
			// and '3e-7' runs 33, 5, 6, 7, both ending as kind 2.
			case 5:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 7;}
				else if (ch == 43 || ch == 45) {buf.Append(valCh); NextCh(); goto case 6;}
				else {t.kind = noSym; break;}
			case 6:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 7;}
				else {t.kind = noSym; break;}
			case 7:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 7;}
				else {t.kind = 2; break;}
			// '{' opens the brace literal. At most one whitespace character (tab, line feed,
			// carriage return or space) may follow, then a lowercase d or t. States 9 and 11 don't
			// loop, so two spaces in a row end the token as noSym.
			case 8:
				if (ch >= 9 && ch <= 10 || ch == 13 || ch == 32) {buf.Append(valCh); NextCh(); goto case 9;}
				else if (ch == 116) {buf.Append(valCh); NextCh(); goto case 36;}
				else if (ch == 100) {buf.Append(valCh); NextCh(); goto case 10;}
				else {t.kind = noSym; break;}
			case 9:
				if (ch == 116) {buf.Append(valCh); NextCh(); goto case 36;}
				else if (ch == 100) {buf.Append(valCh); NextCh(); goto case 10;}
				else {t.kind = noSym; break;}
			// Reached after 'd', or after 'ts' by way of state 36: one optional whitespace
			// character, then the opening quote, which may be preceded by an n.
			case 10:
				if (ch >= 9 && ch <= 10 || ch == 13 || ch == 32) {buf.Append(valCh); NextCh(); goto case 11;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 13;}
				else if (ch == 110) {buf.Append(valCh); NextCh(); goto case 12;}
				else {t.kind = noSym; break;}
			case 11:
				if (ch == 39) {buf.Append(valCh); NextCh(); goto case 13;}
				else if (ch == 110) {buf.Append(valCh); NextCh(); goto case 12;}
				else {t.kind = noSym; break;}
			case 12:
				if (ch == 39) {buf.Append(valCh); NextCh(); goto case 13;}
				else {t.kind = noSym; break;}
			// Body of the quoted value: every character except the apostrophe is taken, and
			// reaching end of input here gives noSym.
			case 13:
				if (ch != 39 && ch != EOF) {buf.Append(valCh); NextCh(); goto case 13;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 14;}
				else {t.kind = noSym; break;}
			// After a closing quote, '}' ends the literal, optionally after one whitespace
			// character. A quote straight away is a doubled quote that continues the value through
			// state 16, so 'a''b' stays inside one literal.
			case 14:
				if (ch >= 9 && ch <= 10 || ch == 13 || ch == 32) {buf.Append(valCh); NextCh(); goto case 15;}
				else if (ch == 125) {buf.Append(valCh); NextCh(); goto case 17;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 16;}
				else {t.kind = noSym; break;}
			case 15:
				if (ch == 125) {buf.Append(valCh); NextCh(); goto case 17;}
				else {t.kind = noSym; break;}
			case 16:
				if (ch != 39 && ch != EOF) {buf.Append(valCh); NextCh(); goto case 16;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 14;}
				else {t.kind = noSym; break;}
			// The token text is the whole form from '{' to '}'. For example, {t 'x'} runs 8, 36,
			// 11, 13, 14, 17.
			case 17:
				{t.kind = 3; break;}
			// Identifier body: code 0, '$', digits, A-Z, '_', a-z and every code from 126 up. The
			// word ends at the first other character and goes to CheckLiteral. It returns at once
			// because val is already set, which skips the shared assignment after the switch.
			case 18:
				if (ch == 0 || ch == 36 || ch >= 48 && ch <= 57 || ch >= 65 && ch <= 90 || ch == 95 || ch >= 97 && ch <= 122 || ch >= 126) {buf.Append(valCh); NextCh(); goto case 18;}
				else {t.kind = 4; t.val = buf.ToString(); CheckLiteral(t); return t;}
			// Double-quoted identifier: anything but '"' is taken, and end of input before the
			// closing quote gives noSym.
			case 19:
				if (ch != 34 && ch != EOF) {buf.Append(valCh); NextCh(); goto case 19;}
				else if (ch == 34) {buf.Append(valCh); NextCh(); goto case 20;}
				else {t.kind = noSym; break;}
			// A '"' straight after the closing quote is an escaped quote and scanning continues in
			// 21. So "a""b" is one kind-5 token whose text keeps all its quotes.
			case 20:
				if (ch == 34) {buf.Append(valCh); NextCh(); goto case 21;}
				else {t.kind = 5; break;}
			case 21:
				if (ch != 34 && ch != EOF) {buf.Append(valCh); NextCh(); goto case 21;}
				else if (ch == 34) {buf.Append(valCh); NextCh(); goto case 20;}
				else {t.kind = noSym; break;}
			// After '0x' at least one digit or lowercase a-f is required. '0xFF' ends at '0x' as
			// noSym, and 'FF' is then scanned as a separate identifier.
			case 22:
				if (ch >= 48 && ch <= 57 || ch >= 97 && ch <= 102) {buf.Append(valCh); NextCh(); goto case 23;}
				else {t.kind = noSym; break;}
			case 23:
				if (ch >= 48 && ch <= 57 || ch >= 97 && ch <= 102) {buf.Append(valCh); NextCh(); goto case 23;}
				else {t.kind = 6; break;}
			// String literal body, like 19 but for apostrophes. States 25 and 26 treat '' as an
			// embedded quote, so 'it''s' is one kind-7 token.
			case 24:
				if (ch != 39 && ch != EOF) {buf.Append(valCh); NextCh(); goto case 24;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 25;}
				else {t.kind = noSym; break;}
			case 25:
				if (ch == 39) {buf.Append(valCh); NextCh(); goto case 26;}
				else {t.kind = 7; break;}
			case 26:
				if (ch != 39 && ch != EOF) {buf.Append(valCh); NextCh(); goto case 26;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 25;}
				else {t.kind = noSym; break;}
			case 27:
				{t.kind = _COMMA; break;}
			// States 28 to 32 accept exactly 'exec' after 'end-'. Anything else ends as noSym with
			// the text read so far, e.g. 'end-x' gives 'end-'.
			case 28:
				if (ch == 101) {buf.Append(valCh); NextCh(); goto case 29;}
				else {t.kind = noSym; break;}
			case 29:
				if (ch == 120) {buf.Append(valCh); NextCh(); goto case 30;}
				else {t.kind = noSym; break;}
			case 30:
				if (ch == 101) {buf.Append(valCh); NextCh(); goto case 31;}
				else {t.kind = noSym; break;}
			case 31:
				if (ch == 99) {buf.Append(valCh); NextCh(); goto case 32;}
				else {t.kind = noSym; break;}
			case 32:
				{t.kind = _ENDEXEC; break;}
			// Integer begun with 1-9: digits loop, '.' moves to the fraction states, a lowercase e
			// to the exponent states, and anything else ends kind 1. No numeric value is computed,
			// so a digit string of any length is accepted.
			case 33:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 33;}
				else if (ch == 46) {buf.Append(valCh); NextCh(); goto case 37;}
				else if (ch == 101) {buf.Append(valCh); NextCh(); goto case 5;}
				else {t.kind = 1; break;}
			// Same as 33 except that an x moves to the hex states. So '0x1f' is hex, while '10x'
			// is integer 10 followed by the identifier x, because state 33 has no x branch.
			case 34:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 33;}
				else if (ch == 46) {buf.Append(valCh); NextCh(); goto case 37;}
				else if (ch == 101) {buf.Append(valCh); NextCh(); goto case 5;}
				else if (ch == 120) {buf.Append(valCh); NextCh(); goto case 22;}
				else {t.kind = 1; break;}
			// A word starting with lowercase e gets its own states so that 'end-exec' can be seen.
			// Until it spells 'en' it continues as an ordinary identifier in 18; the first test
			// leaves out n (110), so the two branches don't overlap.
			case 35:
				if (ch == 0 || ch == 36 || ch >= 48 && ch <= 57 || ch >= 65 && ch <= 90 || ch == 95 || ch >= 97 && ch <= 109 || ch >= 111 && ch <= 122 || ch >= 126) {buf.Append(valCh); NextCh(); goto case 18;}
				else if (ch == 110) {buf.Append(valCh); NextCh(); goto case 38;}
				else {t.kind = 4; t.val = buf.ToString(); CheckLiteral(t); return t;}
			// After 't': s leads to the 'ts' form through state 10, while whitespace, a quote or n
			// go straight on, as they do after 'd'.
			case 36:
				if (ch >= 9 && ch <= 10 || ch == 13 || ch == 32) {buf.Append(valCh); NextCh(); goto case 11;}
				else if (ch == 115) {buf.Append(valCh); NextCh(); goto case 10;}
				else if (ch == 39) {buf.Append(valCh); NextCh(); goto case 13;}
				else if (ch == 110) {buf.Append(valCh); NextCh(); goto case 12;}
				else {t.kind = noSym; break;}
			// After digits and '.': a digit begins the fraction, e begins an exponent, and
			// anything else ends a real with a trailing point, e.g. '12.' is kind 2.
			case 37:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 39;}
				else if (ch == 101) {buf.Append(valCh); NextCh(); goto case 40;}
				else {t.kind = 2; break;}
			// 'en' so far; only d moves on toward 'end-exec', and other identifier characters fall
			// back to state 18.
			case 38:
				if (ch == 0 || ch == 36 || ch >= 48 && ch <= 57 || ch >= 65 && ch <= 90 || ch == 95 || ch >= 97 && ch <= 99 || ch >= 101 && ch <= 122 || ch >= 126) {buf.Append(valCh); NextCh(); goto case 18;}
				else if (ch == 100) {buf.Append(valCh); NextCh(); goto case 41;}
				else {t.kind = 4; t.val = buf.ToString(); CheckLiteral(t); return t;}
			case 39:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 39;}
				else if (ch == 101) {buf.Append(valCh); NextCh(); goto case 42;}
				else {t.kind = 2; break;}
			case 40:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 43;}
				else if (ch == 43 || ch == 45) {buf.Append(valCh); NextCh(); goto case 44;}
				else {t.kind = noSym; break;}
			// 'end' so far. More identifier characters continue the word, '-' commits to
			// 'end-exec', and otherwise 'end' is returned for CheckLiteral to turn into _ENDTOKEN.
			// A '-' taken here is never given back, so 'end-1' scans as noSym 'end-'.
			case 41:
				if (ch == 0 || ch == 36 || ch >= 48 && ch <= 57 || ch >= 65 && ch <= 90 || ch == 95 || ch >= 97 && ch <= 122 || ch >= 126) {buf.Append(valCh); NextCh(); goto case 18;}
				else if (ch == 45) {buf.Append(valCh); NextCh(); goto case 28;}
				else {t.kind = 4; t.val = buf.ToString(); CheckLiteral(t); return t;}
			// Exponent after a fraction: '1.5e-3' runs 33, 37, 39, 42, 46, 45 and ends as kind 2.
			case 42:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 45;}
				else if (ch == 43 || ch == 45) {buf.Append(valCh); NextCh(); goto case 46;}
				else {t.kind = noSym; break;}
			case 43:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 43;}
				else {t.kind = 2; break;}
			case 44:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 43;}
				else {t.kind = noSym; break;}
			case 45:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 45;}
				else {t.kind = 2; break;}
			case 46:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 45;}
				else {t.kind = noSym; break;}
			// States 47 to 66, apart from 55, each close a punctuation or operator token without
			// reading further; ';' gives 508 here.
			case 47:
				{t.kind = 508; break;}
			case 48:
				{t.kind = 517; break;}
			case 49:
				{t.kind = 518; break;}
			case 50:
				{t.kind = 522; break;}
			case 51:
				{t.kind = 523; break;}
			case 52:
				{t.kind = 524; break;}
			case 53:
				{t.kind = 529; break;}
			// '-' reaches this state only when comments are off or the next character isn't
			// another '-'.
			case 54:
				{t.kind = 530; break;}
			// '|' must be doubled: '||' gives 531, and a single '|' is noSym.
			case 55:
				if (ch == 124) {buf.Append(valCh); NextCh(); goto case 56;}
				else {t.kind = noSym; break;}
			case 56:
				{t.kind = 531; break;}
			case 57:
				{t.kind = 532; break;}
			case 58:
				{t.kind = 533; break;}
			case 59:
				{t.kind = 535; break;}
			case 60:
				{t.kind = 536; break;}
			case 61:
				{t.kind = 540; break;}
			case 62:
				{t.kind = 541; break;}
			case 63:
				{t.kind = 542; break;}
			case 64:
				{t.kind = 543; break;}
			case 65:
				{t.kind = 545; break;}
			case 66:
				{t.kind = 546; break;}
			// After '.': a digit continues as a real such as '.5', '*' gives 524, and otherwise
			// the lone dot is kind 8.
			case 67:
				if (ch >= 48 && ch <= 57) {buf.Append(valCh); NextCh(); goto case 1;}
				else if (ch == 42) {buf.Append(valCh); NextCh(); goto case 52;}
				else {t.kind = 8; break;}
			// '<' followed by '>' gives 540, followed by '=' gives 542, and alone gives 544. Only
			// two characters are examined, so '<=>' scans as '<=' then '>'.
			case 68:
				if (ch == 62) {buf.Append(valCh); NextCh(); goto case 61;}
				else if (ch == 61) {buf.Append(valCh); NextCh(); goto case 63;}
				else {t.kind = 544; break;}
			// '!' is accepted only in '!=' (541), '!>' (543) or '!<' (546); on its own it is
			// noSym.
			case 69:
				if (ch == 61) {buf.Append(valCh); NextCh(); goto case 62;}
				else if (ch == 62) {buf.Append(valCh); NextCh(); goto case 64;}
				else if (ch == 60) {buf.Append(valCh); NextCh(); goto case 66;}
				else {t.kind = noSym; break;}
			// '>=' gives 545 and a lone '>' gives 547.
			case 70:
				if (ch == 61) {buf.Append(valCh); NextCh(); goto case 65;}
				else {t.kind = 547; break;}

			}
			// Every path that breaks out of the switch stores its consumed text here, so noSym
			// tokens also carry what was read.
			t.val = buf.ToString();
			return t;
		}

		protected bool Comment0() {
			// Saves everything NextCh can change, so the one-character peek can be undone.
			int level = 1, pos0 = pos, line0 = line, lineStart0 = lineStart;
			int oldPos = fBuffer.Pos;
			int tempCh = ch;
			char tempValCh = valCh;
			NextCh();
			if (ch == 42) {
				NextCh();
				for(;;) {
					if (ch == 42) {
						NextCh();
						if (ch == 47) {
							level--;
							if (level == 0) { oldEols = line - line0; NextCh(); return true; }
							NextCh();
						}
					}
					else if (ch == EOF) return false;
					else NextCh();
				}
			}
			// If the peeked character is a carriage return, line is moved back by one and
			// lineStart restored, so the undone peek leaves the line bookkeeping as it was before.
			if (ch == 13) {
				line--;
				lineStart = lineStart0;
			}
			// Rewinding fBuffer.Pos, pos, ch and valCh makes the '/' the current character again.
			pos = pos0; fBuffer.Pos = oldPos; ch = tempCh; valCh = tempValCh;
			return false;
		}

		/// <summary>
		/// Same scheme for '--' comments: after a confirmed second '-', everything is skipped up to
		/// and including the next carriage return (13). A line feed alone doesn't end the comment,
		/// so in text that uses only line feeds it runs on until a 13 or end of input. End of input
		/// returns false without restoring, and NextToken then gives the end-of-file token.
		/// </summary>
		protected bool Comment1() {
			int level = 1, pos0 = pos, line0 = line, lineStart0 = lineStart;
			int oldPos = fBuffer.Pos;
			int tempCh = ch;
			char tempValCh = valCh;
			NextCh();
			if (ch == 45) {
				NextCh();
				for(;;) {
					// A carriage return ends the comment; oldEols is set as in Comment0, and
					// NextCh moves to the character after it.
					if (ch == 13) {
						level--;
						if (level == 0) { oldEols = line - line0; NextCh(); return true; }
						NextCh();
					}
					else if (ch == EOF) return false;
					else NextCh();
				}
			}
			// Undoes the line bookkeeping of the peek exactly as Comment0 does, before the '-' is
			// made current again for state 54.
			if (ch == 13) {
				line--;
				lineStart = lineStart0;
			}
			pos = pos0; fBuffer.Pos = oldPos; ch = tempCh; valCh = tempValCh;
			return false;
		}
	} // end Scanner
}
