/*
 * Holds the settings of a SQL Server connection as typed properties for a property grid and keeps
 * a matching keyword list in a StiConnectionStringBuilder. Each setter first writes or drops its
 * keyword in that list and then stores the value in its field. Getters return the field, while
 * ToString returns only keywords some setter has written. Every bool and int setter adds its
 * keyword on each set. Most text setters drop theirs when given empty text. IntegratedSecurity
 * also rewrites the User ID and Password entries, so the order in which these three are set
 * changes the result.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Database.Connection
{
	public class StiSqlConnectionString : System.ICloneable
	{
		#region Enums
		/// <summary>
		/// Each member's name is the text written after Network Library= in the string, for example
		/// dbmssocn for the member described as TCP/IP. The none member is never written, because
		/// the setter drops the keyword for it.
		/// </summary>
		public enum NetworkLibraryEnum
		{
			[Description("None")]
			none = 0,
			[Description("Named Pipes(DBNMPNTW)")]
			dbnmpntw,
			[Description("Shared Memory(DBMSLPCN)")]
			dbmslpcn,
			[Description("TCP/IP(DBNSSOCN)")]
			dbmssocn,
			[Description("VIA(DBNSGNET)")]
			dbmsgnet
		}
		#endregion

		#region Private Fields
		/// <summary>
		/// Starts empty because the field initialisers below do not go through the setters, so a
		/// new object's ToString returns an empty string until a property is set.
		/// </summary>
		private StiConnectionStringBuilder connectionString = new StiConnectionStringBuilder();

		/// <summary>
		/// For the properties that carry a DefaultValue attribute, these start values match it.
		/// They are what the getters return before any set, even though none of them is in the
		/// string yet.
		/// </summary>
		private int packetSize = 8000;
		private string typeSystemVersion = "Latest";
		private string applicationName = "";
		private string workstationID = "";
		private int connectTimeout = 30;
		private bool connectionReset = true;
		private bool enlist = true;
		private int maxPoolSize = 100;
		private bool pooling = true;

		/// <summary>
		/// Starts true, so a user ID or password set before IntegratedSecurity is turned off stays
		/// in its field but not in the string.
		/// </summary>
		private bool integratedSecurity = true;
		private string password = "";
		private string userID = string.Empty;

		private string attachDbFilename = string.Empty;
		private string dataSource = string.Empty;
		private string failoverPartner = string.Empty;
		private string initialCatalog = string.Empty;

		private bool multipleActiveResultSets = false;
		private NetworkLibraryEnum networkLibrary = NetworkLibraryEnum.none;
		private bool asynchronousProcessing = false;
		private int loadBalanceTimeout = 0;
		private int minPoolSize = 0;
		private bool replication = false;
		
		private bool encrypt = false;
		private bool persistSecurityInfo = false;
		private bool trustServerCertificate = false;

		private bool contextConnection = false;
		private bool userInstance = false;
		#endregion

		#region ICloneable
		/// <summary>
		/// The clone gets its own copy of the keyword list, so setting a property on either one
		/// changes only that object's field and string.
		/// </summary>
		public object Clone()
		{
			// MemberwiseClone copies each value field and shares the string references. Strings
			// cannot change in place, so only the builder needs a copy of its own.
			StiSqlConnectionString clone = (StiSqlConnectionString)this.MemberwiseClone();
			clone.connectionString = this.connectionString.Clone();
			return clone;
		}
		#endregion

		#region Advanced Properties
		[Browsable(true)]
		[Category("Advanced")]
		[DefaultValue(false)]
		[Description("When true, multiple result sets can be returned an read from one connection.")]
		public bool MultipleActiveResultSets
		{
            get 
            {
                return this.multipleActiveResultSets;
            }
            set
            {
                // The keyword is added on every set, so setting false still writes
                // MultipleActiveResultSets=False even though that matches the default shown in the
                // grid.
                this.connectionString.Add("MultipleActiveResultSets", value);
                this.multipleActiveResultSets = value;
            }
		}

		[Browsable(true)]
		[Category("Advanced")]
		[DefaultValue(NetworkLibraryEnum.none)]
		[Description("The network library used to establish a connection to an instance of SQL Server.")]
		[TypeConverter(typeof(Design.EnumTypeConverter))]
		public NetworkLibraryEnum NetworkLibrary
		{
            get
            {
                return this.networkLibrary;
            }
            set
            {
                // The none member removes the keyword rather than writing it, so switching back to
                // none leaves the string as if no library had been chosen.
                if (value != NetworkLibraryEnum.none)
                    this.connectionString.Add("Network Library", value);
                else
                    this.connectionString.Remove("Network Library");

                this.networkLibrary = value;
            }
		}

		[Browsable(true)]
		[Category("Advanced")]
		[DefaultValue(8000)]
		[Description("Size in bytes of the network packets used to communicate with an instance of SQL Server.")]
		public int PacketSize
		{
            get
            {
                return this.packetSize;
            }
            set
            {
                // Any int is written as given, for example 4096 gives Packet Size=4096.
                this.connectionString.Add("Packet Size", value);
                this.packetSize = value;
            }
		}

		[Browsable(true)]
		[Category("Advanced")]
		[DefaultValue("Latest")]
		[Description("Indicates witch server type system the provider will expose through the DataReader.")]
		public string TypeSystemVersion
		{
            get
            {
                return this.typeSystemVersion;
            }
            set
            {
                // Empty text is turned into Latest before the check. Both empty text and Latest
                // therefore remove the keyword, and the getter then returns Latest rather than
                // empty text.
                if (value == "")
                    value = "Latest";

                // Any other text, such as a specific version name, is written as the Type System
                // Version value.
                if (value != "Latest")
                    this.connectionString.Add("Type System Version", value);
                else
                    this.connectionString.Remove("Type System Version");

                this.typeSystemVersion = value;
            }
		}
		#endregion 

		#region Context Properties
		[Browsable(true)]
		[Category("Context")]
		[DefaultValue("")]
		[Description("The name of the application.")]
		public string ApplicationName
		{
            get
            {
                return this.applicationName;
            }
            set
            {
                // Empty text removes the keyword, so clearing the name in the grid takes the entry
                // out of the string instead of leaving Application Name with no value.
                if (value != "")
                    this.connectionString.Add("Application Name", value);
                else
                    this.connectionString.Remove("Application Name");

                this.applicationName = value;
            }
		}

		[Browsable(true)]
		[Category("Context")]
		[DefaultValue("")]
		[Description("The name of the workstation connecting to SQL Server.")]
		public string WorkstationID
		{
            get
            {
                return this.workstationID;
            }
            set
            {
                // This follows the same empty-text rule as ApplicationName.
                if (value != "")
                    this.connectionString.Add("Workstation ID", value);
                else
                    this.connectionString.Remove("Workstation ID");

                this.workstationID = value;
            }
		}
		#endregion 

		#region Initialization Properties
		[Browsable(true)]
		[Category("Initialization")]
		[DefaultValue(false)]
		[Description("When true, enables usage of the Asynchronous functionality in the .Net Framework Data Provider.")]
		public bool AsynchronousProcessing
		{
            get
            {
                return this.asynchronousProcessing;
            }
            set
            {
                // Like the other bool settings, this writes True or False on every set.
                this.connectionString.Add("Asynchronous Processing", value);
                this.asynchronousProcessing = value;
            }
		}

		[Browsable(true)]
		[Category("Initialization")]
		[DefaultValue(30)]
		[Description("The length of time (in seconds) to wait for a connection to the server before terminating the attempt and generating an error.")]
		public int ConnectTimeout
		{
            get
            {
                return this.connectTimeout;
            }
            set
            {
                // Any int is written as given, for example 0 gives Connect Timeout=0.
                this.connectionString.Add("Connect Timeout", value);
                this.connectTimeout = value;
            }
		}
		#endregion 

		#region Pooling Properties
		[Browsable(true)]
		[Category("Pooling")]
		[DefaultValue(true)]
		[Description("When true, indicates the connection state is reset when removed from the pool.")]
		public bool ConnectionReset
		{
            get
            {
                return this.connectionReset;
            }
            set
            {
                // Added on every set, so even re-setting the default true leaves Connection
                // Reset=True in the string.
                this.connectionString.Add("Connection Reset", value);
                this.connectionReset = value;
            }
		}

		[Browsable(true)]
		[Category("Pooling")]
		[DefaultValue(true)]
		[Description("Sessions in a Component Services (or MTS, if you are using Microsoft Windows NT) environment should automatically be enlisted in a global transaction where required.")]
		public bool Enlist
		{
            get
            {
                return this.enlist;
            }
            set
            {
                // Written as True or False on every set, including when set back to the default
                // true.
                this.connectionString.Add("Enlist", value);
                this.enlist = value;
            }
		}

		[Browsable(true)]
		[Category("Pooling")]
		[DefaultValue(0)]
		[Description("The minimum amount of time (in seconds) for this connection to live in the pool before being destroyed.")]
		public int LoadBalanceTimeout
		{
            get
            {
                return this.loadBalanceTimeout;
            }
            set
            {
                // Any int is written as given, so setting the default 0 still adds Load Balance
                // Timeout=0.
                this.connectionString.Add("Load Balance Timeout", value);
                this.loadBalanceTimeout = value;
            }
		}

		[Browsable(true)]
		[Category("Pooling")]
		[DefaultValue(100)]
		[Description("The maximum number of connections allowed in the pool.")]
		public int MaxPoolSize
		{
            get
            {
                return this.maxPoolSize;
            }
            set
            {
                // The value goes in as given, and this setter does not look at MinPoolSize.
                this.connectionString.Add("Max Pool Size", value);
                this.maxPoolSize = value;
            }
		}

		[Browsable(true)]
		[Category("Pooling")]
		[DefaultValue(0)]
		[Description("The minimum number of connections allowed in the pool.")]
		public int MinPoolSize
		{
            get
            {
                return this.minPoolSize;
            }
            set
            {
                // The value goes in as given, and this setter does not look at MaxPoolSize.
                this.connectionString.Add("Min Pool Size", value);
                this.minPoolSize = value;
            }
		}

		[Browsable(true)]
		[Category("Pooling")]
		[DefaultValue(true)]
		[Description("When true, the connection object is drawn from the appropriate pool, or if necessary, is created and added to the appropriate pool.")]
		public bool Pooling
		{
            get
            {
                return this.pooling;
            }
            set
            {
                // Written on every set, for example Pooling=False.
                this.connectionString.Add("Pooling", value);
                this.pooling = value;
            }
		}
		#endregion 

		#region Replication Properties
		[Browsable(true)]
		[Category("Replication")]
		[DefaultValue(false)]
		[Description("Used by SQL Server in Replication.")]
		public bool Replication
		{
            get
            {
                return this.replication;
            }
            set
            {
                // Written as True or False on every set.
                this.connectionString.Add("Replication", value);
                this.replication = value;
            }
		}
		#endregion 

		#region Security Properties
		[Browsable(true)]
		[Category("Security")]
		[DefaultValue(false)]
		[Description("When true, SQL Server uses SSL encryption for all data sent between the client and server if the server has a certificate installed.")]
		public bool Encrypt
		{
            get
            {
                return this.encrypt;
            }
            set
            {
                // Written on every set. TrustServerCertificate is a separate keyword that this
                // setter leaves alone.
                this.connectionString.Add("Encrypt", value);
                this.encrypt = value;
            }
		}

		/// <summary>
		/// There is no DefaultValue here, so the grid always treats this property as changed.
		/// Changing it adds or removes the User ID and Password that are already set, to match the
		/// new value.
		/// </summary>
		[Browsable(true)]
		[Category("Security")]
		[Description("Whether the connection is to be a secure connection or not.")]
		public bool IntegratedSecurity
		{
            get
            {
                return this.integratedSecurity;
            }
            set
            {
                // The keyword goes in on every set, including a set to the starting value true.
                this.connectionString.Add("Integrated Security", value);
                // The field must change before the two re-sets below, because the UserID and
                // Password setters read integratedSecurity to decide whether to add or remove
                // their keyword.
                this.integratedSecurity = value;
                // Suppose UserID was set to report while this was true. Setting false writes
                // Integrated Security=False, then re-runs the UserID setter, which now adds User
                // ID=report. Setting true again removes that entry. Empty values are skipped here,
                // so an empty user ID or password is not re-applied.
                if (this.userID != "")
                    this.UserID = this.userID;
                // The Password setter is re-run the same way, so the password enters or leaves the
                // string together with the user ID.
                if (this.password != "")
                    this.Password = this.password;
            }
		}

		[Browsable(true)]
		[Category("Security")]
		[DefaultValue("")]
		[PasswordPropertyText(true)]
		[Description("Indicates the password to be used when connecting to the data source.")]
		public string Password
		{
            get
            {
                return this.password;
            }
            set
            {
                // The check uses the current IntegratedSecurity value. While IntegratedSecurity is
                // true the password is kept in the field but left out of the string; changing
                // IntegratedSecurity afterwards adds or removes it.
                if(this.integratedSecurity)
                    this.connectionString.Remove("Password");
                else 
                    this.connectionString.Add("Password", value);

                // Stored in both branches, so the getter returns the password whether or not the
                // string holds it.
                this.password = value;
            }
		}

		[Browsable(true)]
		[Category("Security")]
		[DefaultValue(false)]
		[Description("When false, security-sensitive information, such as the password, is not returned as part of the connection if the connection is open or has ever been in an open state.")]
		public bool PersistSecurityInfo
		{
            get
            {
                return this.persistSecurityInfo;
            }
            set
            {
                // Written as True or False on every set, including the default false.
                this.connectionString.Add("Persist Security Info", value);
                this.persistSecurityInfo = value;
            }
		}

		[Browsable(true)]
		[Category("Security")]
		[DefaultValue(false)]
		[Description("When true (and encrypt=true), SQL Server uses SSL encryption for all data sent between the client and server without validating the server certificate.")]
		public bool TrustServerCertificate
		{
            get
            {
                return this.trustServerCertificate;
            }
            set
            {
                // This keyword is written without spaces, unlike most others here, and is added on
                // every set.
                this.connectionString.Add("TrustServerCertificate", value);
                this.trustServerCertificate = value;
            }
		}

		[Browsable(true)]
		[Category("Security")]
		[DefaultValue("")]
		[Description("Indicates the user ID to be used when connecting to the data source.")]
		public string UserID
		{
            get
            {
                return this.userID;
            }
            set
            {
                // This follows the same rule as Password: while IntegratedSecurity is true the
                // user ID is left out of the string.
                if(this.integratedSecurity)
                    this.connectionString.Remove("User ID");
                else
                    this.connectionString.Add("User ID", value);

                // Stored in both branches, which is what lets the IntegratedSecurity setter
                // re-apply it later.
                this.userID = value;
            }
		}
		#endregion 

		#region Source Properties
		[Browsable(true)]
		[Category("Source")]
		[DefaultValue("")]
		[Description("The name of the primary file, including the full path name, of an attachable database.")]
		public string AttachDbFilename
		{
            get
            {
                return this.attachDbFilename;
            }
            set
            {
                // Empty text removes the keyword. Any other text is written as the file name.
                if (value != "")
                    this.connectionString.Add("AttachDbFilename", value);
                else
                    this.connectionString.Remove("AttachDbFilename");

                this.attachDbFilename = value;
            }
		}

		[Browsable(true)]
		[Category("Source")]
		[DefaultValue(false)]
		[Description("When true, indicates the connection should be from the Sql Server context.  Available only when running in the Sql Server process.")]
		public bool ContextConnection
		{
            get
            {
                return this.contextConnection;
            }
            set
            {
                // Written as True or False on every set, so setting false still adds Context
                // Connection=False.
                this.connectionString.Add("Context Connection", value);
                this.contextConnection = value;
            }
		}

		[Browsable(true)]
		[Category("Source")]
		[DefaultValue("")]
		[Description("Indicates the name of the data source to connect to.")]
		public string DataSource
		{
            get
            {
                return this.dataSource;
            }
            set
            {
                // Empty text removes the keyword, so a string built with no server named has no
                // Data Source entry at all.
                if (value != "")
                    this.connectionString.Add("Data Source", value);
                else
                    this.connectionString.Remove("Data Source");

                this.dataSource = value;
            }
		}

		[Browsable(true)]
		[Category("Source")]
		[DefaultValue("")]
		[Description("The name or network address of the instance of SQL Server that acts as a failover partner.")]
		public string FailoverPartner
		{
            get
            {
                return this.failoverPartner;
            }
            set
            {
                // This follows the same empty-text rule as DataSource.
                if (value != "")
                    this.connectionString.Add("Failover Partner", value);
                else
                    this.connectionString.Remove("Failover Partner");

                this.failoverPartner = value;
            }
		}

		[Browsable(true)]
		[Category("Source")]
		[DefaultValue("")]
		[Description("The name of the initial catalog or database in the data source.")]
		public string InitialCatalog
		{
            get
            {
                return this.initialCatalog;
            }
            set
            {
                // Empty text removes the keyword, so no Initial Catalog entry appears until a
                // database name is given.
                if (value != "")
                    this.connectionString.Add("Initial Catalog", value);
                else
                    this.connectionString.Remove("Initial Catalog");

                this.initialCatalog = value;
            }
		}

		[Browsable(true)]
		[Category("Source")]
		[DefaultValue(false)]
		[Description("Indicates whether the connection will be re-directed to connect to an instance of SQL Server running under the user's account.")]
		public bool UserInstance
		{
            get
            {
                return this.userInstance;
            }
            set
            {
                // Written as True or False on every set.
                this.connectionString.Add("User Instance", value);
                this.userInstance = value;
            }
		}
		#endregion 

		public override string ToString()
		{
			// Returns the builder's current text, with pairs in hash table order and bool values
			// as True or False. After setting IntegratedSecurity to false and DataSource to a
			// server name, it holds Integrated Security=False and Data Source=name joined by a
			// semicolon, in either order.
			return this.connectionString.ToString();
		}
	}
}
