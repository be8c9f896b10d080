/*
 * Defines four internal commands that link users and products, all UserOrHigher and all derived
 * from StiAccountCommand. Two read the links from either side, by UserKey or by ProductKey, and
 * return StiUserProduct lists. The other two save links from either side, pairing one key with an
 * array of keys of the other kind.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiUserProductCommands
    {
        #region Commands

        internal class GetProductsByUser : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.UserProductGetProductsByUser;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string UserKey { get; set; }

            public List<StiUserProduct> ResultUserProducts { get; set; }

            #endregion
        }

        /// <summary>
        /// Mirror of GetProductsByUser, with the same result list type but keyed by product instead
        /// of user.
        /// </summary>
        internal class GetUsersByProduct : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.UserProductGetUsersByProduct;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public List<StiUserProduct> ResultUserProducts { get; set; }

            #endregion
        }

        /// <summary>
        /// Pairs one UserKey with a ProductKeys array. SaveUsers is the mirror, taking one
        /// ProductKey and an array of UserKeys.
        /// </summary>
        internal class SaveProducts : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.UserProductSaveProducts;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string UserKey { get; set; }

            /// <summary>
            /// A null array and an empty array are different values here, and nothing in this class
            /// turns one into the other.
            /// </summary>
            public string[] ProductKeys { get; set; }

            #endregion
        }

        internal class SaveUsers : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.UserProductSaveUsers;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public string[] UserKeys { get; set; }

            #endregion
        }

        #endregion
    }
}
