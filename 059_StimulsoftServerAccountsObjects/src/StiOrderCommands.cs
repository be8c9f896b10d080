/*
 * Defines the order operations as public command classes nested in a static container, each
 * deriving from StiAccountCommand with a fixed StiCommandIdent. Unlike the notification commands,
 * every order command here returns StiCommandPermissions.SupervisorOnly from Permissions. Inputs
 * and results sit as properties on the same object. An order can be addressed by key or by id, or
 * fetched as a batch for a workspace.
 */
using System.Collections.Generic;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Accounts.Objects
{
    /// <summary>
    /// Public, unlike the notification and role containers, so these commands are visible outside
    /// this assembly.
    /// </summary>
    public static class StiOrderCommands
    {
        #region Commands

        public class Delete : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.OrderDelete;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    // Each command in this container returns the same SupervisorOnly value.
                    return StiCommandPermissions.SupervisorOnly;
                }
            }
            #endregion

            #region Input parameters.
            public string OrderKey { get; set; }
            #endregion
        }

        public class FetchAll : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.OrderFetchAll;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return StiCommandPermissions.SupervisorOnly;
                }
            }
            #endregion

            #region Input parameters.
            public string WorkspaceKey { get; set; }
            /// <summary>
            /// Nullable, so leaving Index or Count unset is distinct from passing zero. No range
            /// check is made here.
            /// </summary>
            public int? Index { get; set; }
            public int? Count { get; set; }
            #endregion

            #region Results
            public List<StiOrder> ResultOrders { get; set; }
            /// <summary>
            /// Kept apart from ResultOrders, so a total can be reported independently of how many
            /// orders the list holds. Because it is non-nullable, it reads 0 until assigned.
            /// </summary>
            public int ResultTotalCount { get; set; }
            #endregion
        }

        /// <summary>
        /// Looks an order up by OrderId, whereas Get below uses OrderKey. Both expose a single
        /// ResultOrder.
        /// </summary>
        public class GetById : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.OrderGetById;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return StiCommandPermissions.SupervisorOnly;
                }
            }
            #endregion

            #region Input parameters.
            public string OrderId { get; set; }
            #endregion

            #region Results
            public StiOrder ResultOrder { get; set; }
            #endregion
        }

        public class Get : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.OrderGet;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return StiCommandPermissions.SupervisorOnly;
                }
            }
            #endregion

            #region Input parameters.
            public string OrderKey { get; set; }
            #endregion

            #region Results
            public StiOrder ResultOrder { get; set; }
            #endregion
        }

        /// <summary>
        /// Has both an input Order and a separate ResultOrder. Nothing in this class links the two
        /// properties.
        /// </summary>
        public class Save : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident
            {
                get
                {
                    return StiCommandIdent.OrderSave;
                }
            }

            public override StiCommandPermissions Permissions
            {
                get
                {
                    return StiCommandPermissions.SupervisorOnly;
                }
            }
            #endregion

            #region Input parameters.
            public StiOrder Order { get; set; }
            #endregion

            #region Results
            public StiOrder ResultOrder { get; set; }
            #endregion
        }

        #endregion
    }
}
