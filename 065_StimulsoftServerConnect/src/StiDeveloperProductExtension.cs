/*
 * Server operations for a developer product, written as extensions on the object: finding its
 * connection, delete, refresh and save. Delete and refresh go through the Developers connection's
 * Products collection by key, while save sends a Save command through the main connection. The
 * Async variants of refresh and save run the synchronous method with Task.Run; DeleteAsync returns
 * the collection's delete task. IsStored is checked before delete and refresh, and updated by
 * Delete and Save.
 */
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiDeveloperProductExtension
    {
        public static StiServerConnection Connection(this StiDeveloperProduct product)
        {
            return StiServerConnection.GetConnection(product);
        }

        /// <summary>
        /// Returns the Developers connection.
        /// </summary>
        public static StiDeveloperConnection DeveloperConnection(this StiDeveloperProduct product)
        {
            return StiServerConnection.GetConnection(product).Developers;
        }

        public static Task DeleteAsync(this StiDeveloperProduct developerProduct)
        {
            return developerProduct.DeveloperConnection().Products.DeleteByKeyAsync(developerProduct.Key);
        }

        /// <summary>
        /// The stored flag is cleared only after DeleteByKey returns, so a failed delete leaves the
        /// product marked as stored.
        /// </summary>
        public static void Delete(this StiDeveloperProduct developerProduct)
        {
            developerProduct.CheckIsStored();
            developerProduct.DeveloperConnection().Products.DeleteByKey(developerProduct.Key);
            developerProduct.IsStored = false;
        }

        public static async Task<StiDeveloperProduct> RefreshAsync(this StiDeveloperProduct developerProduct)
        {
            return await Task.Run(() => developerProduct.Refresh());
        }

        /// <summary>
        /// Pulls the server copy by key and loads its serialized form into this instance, so
        /// callers holding it see fresh values; an unknown key throws NullReferenceException.
        /// </summary>
        public static StiDeveloperProduct Refresh(this StiDeveloperProduct developerProduct)
        {
            developerProduct.CheckIsStored();

            var onlineProduct = developerProduct.DeveloperConnection().Products.GetByKey(developerProduct.Key);
            if (onlineProduct == null) throw new System.NullReferenceException("This product is not found on the server!");

            string data = onlineProduct.SaveToString();
            developerProduct.LoadFromString(data);

            return developerProduct;
        }

        public static async Task<StiDeveloperProduct> SaveAsync(this StiDeveloperProduct developerProduct)
        {
            return await Task.Run(() => developerProduct.Save());
        }

        /// <summary>
        /// IsStored becomes true only if RunCommand returns without throwing; the same instance is
        /// returned.
        /// </summary>
        public static StiDeveloperProduct Save(this StiDeveloperProduct developerProduct)
        {
            var command = new StiDeveloperProductCommands.Save() { Product = developerProduct };
            developerProduct.Connection().RunCommand(command);
            developerProduct.IsStored = true;

            return developerProduct;
        }
    }
}
