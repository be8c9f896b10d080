/*
 * Executes order commands. Each nested executor casts the context's command to its own command
 * type, validates inputs through the MakeWrong chain, reads or writes the StiOrders table, and
 * stores its result on the command before MakeFine marks success. A failed check has already
 * recorded its error on the command, so the executor just returns; any exception is caught and
 * recorded with MakeWrong(e). Workspace checks compare the session's workspace with the order's
 * and let supervisors and core contexts through. Some executors dispatch on the order's gateway
 * name to a PayPro or 2Co service keyed by the order Id to get live data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiOrderCommands;

namespace Stimulsoft.Server
{
    internal static class StiOrderCommandExecutors
    {
        internal class GetAPIOrder : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.GetAPIOrder;

                try
                {
                    // The key's format is checked before its emptiness; each check returns early
                    // with its own error already set on the command.
                    if (command.MakeWrong().IsNotCorrectKey(command.OrderKey).IsNotCorrect("OrderKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.OrderKey).IsNotSpecified("OrderKey")) return;

                    var order = StiOrders.Table.Get(command.OrderKey);

                    // The condition is false when the order is null, so a missing order is not
                    // denied here; an existing order from another workspace is denied unless the
                    // session is a supervisor or the context is core.
                    if (command.MakeWrong().IsTrue(order != null && SessionKey.Do(command).WorkspaceKey != order.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore)
                        .AccessDenied("You can get an order only from your workspace!"))
                        return;

                    command.ResultOrder = this.GetAPIOrderInternal(order);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Returns the gateway's order data as a string, or null when the order has no Id, no
            /// gateway, or a gateway other than paypro, checkout or avangate. The gateway name is
            /// lowercased first, so "PayPro" and "paypro" both match.
            /// </summary>
            private string GetAPIOrderInternal(StiOrder order)
            {
                if (string.IsNullOrWhiteSpace(order.Id)) return null;

                var gateway = order.Gateway?.ToLowerInvariant();
                if (string.IsNullOrWhiteSpace(gateway)) return null;

                switch (gateway)
                {
                    case "paypro":
                        {
                            var payproService = new StiPayProService(order.Id);
                            // The async call is waited on synchronously, blocking this thread; an
                            // exception it throws surfaces in RunCommand's catch and is recorded
                            // on the command.
                            return payproService.GetDataJson(false).GetAwaiter().GetResult();
                        }
                    case "checkout":
                    case "avangate":
                        {
                            var checkoutService = new Sti2CoOrderService(order.Id);
                            // First() throws when the service returns no orders, and that
                            // exception is recorded by RunCommand's catch.
                            return checkoutService.GetOrders().First().SaveToString();
                        }
                }

                return null;
            }
        }

        internal class GetInvoice : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.GetInvoice;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.OrderKey).IsNotCorrect("OrderKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.OrderKey).IsNotSpecified("OrderKey")) return;

                    var order = StiOrders.Table.Get(command.OrderKey);

                    if (command.MakeWrong().IsTrue(order != null && SessionKey.Do(command).WorkspaceKey != order.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore)
                        .AccessDenied("You can get an order only from your workspace!"))
                        return;

                    // Here a missing order is reported as not found, after the workspace check,
                    // instead of yielding a null result.
                    if (command.MakeWrong().IsNull(order).IsNotFound("Order")) return;

                    command.ResultInvoice = this.GetInvoicePdf(order);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Uses the same gateway dispatch as the API order lookup but asks the service for the
            /// invoice PDF; unknown or blank gateways give a null invoice.
            /// </summary>
            private string GetInvoicePdf(global::Stimulsoft.Server.Objects.StiOrder order)
            {
                if (string.IsNullOrWhiteSpace(order.Id)) return null;

                var gateway = order.Gateway?.ToLowerInvariant();
                if (string.IsNullOrWhiteSpace(gateway)) return null;

                switch (gateway)
                {
                    case "paypro":
                        {
                            var payproService = new StiPayProService(order.Id);
                            return payproService.GetInvoicePdf();
                        }
                    case "checkout":
                    case "avangate":
                        {
                            var checkoutService = new Sti2CoOrderService(order.Id);
                            return checkoutService.GetInvoicePdf();
                        }
                }

                return null;
            }
        }

        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.Delete;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.OrderKey).IsNotCorrect("OrderKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.OrderKey).IsNotSpecified("OrderKey")) return;

                    var order = StiOrders.Table.Get(command.OrderKey);

                    // A key that is well-formed but absent from the table is reported as not found
                    // before any delete is attempted.
                    if (command.MakeWrong().IsNull(order).WithSpecifiedKeyIsNotFound("Order")) return;

                    StiOrders.Table.Delete(order);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }
        }

        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.FetchAll;

                try
                {
                    bool isSupervisor = SessionKey.Do(command).IsSupervisor;
                    string sessionWorkspaceKey = SessionKey.Do(command).WorkspaceKey;
                    // A non-supervisor's command key is used only if it is a valid key, otherwise
                    // the session's workspace; a supervisor's command key is used as given.
                    // Example: a supervisor sending an empty WorkspaceKey gets an empty
                    // workspaceKey, a null workspace below, and still passes the next check.
                    string workspaceKey = (StiKeyHelper.IsKey(command.WorkspaceKey) || isSupervisor) ? command.WorkspaceKey : sessionWorkspaceKey;
                    var workspace = StiKeyHelper.IsEmptyKey(workspaceKey) ? null : StiWorkspaces.Table.Get(workspaceKey);

                    // A null workspace stops only non-supervisors; supervisors continue with an
                    // empty or unknown key.
                    if (command.MakeWrong().IsTrue(workspace == null && !isSupervisor).IsNotRecognized("Workspace")) return;

                    if (command.MakeWrong().IsTrue(workspaceKey != sessionWorkspaceKey && !isSupervisor && !context.IsCore)
                        .AccessDenied("You can fetch orders only from your workspace!"))
                        return;

                    // Index and Count are optional; only negative values are rejected, so zero
                    // passes.
                    if (command.MakeWrong().IsTrue(command.Index != null && command.Index < 0).IsNotCorrect("Index less zero")) return;
                    if (command.MakeWrong().IsTrue(command.Count != null && command.Count < 0).IsNotCorrect("Count less zero")) return;

                    // With neither Index nor Count, every order of the workspace is fetched; with
                    // either one set, both go to the paged overload, nulls included.
                    // ResultTotalCount is the unpaged workspace count in both branches.
                    if (command.Index == null && command.Count == null)
                    {
                        command.ResultOrders = StiOrders.Table.FetchAll(workspaceKey);
                        command.ResultTotalCount = StiOrders.Table.Count(workspaceKey);
                    }
                    else
                    {
                        command.ResultOrders = StiOrders.Table.FetchAll(workspaceKey, command.Index, command.Count);
                        command.ResultTotalCount = StiOrders.Table.Count(workspaceKey);
                    }

                    command.ResultOrders = this.FetchAdditionalInformation(command.ResultOrders);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, false);
                    return;
                }

                command.MakeFine(false);
            }

            /// <summary>
            /// Keeps the first order of each Id, then for orders without a currency fills Currency
            /// and Amount from the gateway and saves them back. Example: orders with Ids A, A, B
            /// return two orders; orders with a null Id also collapse into one. Errors for one
            /// order are swallowed, so that order stays unchanged and the loop goes on.
            /// </summary>
            private List<StiOrder> FetchAdditionalInformation(List<StiOrder> orders)
            {
                if (orders == null) return null;

                // Delete visual duplicates.
                orders = orders.GroupBy(o => o.Id).Select(o => o.First()).ToList();

                foreach (var order in orders)
                {
                    try
                    {
                        // Orders already carrying a currency skip the gateway call, so the remote
                        // lookup repeats on later fetches only until a currency has been stored.
                        if (!string.IsNullOrWhiteSpace(order.Currency)) continue;

                        var orderInformation = this.GetAdditionalOrderInformation(order);
                        if (orderInformation == null) continue;

                        // The gateway's currency is uppercased and saved with its amount; if the
                        // gateway gives no currency, the order is saved still blank and will be
                        // looked up again on the next fetch.
                        if (orderInformation.Amount == 0M || string.IsNullOrWhiteSpace(order.Currency))
                        {
                            order.Currency = orderInformation.Currency?.ToUpperInvariant();
                            order.Amount = orderInformation.Amount;
                            StiOrders.Table.Save(order);
                        }
                    }
                    catch
                    {
                    }
                }

                return orders;
            }

            /// <summary>
            /// Same dispatch as the other gateway lookups, but the gateway name is also trimmed,
            /// and for 2Co an empty result yields null through FirstOrDefault, so the order is
            /// skipped instead of throwing.
            /// </summary>
            private StiOrder GetAdditionalOrderInformation(StiOrder order)
            {
                if (string.IsNullOrWhiteSpace(order.Id)) return null;

                var gateway = order.Gateway?.ToLowerInvariant()?.Trim();
                if (string.IsNullOrWhiteSpace(gateway)) return null;

                switch (gateway)
                {
                    case "paypro":
                        {
                            var payproService = new StiPayProService(order.Id);
                            return payproService.GetOrder();
                        }
                    case "checkout":
                    case "avangate":
                        {
                            var checkoutService = new Sti2CoOrderService(order.Id);
                            return checkoutService.GetOrders().FirstOrDefault();
                        }
                }

                return null;
            }
        }

        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.Get;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.OrderKey).IsNotCorrect("OrderKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.OrderKey).IsNotSpecified("OrderKey")) return;

                    var order = StiOrders.Table.Get(command.OrderKey);

                    if (command.MakeWrong().IsTrue(order != null && SessionKey.Do(command).WorkspaceKey != order.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore)
                        .AccessDenied("You can get an order only from your workspace!"))
                        return;

                    // A missing order leaves ResultOrder null while the command still succeeds.
                    command.ResultOrder = order;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }
        }

        internal class GetById : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.GetById;

                try
                {
                    // Order Ids are free-form strings, so only blankness is checked, not key
                    // format.
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.OrderId)).IsNotSpecified("OrderId")) return;

                    // The lookup is already scoped to the session's workspace; FirstOrDefault
                    // takes the first of any matches and gives null when there are none.
                    var order = StiOrders.Table.GetById(command.OrderId, SessionKey.Do(command).WorkspaceKey).FirstOrDefault();

                    if (command.MakeWrong().IsTrue(order != null && SessionKey.Do(command).WorkspaceKey != order.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore)
                        .AccessDenied("You can get an order only from your workspace!"))
                        return;

                    command.ResultOrder = order;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }
        }

        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as Objects.StiOrderCommands.Save;

                try
                {
                    // Order is checked for null before Order.Key is read, so the key check never
                    // dereferences a missing order.
                    if (command.MakeWrong().IsNull(command.Order).IsNotSpecified("Order")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.Order.Key).IsNotCorrect("Order.Key")) return;

                    // Supervisors save the order exactly as given, with no workspace assignment
                    // and no workspace log entry.
                    if (SessionKey.Do(command).IsSupervisor)
                    {
                        StiOrders.Table.Save(command.Order);
                    }
                    else
                    {
                        // An existing valid WorkspaceKey on the order is kept; otherwise the
                        // session's workspace is assigned. Example: an order with an empty
                        // WorkspaceKey saved by a workspace user is stored under that user's
                        // workspace.
                        command.Order.WorkspaceKey = StiKeyHelper.IsKey(command.Order.WorkspaceKey) ? command.Order.WorkspaceKey : SessionKey.Do(command).WorkspaceKey;
                        StiOrders.Table.Save(command.Order);

                        // The log entry is written only after the save succeeds, since a failed
                        // save throws to the catch first.
                        StiWorkspaceLogHelper.Order.New(command.Order);
                    }

                    // The same instance is returned, including any WorkspaceKey filled in above.
                    command.ResultOrder = command.Order;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e);
                    return;
                }

                command.MakeFine(true);
            }
        }

    }
}
