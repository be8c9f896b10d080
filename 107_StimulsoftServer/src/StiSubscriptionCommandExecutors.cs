/*
 * Carries out the subscription commands for a developer product: reading its subscription,
 * history, payment info, next renewal price or last invoice, and switching recurring billing and
 * renewal notifications on or off. Each nested executor follows the same path: cast the context's
 * command, check the product key's format and then its presence, load the product, apply the
 * workspace access rule, then make one call on a subscription or order service built from the
 * product. Read results go into a Result property on the command. Any guard that fires, or any
 * exception, ends the run before MakeFine, so success is recorded only when the whole path
 * completes.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Connect;
using System.Xml.Serialization;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server
{
    #region Subscription
    internal static class StiSubscriptionCommandExecutors
    {
        /// <summary>
        /// Turns off recurring billing on the product's subscription; the opposite of
        /// PostRecurringBilling.
        /// </summary>
        internal class DeleteRecurringBilling : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                // The command type is the class of the same name nested in
                // StiSubscriptionCommands; the as-cast gives null for any other command type.
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.DeleteRecurringBilling;
                try
                {
                    // Each guard returns early when its condition holds, and the error is recorded
                    // through the MakeWrong chain. The format check runs first; a key in a valid
                    // format can still be empty, so the next guard covers that case.
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    // The lookup can return null for a key that matches no product.
                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    // Access is denied only when all four conditions hold: the product exists, its
                    // workspace differs from the session's, the session is not a supervisor, and
                    // the call is not from core. For example, a supervisor in workspace A can
                    // reach a product in workspace B, while an ordinary user in A cannot.
                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    // The product's SubscriptionId is the only link to the external subscription;
                    // every subscription executor here builds its service from it in the same way.
                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    subscriptionService.DisableRecurringBilling();
                }
                catch (Exception ex)
                {
                    // Failures from the service call land here as well as failures from validation
                    // code, and the command is marked wrong with the exception. The return skips
                    // MakeFine.
                    command.MakeWrong(ex, true);
                    return;
                }

                // Reached only when no guard returned and nothing threw.
                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Turns off renewal notifications; it uses the same guards and access rule as
        /// DeleteRecurringBilling and differs only in the service call.
        /// </summary>
        internal class DeleteRenewalNotifications : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.DeleteRenewalNotifications;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    subscriptionService.DisableRenewalNotifications();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Reads the subscription without changing it and returns it through ResultSubscription.
        /// </summary>
        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.Get;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    var subscription = subscriptionService.RetriveSubscription();

                    // The result is stored before MakeFine runs, so a caller sees it together with
                    // the success state.
                    command.ResultSubscription = subscription;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Returns the subscription's history from RetrieveHistorySubscription in
        /// ResultSubscriptionHistory.
        /// </summary>
        internal class GetHistory : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.GetHistory;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    var result = subscriptionService.RetrieveHistorySubscription();

                    command.ResultSubscriptionHistory = result;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Unlike the other executors, it works from the product's LastOrder through an order
        /// service, not from its subscription id.
        /// </summary>
        internal class GetInvoice : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.GetInvoice;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var lastOrder = stiDeveloperProduct.LastOrder;
                    // A product with no last order is reported as "Order" not found, and no
                    // invoice is requested.
                    if (command.MakeWrong().IsNull(lastOrder).IsNotFound("Order")) return;

                    var orderService = new Sti2CoOrderService(lastOrder);
                    // The invoice PDF from the order service is passed back unchanged in
                    // ResultInvoice.
                    var result = orderService.GetInvoicePdf();

                    command.ResultInvoice = result;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Returns the subscription's payment details in ResultPaymentInfo.
        /// </summary>
        internal class GetPaymentInfo : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.GetPaymentInfo;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    var paymentInfo = subscriptionService.RetrievePaymentInfo();

                    command.ResultPaymentInfo = paymentInfo;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Returns the price of the next renewal in ResultNextRenewalPrice.
        /// </summary>
        internal class GetSubscriptionNextRenewalPrice : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.GetSubscriptionNextRenewalPrice;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionId = stiDeveloperProduct.SubscriptionId;
                    var subscriptionService = new Sti2CoSubscriptionService(subscriptionId);
                    var nextRenewalPrice = subscriptionService.RetrieveNextRenewalPrice();

                    command.ResultNextRenewalPrice = nextRenewalPrice;
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Turns recurring billing back on; the counterpart of DeleteRecurringBilling.
        /// </summary>
        internal class PostRecurringBilling : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.PostRecurringBilling;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    subscriptionService.EnableRecurringBilling();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        /// <summary>
        /// Turns renewal notifications back on; the counterpart of DeleteRenewalNotifications.
        /// </summary>
        internal class PostRenewalNotifications : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Stimulsoft.Server.Objects.StiSubscriptionCommands.PostRenewalNotifications;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.ProductKey).IsNotCorrect(nameof(command.ProductKey))) return;

                    if (command.MakeWrong().IsEmptyKey(command.ProductKey).IsNotSpecified(nameof(command.ProductKey))) return;

                    var stiDeveloperProduct = StiDeveloperProducts.Table.Get(command.ProductKey);

                    if (command.MakeWrong().IsTrue(stiDeveloperProduct != null && SessionKey.Do(command).WorkspaceKey != stiDeveloperProduct.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a product only from your workspace!")) return;

                    var subscriptionService = new Sti2CoSubscriptionService(stiDeveloperProduct.SubscriptionId);
                    subscriptionService.EnableRenewalNotifications();
                }
                catch (Exception ex)
                {
                    command.MakeWrong(ex, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
    }
    #endregion
}
