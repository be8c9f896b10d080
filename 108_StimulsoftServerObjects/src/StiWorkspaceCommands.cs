/*
 * Defines the workspace commands; each nested class fixes both its Ident and the
 * StiCommandPermissions value it reports. Input properties sit on the same object as the
 * Result-prefixed properties, and nothing in these classes fills the Result ones. Every command
 * derives from StiAccountCommand except FetchAllTrial, which derives from StiCommand. Current, Get
 * and Merge also implement IStiVersionCommand.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;


#region Stimulsoft.Server.Objects.StiWorkspaceCommands
namespace Stimulsoft.Server.Objects
{
	internal static class StiWorkspaceCommands
	{
		internal class Current : StiAccountCommand, IStiVersionCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceCurrent;
				}
			}

			/// <summary>
			/// Current, Get, GetByName and Save report CommandProcessing, Exists reports
			/// UserOrHigher, and every other command here reports SupervisorOnly. Editing one
			/// getter changes only that command's level.
			/// </summary>
			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.CommandProcessing;
				}
			}

			/// <summary>
			/// Version is a plain string, and it appears only on Current, Get and Merge, the three
			/// commands that implement IStiVersionCommand.
			/// </summary>
			public string Version { get; set; }

			public StiQuota ResultQuota { get; set; }

			public StiWorkspace ResultWorkspace { get; set; }
		}

		internal class Delete : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceDelete;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.SupervisorOnly;
				}
			}

			public bool AllowMoveToRecycleBin { get; set; }
			
			public string WorkspaceKey { get; set; }

			/// <summary>
			/// The constructor sets AllowMoveToRecycleBin to true, so a new Delete has it on unless
			/// the caller clears it. Unlike the other defaults in this file, this one carries no
			/// DefaultValue attribute.
			/// </summary>
			public Delete()
			{
				this.AllowMoveToRecycleBin = true;
            }
		}

		internal class Exists : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceExists;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.UserOrHigher;
				}
			}

			/// <summary>
			/// AllowDeleted appears on Exists, FetchAll, Get, GetByName and GetCount. It is a bool
			/// with no initializer, so it is false unless set.
			/// </summary>
			public bool AllowDeleted { get; set; }

			public string WorkspaceName { get; set; }
			
			public bool ResultExists { get; set; }
		}

		internal class FetchAll : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceFetchAll;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.SupervisorOnly;
				}
			}

			/// <summary>
			/// AllowDeleted, OnlyDeleted, OnlyRegistered and AllowFetchStatuses are independent
			/// flags, and all of them start false.
			/// </summary>
			public bool AllowDeleted { get; set; }

			public bool OnlyDeleted { get; set; }

            public bool OnlyRegistered { get; set; }

            public bool AllowFetchStatuses { get; set; }

            /// <summary>
            /// Index starts at 0, Count is set to 100 by its initializer, and OrderBy starts at
            /// CreatedDesc. The DefaultValue attributes repeat those starting values as metadata
            /// and do not set them.
            /// </summary>
            public int Index { get; set; }

            [System.ComponentModel.DefaultValue(100)]
			public int Count { get; set; } = 100;

			[System.ComponentModel.DefaultValue(StiWorkspaceOrderType.CreatedDesc)]
            public StiWorkspaceOrderType OrderBy { get; set; } = StiWorkspaceOrderType.CreatedDesc;

            public List<StiWorkspace> ResultWorkspaces { get; set; }

            /// <summary>
            /// ResultStatuses is a separate list from ResultWorkspaces. ResultTotalCount is an int,
            /// whereas GetCount reports its count as Int64?.
            /// </summary>
            public List<StiWorkspaceStatus> ResultStatuses { get; set; }

            public int ResultTotalCount { get; set; }
        }

        /// <summary>
        /// FetchAllTrial is the only workspace command derived from StiCommand rather than
        /// StiAccountCommand, and it has no input properties, only the ResultWorkspaces list.
        /// </summary>
        internal class FetchAllTrial : StiCommand
        {
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.WorkspaceFetchAllTrial;
                }
            }
			
			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.SupervisorOnly;
				}
			}

            public List<StiWorkspace> ResultWorkspaces { get; set; }
        }

        internal class Get : StiAccountCommand, IStiVersionCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceGet;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.CommandProcessing;
				}
			}

            public bool AllowDeleted { get; set; }

			/// <summary>
			/// Get is the only command here that takes a UserKey alongside the WorkspaceKey.
			/// </summary>
			public string UserKey { get; set; }
			
			public string WorkspaceKey { get; set; }

			public string Version { get; set; }

			public StiQuota ResultQuota { get; set; }
			
			public StiWorkspace ResultWorkspace { get; set; }
		}

		internal class GetByName : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceGetByName;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.CommandProcessing;
				}
			}

            public bool AllowDeleted { get; set; }

            public string WorkspaceName { get; set; }

			public StiWorkspace ResultWorkspace { get; set; }
		}

		internal class GetCount : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceGetCount;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.SupervisorOnly;
				}
			}

            public bool OnlyRegistered { get; set; }

			public bool AllowDeleted { get; set; }

            /// <summary>
            /// ResultCount is nullable, so an unset result is null rather than zero.
            /// </summary>
            public Int64? ResultCount { get; set; }
        }

		internal class Merge : StiAccountCommand, IStiVersionCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceMerge;
				}
			}
			
			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.SupervisorOnly;
				}
			}

			public string UserName { get; set; }

			public string WorkspaceKey { get; set; }
			
			public string Version { get; set; }
		}

		internal class NewName : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceNewName;
				}
			}

			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.SupervisorOnly;
				}
			}

			public string Name { get; set; }

            public string ResultName { get; set; }
        }

        internal class Restore : StiAccountCommand
        {
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.WorkspaceRestore;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return StiCommandPermissions.SupervisorOnly;
                }
            }

            public string WorkspaceKey { get; set; }

            public StiWorkspace ResultWorkspace { get; set; }
        }

        internal class Save : StiAccountCommand
		{
			public override StiCommandIdent Ident
			{
				get
				{
					return StiCommandIdent.WorkspaceSave;
				}
			}
			
			public override StiCommandPermissions Permissions
			{
				get
				{
					return StiCommandPermissions.CommandProcessing;
				}
			}

			/// <summary>
			/// Save keeps the workspace it is given in Workspace and has a separate ResultWorkspace
			/// property, so the sent object and the returned object are held apart.
			/// </summary>
			public StiWorkspace Workspace { get; set; }
						
			public StiWorkspace ResultWorkspace { get; set; }
		}
	}
}
#endregion Stimulsoft.Server.Objects.StiWorkspaceCommands
