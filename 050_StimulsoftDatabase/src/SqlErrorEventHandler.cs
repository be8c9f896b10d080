/*
 * Callback signature that reports a SQL error with the SQL text, message, failing token and its
 * position.
 */
namespace Stimulsoft.Database;

public delegate void SqlErrorEvenHandler(
	object? Sender,
	string ASql,
	string AError,
	string AErrToken,
	Pos AErrTokenPos);
