/*
 * Executors for developer product commands. Each one casts the context's command to its concrete
 * type and validates input through the MakeWrong chain, returning early when a check flags a
 * problem. It then works on the StiDeveloperProducts table and ends with MakeFine on success, or
 * MakeWrong(e) when an exception escapes. Delete and Save also write to the workspace log, and
 * Save clears the trial flag on the product's workspace. FetchAll resolves the workspace from the
 * command or the session, hides dashboard products when no version is given, and fills in missing
 * subscription ids from the order service. The fetch executors pass false to MakeWrong and
 * MakeFine; the others use the default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server {
    #region Commands

    #region StiDeveloperProductCommandExecutors
    internal static class StiDeveloperProductCommandExecutors {
        internal class Delete : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperProductCommands.Delete;
                try {
                    // The key format is checked before emptiness, so a malformed key is reported
                    // as not correct rather than not specified.
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect("ProductKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified("ProductKey")) return;

                    var product = StiDeveloperProducts.Table.Get(command.ProductKey);
                    // A missing product ends the command as not found, so nothing is deleted or
                    // logged.
                    if (command.MakeWrong().IsNull(product).WithSpecifiedKeyIsNotFound("Product")) return;

                    StiDeveloperProducts.Table.Delete(product);
                    // The log entry is written only after the table delete returns; if the delete
                    // throws, the catch marks the command wrong and nothing is logged.
                    StiWorkspaceLogHelper.Product.Delete(product);
                }
                catch (Exception e) {
                    command.MakeWrong(e);
                    return;
                }
                command.MakeFine();
            }
        }
        internal class FetchAll : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperProductCommands.FetchAll;
                try {
                    // A valid workspace key in the command takes precedence; otherwise the
                    // caller's session workspace is used.
                    var workspaceKey = StiKeyHelper.IsKey(command.WorkspaceKey) ? command.WorkspaceKey : SessionKey.Do(command).WorkspaceKey;
                    command.ResultProducts = StiDeveloperProducts.Table.FetchAll(workspaceKey);
                    // When Version is null, empty or whitespace, dashboard products are filtered
                    // out; any non-blank version keeps them.
                    if (string.IsNullOrWhiteSpace(command.Version)) {
                        command.ResultProducts = command.ResultProducts.Where(p => !p.IsDashboards).ToList();
                    }
                    command.ResultProducts = FetchAdditionalInformation(command.ResultProducts);
                }
                catch (Exception e) {
                    command.MakeWrong(e, false);
                    return;
                }
                command.MakeFine(false);
            }

            /// <summary>
            /// For each cloud product that has a last order but no subscription id, asks the order
            /// service for the id, stores it on the product and saves it, so later fetches skip the
            /// lookup. An error on one product is swallowed so the rest are still processed. A null
            /// list comes back as null, and the same list instance is returned.
            /// </summary>
            private List<StiDeveloperProduct> FetchAdditionalInformation(List<StiDeveloperProduct> products) {
                if (products == null) return null;

                foreach (var product in products) {
                    try {
                        // Skips products that are not cloud, have no last order, or already hold a
                        // subscription id.
                        if (!product.IsCloud || string.IsNullOrWhiteSpace(product.LastOrder) || !string.IsNullOrWhiteSpace(product.SubscriptionId))
                            continue;

                        var subscriptionId = new Sti2CoOrderService(product.LastOrder).GetSubscriptionId();
                        // An empty answer leaves the product untouched and unsaved.
                        if (string.IsNullOrEmpty(subscriptionId))
                            continue;

                        product.SubscriptionId = subscriptionId;
                        StiDeveloperProducts.Table.Save(product);
                    }
                    catch {
                        // ignored
                    }
                }

                return products;
            }
        }
        internal class FetchAllAtServer : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperProductCommands.FetchAllAtServer;
                try {
                    // Unlike FetchAll, there is no workspace filter and no dashboard filter.
                    command.ResultProducts = StiDeveloperProducts.Table.FetchAll();
                }
                catch (Exception e) {
                    command.MakeWrong(e, false);
                    return;
                }
                command.MakeFine(false);
            }
        }
        internal class Get : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperProductCommands.Get;
                try {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect("ProductKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified("ProductKey")) return;

                    var product = StiDeveloperProducts.Table.Get(command.ProductKey);
                    // Access is denied only when a product is found in another workspace and the
                    // caller is neither a supervisor nor in the core context. When no product is
                    // found, ResultProduct becomes null and the command still ends fine.
                    if (command.MakeWrong().IsTrue(product != null && SessionKey.Do(command).WorkspaceKey != product.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    command.ResultProduct = product;
                }
                catch (Exception e) {
                    command.MakeWrong(e);
                    return;
                }
                command.MakeFine();
            }
        }
        internal class Save : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperProductCommands.Save;
                try {
                    if (command.MakeWrong().IsNull(command.Product).IsNotSpecified("Product")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.Product.Key).IsNotCorrect("Product.Key")) return;

                    // Non-supervisors are always placed in their own session workspace;
                    // supervisors keep the workspace they sent unless it is empty.
                    if (!SessionKey.Do(command).IsSupervisor || StiKeyHelper.IsEmptyKey(command.Product.WorkspaceKey))
                        command.Product.WorkspaceKey = SessionKey.Do(command).WorkspaceKey;

                    // The previous row is read before the save so WriteToWorkspaceLog can tell a
                    // change from a new product.
                    var oldProduct = StiDeveloperProducts.Table.Get(command.Product.Key);

                    StiDeveloperProducts.Table.Save(command.Product);
                    WriteToWorkspaceLog(command, oldProduct);

                    // Saving a product turns off its workspace's trial flag; the workspace is
                    // saved only when the flag was set.
                    var workspace = StiWorkspaces.Table.Get(command.Product.WorkspaceKey);
                    if (workspace != null && workspace.IsTrial)  {
                        workspace.IsTrial = false;
                        StiWorkspaces.Table.Save(workspace);
                    }

                    command.ResultProduct = command.Product;
                }
                catch (Exception e) {
                    command.MakeWrong(e);
                    return;
                }
                command.MakeFine();
            }

            /// <summary>
            /// Logs a change when a product with the same key existed before the save; otherwise
            /// logs a new product.
            /// </summary>
            private static void WriteToWorkspaceLog(StiDeveloperProductCommands.Save command, StiDeveloperProduct oldProduct) {
                if (oldProduct != null) StiWorkspaceLogHelper.Product.Change(command.Product);
                else StiWorkspaceLogHelper.Product.New(command.Product);
            }
        }
        internal class SaveWhiteLabel : StiCommandExecutor {
            public override void RunCommand(StiCommandContext context) {
                var command = context.Command as StiDeveloperProductCommands.SaveWhiteLabel;
                try {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect("Product.Key")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified("Product.Key")) return;

                    var user = SessionKey.Do(command).User;
                    // DeveloperRole is tested as a bit flag, so any role combination that includes
                    // Owner passes.
                    if (command.MakeWrong().IsFalse((user.DeveloperRole & StiDeveloperRole.Owner) > 0).AccessDenied("Only Owner user can change white label parameters!")) return;

                    var product = StiDeveloperProducts.Table.Get(command.ProductKey);
                    // Only the two white-label product idents accept these fields.
                    if (command.MakeWrong().IsFalse(product.Ident == StiDeveloperProductIdent.ReportViewerWhiteLabel || product.Ident == StiDeveloperProductIdent.ReportDesignerWhiteLabel).AccessDenied("This product type does not support white labeling!")) return;
                    // A logo with Length 100001 is rejected and one with 100000 passes; the
                    // favicon limit is 10000; a null logo or favicon skips its check.
                    if (command.MakeWrong().IsTrue(command.ProductLogo != null && command.ProductLogo.Length > 100000).OutOfRange("You cannot save the product logo with size more than 100kb!")) return;
                    if (command.MakeWrong().IsTrue(command.ProductFavIcon != null && command.ProductFavIcon.Length > 10000).OutOfRange("You cannot save the product favicon with size more than 10kb!")) return;

                    // All five white-label fields are overwritten, so a null value in the command
                    // clears the stored one.
                    product.ProductName = command.ProductName;
                    product.ProductLogo = command.ProductLogo;
                    product.ProductFavIcon = command.ProductFavIcon;
                    product.ProductDescription = command.ProductDescription;
                    product.ProductUrl = command.ProductUrl;
                    StiDeveloperProducts.Table.Save(product);
                }
                catch (Exception e) {
                    command.MakeWrong(e);
                    return;
                }
                command.MakeFine();
            }
        }
    }
    #endregion
    #endregion
}
