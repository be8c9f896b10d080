/*
 * Works with orders on the server. Each method builds a StiOrderCommands command, sends it with
 * RunCommand on the shared StiServerConnection and reads the result from the command it gets back.
 * Orders that come back are passed to Keep and marked IsStored. New only builds an order for the
 * current workspace and runs no command. Each async method runs its synchronous twin on the thread
 * pool.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiOrderConnection
    {
        private StiServerConnection connection;

        internal StiOrderConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        
        /// <summary>
        /// Runs DeleteByKey on a thread-pool thread, so an exception from RunCommand surfaces when
        /// the task is awaited.
        /// </summary>
        public async Task DeleteByKeyAsync(string key)
        {
            await Task.Run(() => DeleteByKey(key));
        }

        public void DeleteByKey(string key)
        {
            var c = new StiOrderCommands.Delete { OrderKey = key };
            connection.RunCommand(c);
        }

        public async Task<List<StiOrder>> FetchAllAsync(string workspaceKey = null)
        {
            var f = await Task.Run(() => FetchAll(workspaceKey));
            return f;
        }

        public List<StiOrder> FetchAll(string workspaceKey = null)
        {
            var c = new StiOrderCommands.FetchAll { WorkspaceKey = workspaceKey };
            // RunCommand hands back a command object, and the cast recovers the FetchAll so that
            // ResultOrders can be read.
            c = connection.RunCommand(c) as StiOrderCommands.FetchAll;

            // A null list is returned as null, not as an empty list. Otherwise every order is kept
            // on the connection and flagged as stored.
            if (c.ResultOrders != null)
            {
                c.ResultOrders.ForEach(f => {
                    connection.Keep(f);
                    f.IsStored = true;
                });
            }

            return c.ResultOrders;
        }

        public async Task<StiOrder> GetByKeyAsync(string key)
        {
            var f = await Task.Run(() => GetByKey(key));
            return f;
        }

        public StiOrder GetByKey(string key)
        {
            var c = new StiOrderCommands.Get { OrderKey = key };
            c = connection.RunCommand(c) as StiOrderCommands.Get;

            if (c.ResultOrder != null)
            {
                connection.Keep(c.ResultOrder);
                c.ResultOrder.IsStored = true;
            }

            return c.ResultOrder;
        }

        public async Task<StiOrder> GetByIdAsync(string orderId)
        {
            var f = await Task.Run(() => GetById(orderId));
            return f;
        }

        /// <summary>
        /// Looks an order up by its Id, the value New takes as orderId, rather than by its Key, and
        /// uses the separate GetById command.
        /// </summary>
        public StiOrder GetById(string orderId)
        {
            var c = new StiOrderCommands.GetById { OrderId = orderId };
            c = connection.RunCommand(c) as StiOrderCommands.GetById;

            if (c.ResultOrder != null)
            {
                connection.Keep(c.ResultOrder);
                c.ResultOrder.IsStored = true;
            }

            return c.ResultOrder;
        }

        /// <summary>
        /// Builds the order in memory and returns what Keep gives back. IsStored is not set. The
        /// workspace key is read from Workspaces.Current, so a current workspace must exist or the
        /// property chain throws. Example: New("A1", "gw", "card") gives Amount 0 and Discount 0.
        /// </summary>
        public StiOrder New(string orderId, string gateway, string paymentMethod, decimal amount = 0, int discount = 0)
        {
            return connection.Keep(new StiOrder
            {
                Id = orderId,
                Gateway = gateway,
                PaymentMethod = paymentMethod,
                Amount = amount,
                Discount = discount,
                WorkspaceKey = connection.Accounts.Workspaces.Current.Key
            });
        }
    }
}
