/*
 * Delivers signals to sessions through either a Redis list or a database table. The cache path
 * pushes each signal onto a per-session list, and a fetch drains the whole list and returns the
 * signals oldest first. The table path reads a session's unexpired signals in insertion order
 * under a named mutex, then deletes the returned rows in the background. DeleteAllExpired removes
 * rows older than the configured lifetime.
 */
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    internal class StiSignals
    {
        #region Fields

        private static CacheClass cache;
        private static TableClass table;

        #endregion


        #region Properties
        public static CacheClass Cache
        {
            get
            {
                return cache ?? (cache = new CacheClass());
            }
        }

        public static TableClass Table
        {
            get
            {
                return table ?? (table = new TableClass());
            }
        }
        #endregion


        #region Classes

        public class CacheClass
        {
            public List<StiSignal> FetchAndProcessAll(string sessionKey)
            {
                try
                {
                    var cache = StiRedis.GetCache();
                    var key = GetSignalKey(sessionKey);

                    var signals = new List<StiSignal>();

                    while (true)
                    {
                        // Items are popped from the same end that Send pushes to, so they come out
                        // newest first. The loop stops when the list is empty.
                        var value = cache.ListLeftPop(key);
                        if (!value.HasValue) break;

                        var signal = StiSignalParserHelper.Load(value.ToString());
                        signals.Add(signal);
                    }

                    // Reversing restores sending order: signals A, B, C pushed in that order pop
                    // as C, B, A and are returned as A, B, C.
                    signals.Reverse();
                    return signals;
                }
                catch (Exception e)
                {
                    StiLog.Signals.WriteError(e);
                }

                // Null is returned only after a logged error. An empty list means there were no
                // signals.
                return null;
            }

            public void Send(StiSignal signal)
            {
                try
                {
                    var cache = StiRedis.GetCache();
                    var key = GetSignalKey(signal.SessionKey);

                    // The push is started without waiting for it. Every send resets the list's
                    // expiry to AzureRedisSignalLifeTime from now, so a session's list stays alive
                    // while signals keep arriving.
                    cache.ListLeftPushAsync(key, new RedisValue[] { signal.SaveToString() });
                    cache.KeyExpire(key, StiServerConfig.Storage.AzureRedisSignalLifeTime, CommandFlags.FireAndForget);
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed, so a sender never sees an exception.
                    StiLog.Signals.WriteError(e);
                }
            }

            private string GetSignalKey(string sessionKey)
            {
                return string.Format("Signals-{0}", sessionKey);
            }
        }

        internal class TableClass : StiTable<StiSignal>, IStiJsonTable, IStiAutoIncField
        {
            #region Consts
            const string mutexGuid = "A376BCCD-4DE2-4577-B167-51DF13F5CDDC";
            #endregion

            public override string Name
            {
                get
                {
                    return "System-Signals";
                }
            }

            public List<StiSignal> FetchAndProcessAll(string sessionKey)
            {
                // The mutex, named by the constant above, serializes these fetches across all
                // callers that use the same name.
                using (var mutex = new StiMutex(mutexGuid))
                {
                    // Signals created before now minus SignalLifeTime are skipped, even if they
                    // are still in the table.
                    var time = DateTime.UtcNow - StiServerConfig.System.SignalLifeTime;
                    var signals = PriviVel
                        .SelectQuery(this)
                        .Where(nameof(StiSignal.SessionKey), sessionKey)
                        .Where(nameof(StiSignal.Created), Op.GreaterOrEqual, time)
                        .OrderByAutoInc()
                        .FetchAll<StiSignal>().ToList();

                    // The fetched keys are deleted on a background task after the method returns.
                    // The mutex is released on return, not when the deletion finishes.
                    Task.Run(() =>
                    {
                        if (signals.Count > 0)
                            Delete(signals.Select(s => s.Key).ToList());
                    });

                    return signals;
                }
            }

            public void DeleteAllExpired()
            {
                var time = DateTime.UtcNow - StiServerConfig.System.SignalLifeTime;
                PriviVel.DeleteQuery(this)
                    .Where(nameof(StiSignal.Created), Op.Less, time)
                    .Execute();
            }
        }

        #endregion
    }
}
