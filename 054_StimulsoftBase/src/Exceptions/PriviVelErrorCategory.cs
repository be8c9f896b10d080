namespace Stimulsoft.Base.Exceptions
{
	/// <summary>
	/// Order defines the underlying integer values (Authorization = 0 ... Unknown = 15); inserting
	/// a member shifts every later value, which matters for anything that stores or compares them
	/// numerically.
	/// </summary>
	public enum PriviVelErrorCategory
	{
        Authorization,      // The login / password / role is incorrect, or the IP / host is unauthorized.
        Connectivity,       // Network/TCP/TLS/server unavailable, VPN/firewall, DNS restrictions.
        Timeout,            // Command / transaction / connection timeout
        Syntax,             // SQL syntax error (SQLSTATE 42601, SQL Server Msg 102).
        ObjectNotFound,     // The table/schema/database/object was not found or the name is case-sensitive: 42P01, Invalid object name.
        PermissionDenied,   // SELECT/DDL/DML denied, badly scoped.
        ConstraintViolation,// Unique/FK/NOT NULL/CHECK violation: 23xxx, 2601/2627
        TypeMismatch,       // Type/parameter mismatch: 42804, conversion errors.
        Deadlock,
        TransactionAborted, // SQLSTATE 40001, 40P01.
        ResourceExhausted,  // Out of connections/memory/resources: 53100, 53200, 53300, SQL Server 1204/1205 (maybe categorized in other).
        Throttled,
        ServerError,
        ClientError,        // Incorrect client usage or configuration (including non-database exceptions).
        Canceled,           // explicit commands/transactions cancel
        Unknown,
    }
}
