/*
 * Shared record operations for every concrete table: a subclass supplies Name, and each query is
 * built through PriviVel with the table itself passed in. Records are matched on the Key column.
 * Save and Create choose between insert and update from the key and a lookup, then set IsStored.
 * Delete(T) forwards to the virtual Delete(string), so a subclass override there also applies to
 * deletion by object.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;

#endregion

namespace Stimulsoft.Server
{
    #region StiTable<T>

    internal abstract class StiTable<T> : IStiTable
        where T : StiKeyObject
    {
        #region Properties

        public abstract string Name { get; }
        public Type ElementType => typeof(T);

        public PriviVelType? DatabaseType { get; protected set; }

        #endregion

        #region Methods

        public virtual bool TableExists()
        {
            return PriviVel.Get(this).TableExist();
        }

        public virtual bool Exists(string key)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.Key, key).Any();
        }

        protected virtual bool ExistsInternal(string key)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.Key, key).Any();
        }

        /// <summary>
        /// An empty key marks a new record, so a key is generated and the row is inserted without a
        /// lookup. A supplied key is checked first, so a key not yet in the table still leads to an
        /// insert. IsStored.Value is read only when needInsert is false, and by then ExistsInternal
        /// has set it.
        /// </summary>
        public virtual T Save(T element)
        {
            var needInsert = StiKeyHelper.IsEmptyKey(element.Key);

            element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);
            if (!needInsert) element.IsStored = ExistsInternal(element.Key);

            if (needInsert || !element.IsStored.Value)
            {
                PriviVel.InsertQuery(this).Values(element).Execute();
                element.IsStored = true;
            }
            else PriviVel.UpdateQuery(this).SetValues(element).Where(StiNameH.Key, element.Key).Execute();

            return element;
        }

        /// <summary>
        /// Inserts straight away. Any exception is swallowed and Save is tried instead, which
        /// updates the row when the key already exists.
        /// </summary>
        public virtual T Create(T element)
        {
            try
            {
                element.Key = StiKeyHelper.GetOrGeneratedKey(element.Key);
                PriviVel.InsertQuery(this).Values(element).Execute();
                element.IsStored = true;
            }
            catch
            {
                this.Save(element);
            }

            return element;
        }

        public void Delete(T element)
        {
            this.Delete(element.Key);
        }

        public virtual void Delete(string key)
        {
            PriviVel.DeleteQuery(this).Where(StiNameH.Key, key).Execute();
        }

        /// <summary>
        /// pos advances for every key, including the ones that are skipped. For ["a", "", "b"] the
        /// parameters are Key1 and Key3.
        /// </summary>
        public virtual void Delete(List<string> keys)
        {
            var query = PriviVel.DeleteQuery(this).WhereOr();

            var pos = 1;
            keys.ForEach(k =>
            {
                if (k.IsKey()) query.Where(StiNameH.Key, "Key" + pos, Op.Equal, k);
                pos++;
            });

            query.Execute();
        }

        public virtual int Count()
        {
            return PriviVel.SelectQuery(this).Count();
        }

        public virtual T Get(string key)
        {
            return PriviVel.SelectQuery(this).Where(StiNameH.Key, key).Get<T>();
        }

        #endregion
    }

    #endregion
}
