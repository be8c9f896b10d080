/*
 * Declares public order commands as nested types of a static class that has no state. All derive
 * from StiAccountCommand. FetchAll and GetInvoice require UserOrHigher, and every other command is
 * SupervisorOnly. Lookups go by OrderKey, except GetById, which takes OrderId. Answers come back
 * on the same object in Result-prefixed properties: as an StiOrder for Get, GetById and Save, but
 * as strings for GetAPIOrder and GetInvoice.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiOrderCommands
    {
        #region Delete
        public class Delete : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string OrderKey { get; set; }
            #endregion
        }
        #endregion

        #region FetchAll
        public class FetchAll : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string WorkspaceKey { get; set; }

            /// <summary>
            /// Both ends of the paging window are nullable. ResultTotalCount is a plain int, so it
            /// reads 0 until set rather than null.
            /// </summary>
            public int? Index { get; set; }

            public int? Count { get; set; }

            public List<StiOrder> ResultOrders { get; set; }

            /// <summary>
            /// A count separate from the ResultOrders list, so it need not equal the number of
            /// entries in one page.
            /// </summary>
            public int ResultTotalCount { get; set; }
            #endregion
        }
        #endregion

        #region Get
        public class Get : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string OrderKey { get; set; }

            public StiOrder ResultOrder { get; set; }
            #endregion
        }
        #endregion

        #region GetAPIOrder
        public class GetAPIOrder : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderGetAPIOrder;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string OrderKey { get; set; }

            /// <summary>
            /// Takes the same OrderKey input as Get, but the answer is typed as a string rather
            /// than StiOrder.
            /// </summary>
            public string ResultOrder { get; set; }
            #endregion
        }
        #endregion

        #region GetById
        public class GetById : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderGetById;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            /// <summary>
            /// Looks up by OrderId instead of OrderKey. The result type is the same as for Get.
            /// </summary>
            public string OrderId { get; set; }

            public StiOrder ResultOrder { get; set; }
            #endregion
        }
        #endregion

        #region GetInvoice
        public class GetInvoice : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderGetInvoice;

            /// <summary>
            /// UserOrHigher, like FetchAll, although it names one order by key as the
            /// SupervisorOnly commands do.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public string OrderKey { get; set; }
            
            public string ResultInvoice { get; set; }
            #endregion
        }
        #endregion
        
        #region Save
        public class Save : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.OrderSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            /// <summary>
            /// The input is held in Order and the answer in ResultOrder, as two separate
            /// properties.
            /// </summary>
            public StiOrder Order { get; set; }

            public StiOrder ResultOrder { get; set; }
            #endregion
        }
        #endregion
    }
}
