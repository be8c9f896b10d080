/*
 * Manages developer product records: delete by key, fetch lists, fetch one by key, and create new
 * products. FetchAll picks one of three server commands from its arguments. It then registers
 * every returned product with the connection's Keep and marks it IsStored. New builds a product
 * locally and stamps it with the key of the connection's current workspace, so
 * Accounts.Workspaces.Current must be set before calling it. Async methods wrap the synchronous
 * ones in Task.Run.
 */
using System;

using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public class StiDeveloperProductConnection
    {
        #region Properties    
        StiServerConnection connection;
		#endregion

		#region Methods

		public async Task DeleteByKeyAsync(string key)
        {
            await Task.Run(()=> this.DeleteByKey(key));
        }

        public void DeleteByKey(string key)
        {
            var cmd = new StiDeveloperProductCommands.Delete();
            cmd.ProductKey = key;

            this.connection.RunCommand(cmd);
        }

        /// <summary>
        /// The third flag reaches FetchAll's allowFetchAllAtWorkspace by position.
        /// </summary>
        public async Task<List<StiDeveloperProduct>> FetchAllAsync(string workspaceKey = null, bool allowAllAtServer = false, bool allowFetchAllAtWorspace= false)
        {
            var task = await Task.Run(()=> this.FetchAll(workspaceKey, allowAllAtServer, allowFetchAllAtWorspace));
            return task;
        }

        public List<StiDeveloperProduct> FetchAll(string workspaceKey = null, bool allowAllAtServer = false, bool allowFetchAllAtWorkspace = false)
        {
            // Exactly one of the three branches below assigns this. Example: with workspaceKey
            // null and both flags false, the first test fails on allowAllAtServer and the second
            // on the flag, so the last branch runs and sends a null WorkspaceKey.
            List<StiDeveloperProduct> results;

            // Получить все продукты на сервере
            if (StiKeyHelper.IsEmptyKey(workspaceKey) && allowAllAtServer)
            {
                // The server-wide fetch sends neither a workspace key nor a version.
                var cmd = new StiDeveloperProductCommands.FetchAllAtServer();
                cmd = this.connection.RunCommand(cmd) as StiDeveloperProductCommands.FetchAllAtServer;
                results = cmd.ResultProducts;
            }

            // Получить все продукты в рабочем пространстве
            else if (allowFetchAllAtWorkspace)
            {
                // This command carries only the version string; no workspace key is set on it.
                var cmd = new StiDeveloperProductCommands.FetchAllAtWorkspace();
                cmd.Version = "2025.2.3.0";
                cmd = this.connection.RunCommand(cmd) as StiDeveloperProductCommands.FetchAllAtWorkspace;
                results = cmd.ResultProducts;
            }

            // Получить список продуктов для конкретного пользователя (по workspace)
            else
            {
                // Fallback for every other combination, including a key that
                // StiKeyHelper.IsEmptyKey does not treat as empty while allowFetchAllAtWorkspace
                // is false.
                var cmd = new StiDeveloperProductCommands.FetchAll();
                cmd.WorkspaceKey = workspaceKey;
                cmd.Version = "2025.2.3.0";
                cmd = this.connection.RunCommand(cmd) as StiDeveloperProductCommands.FetchAll;
                results = cmd.ResultProducts;
            }

            // A null result skips registration and is returned as null.
            if (results != null)
            {
                results.ForEach(f =>
                {
                    this.connection.Keep(f);
                });

                // Second pass: the flags are set only after Keep has run for every product in the
                // list.
                results.ForEach(f =>
                {
                    f.IsStored = true;
                });
            }

            return results;
        }

        public async Task<StiDeveloperProduct> GetByKeyAsync(string key)
        {
            var task = await Task.Run(()=> this.GetByKey(key));
            return task;
        }

        public StiDeveloperProduct GetByKey(string key)
        {
            // Only the key is sent; no version string is set on this command.
            var cmd = new StiDeveloperProductCommands.Get();
            cmd.ProductKey = key;
            cmd = this.connection.RunCommand(cmd) as StiDeveloperProductCommands.Get;

            // A missing product yields null, and nothing is registered.
            if (cmd.ResultProduct != null)
            {
                this.connection.Keep(cmd.ResultProduct);
                cmd.ResultProduct.IsStored = true;
            }

            return cmd.ResultProduct;
        }

        /// <summary>
        /// Shortcut overload: the order date is the current UTC time and the expiry is one year
        /// later, each read from the clock separately. MaxDevelopers stays null.
        /// </summary>
        public StiDeveloperProduct New(StiDeveloperProductIdent ident, StiDeveloperLicense license = StiDeveloperLicense.Developer, StiDeveloperSourceCode sourceCode = StiDeveloperSourceCode.Source)
        {
            return this.New(ident, license, sourceCode, DateTime.UtcNow, DateTime.UtcNow.AddYears(1));
        }

        public StiDeveloperProduct New(StiDeveloperProductIdent ident, StiDeveloperLicense license, StiDeveloperSourceCode sourceCode, DateTime orderDate, DateTime expiredDate, int? maxDevelopers = null)
        {
            var product = new StiDeveloperProduct();
            product.Ident = ident;
            product.License = license;
            product.SourceCode = sourceCode;			
            product.OrderDate = orderDate;
            product.ExpiredDate = expiredDate;
            product.MaxDevelopers = maxDevelopers;
            // Throws NullReferenceException if no current workspace has been set on the
            // connection.
            product.WorkspaceKey = this.connection.Accounts.Workspaces.Current.Key;

            // The product is not marked IsStored, unlike products fetched from the server.
            return this.connection.Keep(product);
        }
        #endregion
        internal StiDeveloperProductConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
    }
}
