/*
 * Executors for commands on developer activation records, each casting context.Command to its own
 * command type, validating keys and calling StiDeveloperServerActivations.Table. Where a workspace
 * is involved, a session that is not a supervisor and not in a core context may only touch its own
 * workspace. Push records a client activation: it stores machine guid and address identifications
 * for the user, then either adds a new activation or bumps the day count of a matching one at most
 * once per calendar day. Authorize reuses Push's public identification helpers and then asks
 * StiTrialDaysHelper whether the session user has expired. Errors go through MakeWrong, and a
 * failed check returns early so MakeFine is not reached.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server {
	
	internal static class StiDeveloperServerActivationCommandExecutors {

		internal class Delete : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.Delete command = context.Command as StiDeveloperServerActivationCommands.Delete;

				try {
					// The key format check runs before the emptiness check; when a chained check
					// fires, the condition is true and the executor returns early, so the MakeFine
					// call at the end is skipped.
					if (command.MakeWrong().IsNotCorrectKey(command.ActivationKey).IsNotCorrect("ActivationKey")) {
						return;
					}
					if (command.MakeWrong().IsEmptyKey(command.ActivationKey).IsNotSpecified("ActivationKey")) {
						return;
					}

					StiDeveloperServerActivation activation = StiDeveloperServerActivations.Table.Get(command.ActivationKey);
					// A missing activation is reported as not found here, so the workspace check
					// below can read activation.WorkspaceKey without a null test.
					if (command.MakeWrong().IsNull(activation).WithSpecifiedKeyIsNotFound("Activation")) {
						return;
					}
					// Access is refused only when all three hold: the activation is in another
					// workspace, the session is not a supervisor, and the call is not from a core
					// context.
					if (command.MakeWrong().IsTrue(
						SessionKey.Do(command).WorkspaceKey != activation.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).
						AccessDenied("You can delete an activation only from your workspace!")) {
						return;
					}

					StiDeveloperServerActivations.Table.Delete(activation);
				}
				catch (Exception ex) {
					// Any exception from the lookup, the session or the delete becomes a failed
					// result instead of propagating.
					command.MakeWrong(ex, true);
					return;
				}

				command.MakeFine(true);
			}
		}

		internal class DeleteAll : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.DeleteAll command = context.Command as StiDeveloperServerActivationCommands.DeleteAll;

				try {
					// A well-formed WorkspaceKey in the command wins; an empty or malformed one
					// falls back to the session's workspace, so a user sending no key clears their
					// own workspace.
					string workspaceKey = Base.StiKeyHelper.IsKey(command.WorkspaceKey) ? command.WorkspaceKey : SessionKey.Do(command).WorkspaceKey;
					// Same three-way rule as Delete; a non-supervisor naming another workspace is
					// refused before anything is removed.
					if (command.MakeWrong().IsTrue(
						SessionKey.Do(command).WorkspaceKey != workspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).
						AccessDenied("You can delete activations only from your workspace!")) {
						return;
					}

					StiDeveloperServerActivations.Table.DeleteAll(workspaceKey);
				}
				catch (Exception ex) {
					// This executor passes false to MakeWrong and MakeFine, where the
					// single-record executors pass true.
					command.MakeWrong(ex, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class FetchAll : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.FetchAll command = context.Command as StiDeveloperServerActivationCommands.FetchAll;

				try {
					// WorkspaceKey comes only from the command here, with no fallback to the
					// session workspace as in DeleteAll.
					if (command.MakeWrong().IsNotCorrectKey(command.WorkspaceKey).IsNotCorrect("WorkspaceKey")) {
						return;
					}
					if (command.MakeWrong().IsEmptyKey(command.WorkspaceKey).IsNotSpecified("WorkspaceKey")) {
						return;
					}

					// Activations whose MachineUserName starts with "stimulsoft-reports" under
					// StartsWithInvariantIgnoreCase are dropped; a null MachineUserName keeps the
					// record.
					command.ResultActivations = StiDeveloperServerActivations.Table.FetchAll(command.WorkspaceKey)?.
						Where(a => a.MachineUserName == null || !a.MachineUserName.StartsWithInvariantIgnoreCase("stimulsoft-reports"))?.ToList();

					// Guid and address lookups run only when the fetch returned a list; otherwise
					// both result lists stay unset.
					if (command.ResultActivations != null) {
						// Each distinct non-blank MachineGuid is looked up once: three activations
						// sharing guid g1 plus one with a blank guid lead to a single FetchAll(g1)
						// call.
						command.ResultGuids = command.ResultActivations.Select(a => a.MachineGuid).
							Distinct().Where(a => !string.IsNullOrWhiteSpace(a))?.
							SelectMany(g => StiDeveloperMachineGuids.Table.FetchAll(g))?.
							ToList();

						// Guid records found by the activations' user names are merged in,
						// skipping any whose Key is already present, so a record reachable both by
						// guid and by user name appears once.
						foreach (var guid in command.ResultActivations.Select(a => a.UserName).Distinct().Where(a => !string.IsNullOrWhiteSpace(a))?.
							SelectMany(g => StiDeveloperMachineGuids.Table.FetchAllByUserName(g))?.ToList()) {

							if (command.ResultGuids.Any(c => c.Key == guid.Key))
								continue;

							command.ResultGuids.Add(guid);
						}

						// Addresses use the same distinct, non-blank lookup as guids but get no
						// extra merge by user name.
						command.ResultAddresses = command.ResultActivations.Select(a => a.MachineAddress).
							Distinct().Where(a => !string.IsNullOrWhiteSpace(a))?.
							SelectMany(a => StiDeveloperMachineAddresses.Table.FetchAll(a))?.
							ToList();
					}
				}
				catch (Exception ex) {
					command.MakeWrong(ex, false);
					return;
				}

				command.MakeFine(false);
			}
		}
			
		internal class Get : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.Get command = context.Command as StiDeveloperServerActivationCommands.Get;

				try {
					if (command.MakeWrong().IsNotCorrectKey(command.ActivationKey).IsNotCorrect("ActivationKey")) {
						return;
					}
					if (command.MakeWrong().IsEmptyKey(command.ActivationKey).IsNotSpecified("ActivationKey")) {
						return;
					}

					StiDeveloperServerActivation activation = StiDeveloperServerActivations.Table.Get(command.ActivationKey);
					// Unlike Delete, a missing activation is not an error: the access test is
					// guarded by activation != null, so an unknown key ends with ResultActivation
					// null and a success result.
					if (command.MakeWrong().IsTrue(
						activation != null && SessionKey.Do(command).WorkspaceKey != activation.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).
						AccessDenied("You can get an activation only from your workspace!")) {
						return;
					}

					command.ResultActivation = activation;
				}
				catch (Exception ex) {
					command.MakeWrong(ex, true);
					return;
				}

				command.MakeFine(true);
			}
		}

		internal class Authorize : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.Authorize command = context.Command as StiDeveloperServerActivationCommands.Authorize;

				try {
					// && binds tighter than ||, so the block runs when a MachineGuid is given, or
					// when both MachineAddress and MachineName are given.
					if (!string.IsNullOrWhiteSpace(command.MachineGuid) ||
						!string.IsNullOrWhiteSpace(command.MachineAddress) && !string.IsNullOrWhiteSpace(command.MachineName)) {
						StiUser user = SessionKey.Do(command).User;
						// With no session user, or one without AuthRequired, nothing is changed
						// and ResultIsNotAuthorized is left unset while the command still
						// succeeds.
						if (user != null && user.AuthRequired) {
							// Both helpers return early on blank or "undefined" values, so a blank
							// address sent alongside a guid stores nothing for the address.
							Push.ProcessMachineGuidIdentification(command.MachineGuid, user.UserName);
							Push.ProcessMachineAddressIdentification(command.MachineAddress, user.UserName, command.MachineName, command.MachineUserName);

							// Once saved below, the cleared flag makes later calls for this user
							// skip the block whatever the expiry outcome.
							user.AuthRequired = false;

							// A guid takes precedence: when present, the address and machine name
							// are not consulted for expiry.
							if (!string.IsNullOrWhiteSpace(command.MachineGuid)) {
								user.Expired = StiTrialDaysHelper.IsNotAuthorizedMoreWithMachineGuid(command.MachineGuid, command.MachineUserName);
							}
							else if (!string.IsNullOrWhiteSpace(command.MachineAddress) && !string.IsNullOrWhiteSpace(command.MachineName)) {
								user.Expired = StiTrialDaysHelper.IsNotAuthorizedMoreWithMachineNameAndMachineAddress(command.MachineAddress, command.MachineName, command.MachineUserName);
								// The developer-activations check runs only if the
								// address-and-name check did not already mark the user expired.
								if (!user.Expired) {
									user.Expired = StiTrialDaysHelper.IsNotAuthorizedMoreWithDeveloperActivations(command.MachineAddress, command.MachineName, command.MachineUserName);
								}
							}

							if (user.Expired) {
								// An expired user is also opted out of newsletters in the same
								// save.
								user.Newsletters = false;
							}

							StiUsers.Table.Save(user);

							command.ResultIsNotAuthorized = user.Expired;
						}
					}
				}
				catch (Exception ex) {
					command.MakeWrong(ex, true);
					return;
				}

				command.MakeFine(true);
			}
		}

		internal class Push : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.Push command = context.Command as StiDeveloperServerActivationCommands.Push;

				try {
					if (command.MakeWrong().IsNull(command.Activation).IsNotSpecified("Activation")) {
						return;
					}
					if (command.MakeWrong().IsNotCorrectKey(command.Activation.Key).IsNotCorrect("Activation.Key")) {
						return;
					}

					// A non-supervisor's activation is pinned to the session workspace; a
					// supervisor keeps the supplied workspace unless it is empty.
					if (!SessionKey.Do(command).IsSupervisor || StiKeyHelper.IsEmptyKey(command.Activation.WorkspaceKey)) {
						command.Activation.WorkspaceKey = SessionKey.Do(command).WorkspaceKey;
					}

					// Identification is stored before the activation is matched or saved, and both
					// steps see the workspace settled above.
					ProcessIdentification(command);
					ProcessActivation(command);
				}
				catch (Exception ex) {
					command.MakeWrong(ex, true);
					return;
				}

				command.MakeFine(true);
			}

			private static void ProcessIdentification(StiDeveloperServerActivationCommands.Push command) {
				string guid = command.Activation.MachineGuid;
				string address = command.Activation.MachineAddress;
				// Only the user name is trimmed and lowercased here; guid, address and machine
				// fields are passed on as received.
				string userName = command.Activation.UserName?.Trim()?.ToLowerInvariant();
				string machineName = command.Activation.MachineName;
				string machineUserName = command.Activation.MachineUserName;

				ProcessMachineGuidIdentification(guid, userName);
				ProcessMachineAddressIdentification(address, userName, machineName, machineUserName);
			}

			public static void ProcessMachineGuidIdentification(string guid, string userName) {
				// Skips blank guids, the literal "undefined" in any case, and a guid already
				// stored for this user name, so repeated pushes add no duplicate rows.
				if (string.IsNullOrWhiteSpace(guid) || guid.ToLowerInvariant() == "undefined" || StiDeveloperMachineGuids.Table.ExistsByGuidAndUserName(guid, userName))
					return;

				StiDeveloperMachineGuids.Table.Save(new StiDeveloperMachineGuid {
					UserName = userName,
					Guid = guid
				});
			}

			public static void ProcessMachineAddressIdentification(string address, string userName, string machineName, string machineUserName) {
				// Same rule as for guids, but uniqueness is by address, user name and machine name
				// together; MachineUserName is stored but not part of the test.
				if (string.IsNullOrWhiteSpace(address) || address.ToLowerInvariant() == "undefined" ||
					StiDeveloperMachineAddresses.Table.ExistsByAddressAndUserNameAndMachineName(address, userName, machineName))
					return;

				StiDeveloperMachineAddresses.Table.Save(new StiDeveloperMachineAddress {
					UserName = userName,
					Address = address,
					MachineName = machineName,
					MachineUserName = machineUserName
				});
			}

			private void ProcessActivation(StiDeveloperServerActivationCommands.Push command) {
				List<StiDeveloperServerActivation> activations = StiDeveloperServerActivations.Table.FetchAll(command.Activation.WorkspaceKey);
				// With no activations in the workspace, null or empty, the pushed one is saved as
				// new without matching.
				if (activations == null || activations.Count == 0) {
					SaveActivation(command);
					return;
				}

				// OrderByDescending followed by LastOrDefault picks the matching record with the
				// earliest LastDate when several match.
				var equals = activations.Where(a => ActivationsEqual(a, command.Activation)).OrderByDescending(a => a.LastDate).LastOrDefault();
				if (equals != null) {
					// Days counts calendar days of use: a match last seen on an earlier UTC day
					// gets Days + 1 and LastDate set to now, while a second push on the same day
					// saves nothing.
					if (!IsDateEqual(equals.LastDate, DateTime.UtcNow)) {
						equals.Days++;
						equals.LastDate = DateTime.UtcNow;
						StiDeveloperServerActivations.Table.Save(equals);
					}
				}
				else {
					SaveActivation(command);
				}
			}

			/// <summary>
			/// Builds a fresh record from the listed fields only; the command's Key, Days and
			/// LastDate are not copied.
			/// </summary>
			private static void SaveActivation(StiDeveloperServerActivationCommands.Push command) {
				StiDeveloperServerActivations.Table.Save(new StiDeveloperServerActivation {
					Type = command.Activation.Type,
					DeviceId = command.Activation.DeviceId,
					MachineName = command.Activation.MachineName,
					MachineUserName = command.Activation.MachineUserName,
					MachineOSVersion = command.Activation.MachineOSVersion,
					MachineUserDomainName = command.Activation.MachineUserDomainName,
					MachineAddress = command.Activation.MachineAddress,
					MachineGuid = command.Activation.MachineGuid,
					UserName = command.Activation.UserName,
					UserKey = command.Activation.UserKey,
					WorkspaceKey = command.Activation.WorkspaceKey
				});
			}

			/// <summary>
			/// Compares year, month and day only; the time of day and DateTime.Kind are ignored.
			/// </summary>
			private bool IsDateEqual(DateTime date1, DateTime date2) {
				return date1.Year == date2.Year && date1.Month == date2.Month && date1.Day == date2.Day;
			}

			/// <summary>
			/// Matches on machine name, machine user name, machine guid and user name after ToStr,
			/// plus an exact UserKey; MachineAddress, DeviceId and Type play no part, so a machine
			/// with a new address still matches its old record.
			/// </summary>
			private bool ActivationsEqual(StiDeveloperServerActivation a1, StiDeveloperServerActivation a2) {
				return ToStr(a1.MachineName) == ToStr(a2.MachineName) &&
					ToStr(a1.MachineUserName) == ToStr(a2.MachineUserName) &&
					ToStr(a1.MachineGuid) == ToStr(a2.MachineGuid) &&
					ToStr(a1.UserName) == ToStr(a2.UserName) && a1.UserKey == a2.UserKey;
			}

			/// <summary>
			/// Null becomes "" and other values are trimmed and lowercased, so " Dev " equals "dev"
			/// and null equals "".
			/// </summary>
			private string ToStr(string str) {
				if (str == null) return "";
				return str.Trim().ToLowerInvariant();
			}
		}

		internal class Save : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				StiDeveloperServerActivationCommands.Save command = context.Command as StiDeveloperServerActivationCommands.Save;

				try {
					if (command.MakeWrong().IsNull(command.Activation).IsNotSpecified("Activation")) {
						return;
					}
					if (command.MakeWrong().IsNotCorrectKey(command.Activation.Key).IsNotCorrect("Activation.Key")) {
						return;
					}

					// Same workspace rule as Push, but the supplied record is stored as is, with
					// no identification step and no matching against existing activations.
					if (!SessionKey.Do(command).IsSupervisor || StiKeyHelper.IsEmptyKey(command.Activation.WorkspaceKey)) {
						command.Activation.WorkspaceKey = SessionKey.Do(command).WorkspaceKey;
					}

					StiDeveloperServerActivations.Table.Save(command.Activation);
					command.ResultActivation = command.Activation;
				}
				catch (Exception ex) {
					command.MakeWrong(ex, true);
					return;
				}

				command.MakeFine(true);
			}
		}
	}
}
