/*
 * Connects a client to a server. It holds the server address, timeouts and session key, and
 * creates the sub-connections, each of which is handed this instance. RunCommand is the single
 * path to the server: it stamps the current session key on a command, sends it through the web
 * client, turns failures into StiServerException and stores the new key from a Login reply.
 * WaitTaskCommand polls task status through that same path. A static table shared by all
 * connections maps created objects to their connection so it can be found again later.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Client;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiOrderCommands;
using static Stimulsoft.Server.Objects.StiReportCommands;
using static Stimulsoft.Server.Objects.StiTaskCommands;
using static Stimulsoft.Server.Objects.StiUserCommands;

namespace Stimulsoft.Server.Connect
{
    public class StiServerConnection
    {
        #region Methods
        /// <summary>
        /// Every exception leaves as StiServerException: server exceptions pass through unchanged
        /// and others are wrapped. A null command fails before any request is sent.
        /// </summary>
        public StiCommand RunCommand(StiCommand command)
        {
            if (command == null)
                throw new StiServerException(StiNotice.IsNotSpecified("Command"), null);

            try
            {
                // The key is read at call time, so a command sent before login carries null and
                // one sent after carries the latest key.
                command.SessionKey = SessionKey;
                var result = RunCommandOnIIS(command);

                // Only a Login reply updates the stored key, so every later command on this
                // connection reuses that session.
                var login = result as Login;
                if (login != null)
                {
                    SessionKey = login.ResultSessionKey;
                }

                return result;
            }
            catch (Exception e)
            {
                if (e is StiServerException)
                    throw;

                throw new StiServerException(e);
            }
        }

        private StiCommand RunCommandOnIIS(StiCommand command)
        {
            // Timeout is passed in milliseconds; for example, the default 30 seconds becomes
            // 30000.
            var result = Stimulsoft.Client.StiCommandToWeb.RunCommand(ServerAddress, command, (int)Timeout.TotalMilliseconds, false);

            // A reply that reports failure becomes an exception carrying the server's notice,
            // which RunCommand then rethrows unchanged.
            if (!result.ResultSuccess) throw new StiServerException(result.ResultNotice, null);

            return result;
        }

        private static StiCommand RunCommandOnWorker(StiCommand command)
        {
            throw new StiNotSupportedException();
        }

        public async Task<StiCommand> RunCommandAsync(StiCommand command)
        {
            // Runs the blocking RunCommand on a thread-pool thread; its exceptions surface when
            // the task is awaited.
            var task = Task.Run(() => { return RunCommand(command); });
            return await task;
        }

        /// <summary>
        /// Polls the task's Status every half second until the task is processed, the progress
        /// callback asks to stop, or WaitTaskTimeout runs out. The budget counts the whole pass,
        /// including the request and the delay. For example, with the default 5 minutes and passes
        /// of about 0.6 s, roughly 500 polls run before the TimeoutException.
        /// </summary>
        internal void WaitTaskCommand(StiTaskCommand taskCommand, StiProgressDelegate progress)
        {
            var timeout = this.WaitTaskTimeout;
            var statusCommand = new Status();
            
            // When the time runs out the loop ends and a timeout exception is thrown.
            while (timeout.TotalSeconds >= 0)
            {
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // TaskKey is set again on every pass because statusCommand is replaced by the
                    // reply object on the next line.
                    statusCommand.TaskKey = taskCommand.ResultTaskKey;
                    statusCommand = RunCommand(statusCommand) as Status;

                    var status = statusCommand.ResultStatus;
                    if (status != null && status.IsProcessed)
                    {
                        // A finished task that failed raises its own notice; a successful one
                        // simply returns.
                        if (status.IsError) throw new StiServerException(statusCommand.ResultStatus.Notice, null);

                        return;
                    }
                    else
                    {
                        if (progress != null && status?.Progress != null)
                        {
                            // The callback returns true to cancel, which raises
                            // StiStopProgressException; the finally block still deducts the time
                            // spent.
                            if (progress(status.Progress.Value))
                            {
                                throw new StiStopProgressException();
                            }
                        }
                    }

                    Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                }
                finally 
                {
                    stopwatch.Stop();
                    // The measured pass time is deducted even when the pass throws.
                    timeout -= stopwatch.Elapsed;
                }
            }

            throw new StiServerException(new TimeoutException());
        }
        #endregion

        #region Properties        
        public static bool IsRunCommandDirect => false;
        
        public string ServerAddress { get; }
        
        public TimeSpan Timeout { get; set; }
        
        public TimeSpan WaitTaskTimeout { get; set; }

        /// <summary>
        /// RunCommand stores this after a Login reply.
        /// </summary>
        public string SessionKey { get; internal set; }
        
        public StiAccountConnection Accounts { get; }
        
        public StiConnectionConnection Connections { get; }

        internal StiDeveloperConnection Developers { get; }

        public StiItemConnection Items { get; }

        public StiSystemConnection System { get; }

        [Obsolete("Please use StiServerConnection.Accounts.Roles instead StiServerConnection.Roles!")]
        public StiRoleConnection Roles => Accounts.Roles;

        [Obsolete("Please use StiServerConnection.Accounts.Users instead StiServerConnection.Users!")]
        public StiUserConnection Users => Accounts.Users;

        [Obsolete("Please use StiServerConnection.Accounts.Workspaces instead StiServerConnection.Workspaces!")]
        public StiWorkspaceConnection Workspaces => Accounts.Workspaces;

        /// <summary>
        /// Static and shared by every connection. KeepObject and GetConnection lock on it so that
        /// reads and writes from different threads do not overlap.
        /// </summary>
        internal static Hashtable ObjectToConnection { get; } = new Hashtable();
        #endregion

        #region Constructors
        public StiServerConnection(string serverAddress) : this(serverAddress, null, null)
        {
            
        }

        /// <summary>
        /// The sub-connections are built and the default timeouts are set before the optional
        /// login, so the login runs with a 30 second Timeout. A blank user name skips login and
        /// leaves SessionKey null.
        /// </summary>
        public StiServerConnection(string serverAddress, string userName, string password)
        {
            this.ServerAddress = serverAddress;
            
            this.Accounts = new StiAccountConnection(this);
            this.Connections = new StiConnectionConnection(this);
            this.Items = new StiItemConnection(this);
            this.System = new StiSystemConnection(this);
            this.Developers = new StiDeveloperConnection(this);

            this.Timeout = TimeSpan.FromSeconds(30);
            this.WaitTaskTimeout = TimeSpan.FromMinutes(5);

            if (!string.IsNullOrWhiteSpace(userName))
                this.Accounts.Users.Login(userName, password);
        }
        #endregion

        #region LoginMethods
        public async Task<StiLoginResult> LoginAsync(string userName, string password)
        {
            return await Accounts.Users.LoginAsync(userName, password);
        }
        
        public StiLoginResult Login(string userName, string password) => Accounts.Users.Login(userName, password);

        /// <summary>
        /// Restores the previously signed-in session using the specified session key. It is used to authenticate with a known session instead of using username and password.
        /// </summary>
        /// <param name="sessionKey">Unique identifier of the previously signed-in session. This value is returned after a successful login operation.</param>
        /// <param name="retrieveCurrentInfo">
        /// If set to <c>true</c>, the method will retrieve additional information about the current session, 
        /// such as user data, permissions, and other session-related details. If <c>false</c>, the method will only validate the session key.
        /// </param>
        public async Task LoginAsync(string sessionKey, bool retrieveCurrentInfo = true)
        {
            await Accounts.Users.LoginAsync(sessionKey, retrieveCurrentInfo);
        }

        /// <summary>
        /// Restores the previously signed-in session using the specified session key. It is used to authenticate with a known session instead of using username and password.
        /// </summary>
        /// <param name="sessionKey">Unique identifier of the previously signed-in session. This value is returned after a successful login operation.</param>
        /// <param name="retrieveCurrentInfo">
        /// If set to <c>true</c>, the method will retrieve additional information about the current session, 
        /// such as user data, permissions, and other session-related details. If <c>false</c>, the method will only validate the session key.
        /// </param>
        public void Login(string sessionKey, bool retrieveCurrentInfo = true) => Accounts.Users.Login(sessionKey, retrieveCurrentInfo);

        public async Task<StiLoginResult> LoginAnonymouslyAsync()
        {
            return await Accounts.Users.LoginAnonymouslyAsync();
        }

        public StiLoginResult LoginAnonymously() => Accounts.Users.LoginAnonymously();

        public async Task LogoutAsync()
        {
            await Accounts.Users.LogoutAsync();
        }

        public void Logout() => Accounts.Users.Logout();
        #endregion

        /// <summary>
        /// Returns this instance unchanged.
        /// </summary>
        public StiServerConnection ForceIISConnection()
        {
            return this;
        }

        #region ObjectToConnection        
        /// <summary>
        /// Records this connection as the owner of obj, replacing any earlier owner, and returns
        /// obj so the typed Keep overloads can cast it back in one expression. Entries are keyed by
        /// the object's Equals and GetHashCode.
        /// </summary>
        internal StiKeyObject KeepObject(StiKeyObject obj)
        {
            if (obj == null) throw new NullReferenceException();

            lock (ObjectToConnection)
            {
                ObjectToConnection[obj] = this;
            }
            return obj;
        }

        internal StiSession Keep(StiSession session) => KeepObject(session) as StiSession;

        internal StiOrder Keep(StiOrder order) => KeepObject(order) as StiOrder;

        internal StiRole Keep(StiRole role) => KeepObject(role) as StiRole;

        internal StiUser Keep(StiUser user) => KeepObject(user) as StiUser;

        internal StiUserSettings Keep(StiUserSettings settings) => KeepObject(settings) as StiUserSettings;

        internal StiWorkspace Keep(StiWorkspace workspace) => KeepObject(workspace) as StiWorkspace;

        internal StiWorkspaceLog Keep(StiWorkspaceLog log) => KeepObject(log) as StiWorkspaceLog;

        internal StiDeveloperFile Keep(StiDeveloperFile file) => KeepObject(file) as StiDeveloperFile;

        internal StiDeveloperProduct Keep(StiDeveloperProduct product) => KeepObject(product) as StiDeveloperProduct;

        internal StiDeveloperRelease Keep(StiDeveloperRelease release) => KeepObject(release) as StiDeveloperRelease;

        internal StiDeveloperServerActivation Keep(StiDeveloperServerActivation activation) => KeepObject(activation) as StiDeveloperServerActivation;

        internal StiItem Keep(StiItem item) => KeepObject(item) as StiItem;

        /// <summary>
        /// Finds the connection that kept obj. An object never passed through Keep throws
        /// StiNotSupportedException, so objects must be created through a connection before they
        /// are used.
        /// </summary>
        internal static StiServerConnection GetConnection(StiKeyObject obj)
        {
            if (obj == null) throw new NullReferenceException();

            lock (ObjectToConnection)
            {
                var result = ObjectToConnection[obj] as StiServerConnection;
                if (result == null)
                    throw new StiNotSupportedException("You should create the object before using!");

                return result;
            }
        }
        #endregion
    }
}
