/*
 * Handles the server's license commands: activate, deactivate, read and refresh a license key.
 * Activate and Refresh build an activation request from the command fields and details of the
 * local machine. They encrypt it to bytes, POST it to the activation service and parse the reply.
 * A valid server key is then written to the server file, and StiLicenseKeys.Table is cleared. Each
 * executor first checks that its own assembly-qualified name contains a specific public key token.
 * Outcomes are recorded on the command through MakeFine or MakeWrong, and caught exceptions become
 * wrong results.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using System;
using System.IO;
using System.Net;

namespace Stimulsoft.Server
{
    internal static class StiLicenseCommandExecutors
    {
        #region Methods

        /// <summary>
        /// When machineName is in the StiCID format, it is unpacked into name, guid, address and
        /// user name. Otherwise those three extra fields stay null and machineName passes through
        /// unchanged. OS version and user domain always come from the machine running this code.
        /// For server activations the supplied deviceId is ignored and replaced by
        /// StiSerialIdentify.Get().
        /// </summary>
        private static StiLicenseActivationRequest CreateLicenseActivationRequest(string userName, string password, string version,
            StiActivationType type, string machineName, string sessionKey, string deviceId)
        {
            #region Check Station Id

            string machineUserName = null;
            string machineAddress = null;
            string machineGuid = null;

            if (StiCID.IsCID(machineName))
            {
                var request = new StiCID(machineName);

                machineName = request.MachineName;
                machineGuid = request.MachineGuid;
                machineAddress = request.MachineAddress;
                machineUserName = request.MachineUserName;
            }

            #endregion

            return new StiLicenseActivationRequest
            {
                MachineOSVersion = Environment.OSVersion.ToString(),
                MachineUserDomainName = Environment.UserDomainName,
                MachineName = machineName,
                MachineUserName = machineUserName,
                MachineAddress = machineAddress,
                MachineGuid = machineGuid,
                UserName = userName,
                Password = password,
                SessionKey = sessionKey,
                Version = version,
                Type = type,
                DeviceId = type == StiActivationType.Server ? StiSerialIdentify.Get() : deviceId
            };
        }

        private static StiLicenseActivationResponse ActivateInternal(byte[] bytes)
        {
            string activationServer = "https://activation.example/";

            // SecurityProtocol is process-wide, so enabling TLS 1.0, 1.1 and 1.2 here affects
            // every later ServicePointManager connection, not only this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            var request = WebRequest.Create(activationServer);
            request.Proxy = StiProxy.GetProxy();
            request.Method = "POST";
            request.ContentType = "application/octet-stream";
            request.ContentLength = bytes.Length;

            // The body must be fully written and the stream closed before GetResponse is called,
            // and ContentLength has to equal bytes.Length.
            var reqStream = request.GetRequestStream();
            reqStream.Write(bytes, 0, bytes.Length);
            reqStream.Close();

            using (var responseWeb = request.GetResponse())
            using (var stream = responseWeb.GetResponseStream())
            using (var reader = new StreamReader(stream))
            {
                // The whole reply body is read as text and handed to
                // StiLicenseActivationResponse.Get. HTTP or network failures raised by GetResponse
                // propagate to the callers' catch blocks.
                return StiLicenseActivationResponse.Get(reader.ReadToEnd());
            }
        }

        #endregion

        #region Classes

        /// <summary>
        /// Activates either a server license, which is stored on this server, or a developer
        /// license, which is only returned to the caller.
        /// </summary>
        internal class Activate : StiCommandExecutor
        {
            #region Methods

            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiLicenseCommands.Activate;

                try
                {
                    // ResultSvr and the shared IsSvr flag are set to true before any check. A
                    // denied or failed activation therefore still reports true, and only a stored
                    // server key resets them to false.
                    command.ResultSvr = StiVersionX.IsSvr = true;

                    // Execution continues only if this executor's assembly-qualified name contains
                    // the expected public key token; otherwise access is denied.
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(StiNotice.AccessDenied("You do not have permissions to activate license!"), true);
                        return;
                    }

                    // The supervisor requirement applies to server activations only. The user is
                    // taken from SessionKey.Do(command).
                    if (command.MakeWrong().IsTrue(command.Type == StiActivationType.Server && !SessionKey.Do(command).User.IsSupervisor)
                        .Get(StiNotice.AccessDenied("You can call this command only as supervisor!")))
                        return;

                    // Server activation needs both UserName and Password. Developer activation
                    // sends whatever values were given, even empty ones.
                    if (command.Type == StiActivationType.Server)
                    {
                        if (command.MakeWrong().IsNullOrEmpty(command.UserName).IsNotSpecified("UserName"))
                            return;

                        if (command.MakeWrong().IsNullOrEmpty(command.Password).IsNotSpecified("Password"))
                            return;
                    }

                    // The caller's session is updated with its machine name before the activation
                    // service is contacted, so it changes even if activation later fails.
                    UpdateMachineNameInSession(command);

                    // The session key is forwarded only for developer activations; server
                    // activations send null.
                    var response = ActivateInternal(CreateLicenseActivationRequest(
                        command.UserName, command.Password, command.Version, command.Type, command.MachineName,
                        command.Type == StiActivationType.Developer ? command.SessionKey : null,
                        command.DeviceId)
                        .EncryptToBytes());

                    // A rejected reply passes the service's notice straight to the command.
                    if (!response.ResultSuccess)
                    {
                        command.MakeWrong(response.ResultNotice, true);
                        return;
                    }

                    if (command.Type == StiActivationType.Developer)
                        ProcessDeveloperLicenseKey(response, command);

                    else
                        ProcessServerLicenseKey(response, command);
                }
                catch (Exception e)
                {
                    // Exceptions here include network failures from ActivateInternal.
                    command.MakeWrong(e, true);
                }
            }

            /// <summary>
            /// Does nothing for a blank machine name, an unknown session, or a session that already
            /// holds this name. It saves only when the name actually changes.
            /// </summary>
            private static void UpdateMachineNameInSession(StiLicenseCommands.Activate command)
            {
                if (string.IsNullOrWhiteSpace(command.MachineName))
                    return;

                var session = StiSessions.Table.Get(command.SessionKey);
                if (session == null || session.MachineName == command.MachineName)
                    return;

                session.MachineName = command.MachineName;
                StiSessions.Table.Save(session);
            }

            /// <summary>
            /// The key is accepted only when it is non-null and passes StiServerLicenseKey.IsValid.
            /// Format Full returns the key object; any other format returns it encrypted as a
            /// string. Otherwise the method records ServerLicenseInvalid and returns false.
            /// </summary>
            private static bool ProcessServerLicenseKey(StiLicenseActivationResponse response, StiLicenseCommands.Activate command)
            {
                var licenseKey = response.LicenseKey;
                if (licenseKey != null && StiServerLicenseKey.IsValid(licenseKey))
                {
                    StiServerFile.LicenseKey.SetLicenseKey(licenseKey);
                    StiLicenseKeys.Table.Delete();

                    if (response.LicenseKey != null)
                    {
                        if (command.Format == StiLicenseResultFormat.Full)
                        {
                            command.ResultLicenseKey = licenseKey;
                        }
                        else
                        {
                            command.ResultLicenseKeyData = licenseKey.EncryptToString();
                        }
                    }

                    // Once a valid server key is saved, the command and the shared flag stop
                    // reporting server mode.
                    command.ResultSvr = StiVersionX.IsSvr = false;

                    command.MakeFine(true);

                    return true;
                }

                command.MakeWrong(StiNotice.Create(StiNoticeIdent.ServerLicenseInvalid), true);

                return false;
            }

            /// <summary>
            /// Developer keys are neither validated nor stored on this server. ResultLicenseKey is
            /// assigned after the format branch whatever the format, so a non-Full result carries
            /// both the encrypted string and the key object. The method always returns true.
            /// </summary>
            private static bool ProcessDeveloperLicenseKey(StiLicenseActivationResponse response, StiLicenseCommands.Activate command)
            {
                if (response.LicenseKey != null)
                {
                    if (command.Format == StiLicenseResultFormat.Full)
                    {
                        command.ResultLicenseKey = response.LicenseKey;
                    }
                    else
                    {
                        command.ResultLicenseKeyData = response.LicenseKey.EncryptToString();
                    }
                }

                command.ResultLicenseKey = response.LicenseKey;

                command.MakeFine(true);

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Removes the stored license after the assembly identity check. MakeFine is reached only
        /// if neither deletion throws.
        /// </summary>
        internal class Deactivate : StiCommandExecutor
        {
            #region Methods

            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiLicenseCommands.Deactivate;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(StiNotice.AccessDenied("You do not have permissions to deactivate license!"), true);
                        return;
                    }

                    StiLicenseKeys.Table.Delete();
                    StiServerFile.LicenseKey.Delete();
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            #endregion
        }

        /// <summary>
        /// Returns the currently stored server license key after the same assembly identity check.
        /// </summary>
        internal class Get : StiCommandExecutor
        {
            #region Methods

            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiLicenseCommands.Get;

                try
                {
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(StiNotice.AccessDenied("You do not have permissions to get license information!"), true);
                        return;
                    }

                    command.ResultLicenseKey = StiServerLicenseKey.GetLicenseKey();
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            #endregion
        }

        /// <summary>
        /// Re-requests a server license using the caller's credentials. If the new key is not
        /// stored, the previous key is written back.
        /// </summary>
        internal class Refresh : StiCommandExecutor
        {
            #region Methods

            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiLicenseCommands.Refresh;

                try
                {
                    StiLicenseKey oldLicenseKey = StiServerLicenseKey.GetLicenseKey();
                    // ResultSvr reflects whether a key existed before any permission or input
                    // check runs.
                    command.ResultSvr = StiVersionX.IsSvr = oldLicenseKey != null;

                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(StiNotice.AccessDenied("You do not have permissions to refresh license!"), true);
                        return;
                    }

                    // The || short-circuits, so only the first missing field is reported.
                    if (command.MakeWrong().IsNullOrEmpty(command.UserName).IsNotSpecified("UserName")
                        || command.MakeWrong().IsNullOrEmpty(command.Password).IsNotSpecified("Password"))
                        return;

                    // A refresh needs an existing license to fall back on.
                    if (command.MakeWrong().IsTrue(oldLicenseKey == null).Get("You cannot refresh not activated license!"))
                        return;

                    // No session key or device id is sent. For server type,
                    // CreateLicenseActivationRequest supplies StiSerialIdentify.Get() as the
                    // device id anyway.
                    var response = ActivateInternal(CreateLicenseActivationRequest(
                        command.UserName,
                        command.Password,
                        command.Version,
                        command.Type,
                        command.MachineName,
                        null,
                        null)
                        .EncryptToBytes());

                    if (!response.ResultSuccess)
                    {
                        command.MakeWrong(response.ResultNotice, true);
                        return;
                    }

                    // The developer type is rejected here. This exception, an invalid key or any
                    // failure while storing falls through to restoring the old key.
                    try
                    {
                        if (command.Type == StiActivationType.Developer) throw new NotSupportedException();
                        // Returning on success skips the restore below.
                        if (ProcessServerLicenseKey(response, command)) return;
                    }
                    catch (Exception e)
                    {
                        command.MakeWrong(e, true);
                    }

                    // The previous key is reinstated and the table cleared, so a failed refresh
                    // leaves the earlier license in place.
                    StiServerFile.LicenseKey.SetLicenseKey(oldLicenseKey);
                    StiLicenseKeys.Table.Delete();
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                }
            }

            /// <summary>
            /// Same acceptance rule as Activate's version, but it always returns the key object,
            /// regardless of Format.
            /// </summary>
            private static bool ProcessServerLicenseKey(StiLicenseActivationResponse response, StiLicenseCommands.Refresh command)
            {
                var licenseKey = response.LicenseKey;
                if (licenseKey != null && StiServerLicenseKey.IsValid(licenseKey))
                {
                    StiServerFile.LicenseKey.SetLicenseKey(licenseKey);
                    StiLicenseKeys.Table.Delete();

                    command.ResultLicenseKey = licenseKey;
                    command.ResultSvr = StiVersionX.IsSvr = false;
                    command.MakeFine(true);

                    return true;
                }

                command.MakeWrong(StiNotice.Create(StiNoticeIdent.ServerLicenseInvalid), true);

                return false;
            }

            #endregion
        }

        #endregion
    }
}
