/*
 * Extension methods that tie an order to the server connection it is registered with and run
 * delete, refresh and save against it. Each call looks up that connection from the order itself
 * through GetConnection. Refresh and Delete require IsStored first, while Save sets the flag and
 * Delete clears it.
 */
using System;
using Stimulsoft.Base;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiOrderExtension
    {
        #region Methods
        public static StiServerConnection Connection(this StiOrder order)
        {
            return StiServerConnection.GetConnection(order);
        }
        public static StiAccountConnection AccountConnection(this StiOrder order)
        {
            return StiServerConnection.GetConnection(order).Accounts;
        }
        public static Task DeleteAsync(this StiOrder order)
        {
            // This async path calls the orders connection directly, so it neither checks nor
            // clears IsStored the way Delete does.
            return order.AccountConnection().Orders.DeleteByKeyAsync(order.Key);
        }
        public static void Delete(this StiOrder order)
        {
            order.CheckIsStored();
            order.AccountConnection().Orders.DeleteByKey(order.Key);
            order.IsStored = false;
        }
        public static async Task<StiOrder> RefreshAsync(this StiOrder order)
        {
            var result = await Task.Run(() => { return order.Refresh(); });
            return result;
        }
        public static StiOrder Refresh(this StiOrder order)
        {
            order.CheckIsStored();

            var con = order.AccountConnection().Orders.GetByKey(order.Key);
            if (con == null) throw new NullReferenceException("This order is not found on the server!");

            // Copying through the string form updates this same instance, so existing references
            // to the order see the server values.
            var orderString = con.SaveToString();
            order.LoadFromString(orderString);

            return order;
        }
        public static async Task<StiOrder> SaveAsync(this StiOrder order)
        {
            var result = await Task.Run(() => { return order.Save(); });
            return result;
        }
        public static StiOrder Save(this StiOrder order)
        {
            var commandResult = new Objects.StiOrderCommands.Save
            {
                Order = order
            };

            order.Connection().RunCommand(commandResult);
            order.IsStored = true;

            return order;
        }
        #endregion
    }
}
