// Stands in for Realm .NET 4.x: Realm, RealmConfigurationBase and RealmConfiguration over the JSON object store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Realms
{
    public abstract class RealmConfigurationBase
    {
        public string DatabasePath { get; protected set; }

        /// <summary>
        /// Unused here; Realm compares it with the file and requires a migration for a changed
        /// schema.
        /// </summary>
        public ulong SchemaVersion { get; set; }
    }

    public class RealmConfiguration : RealmConfigurationBase
    {
        public RealmConfiguration(string optionalPath)
        {
            DatabasePath = Path.GetFullPath(optionalPath);
        }
    }

    public class Realm : IDisposable
    {
        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();

        private readonly Store _store;

        private Realm(Store store)
        {
            _store = store;
        }

        /// <summary>All instances of one path share one store; it is (re)loaded when the file changed on disk.</summary>
        public static Realm GetInstance(RealmConfigurationBase config)
        {
            Store store;
            lock (Stores)
            {
                if (!Stores.TryGetValue(config.DatabasePath, out store))
                    Stores[config.DatabasePath] = store = new Store(config.DatabasePath);
            }
            store.LoadIfChanged();
            return new Realm(store);
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            return new Live<T>(_store, () => _store.Snapshot<T>());
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            return (T)_store.Find(typeof(T), primaryKey);
        }

        public void Write(Action action)
        {
            lock (_store.Gate)
            {
                // A throwing action skips Save but keeps its in-memory changes; Realm rolls the
                // write back.
                action();
                _store.Save();
            }
            _store.Notify();
        }

        public void Dispose()
        {
        }
    }
}
