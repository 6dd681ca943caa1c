// Stands in for Realm .NET 4.x: IRealmCollection, AsRealmCollection, SubscribeForNotifications and ChangeSet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace Realms
{
    public delegate void NotificationCallbackDelegate<T>(IRealmCollection<T> sender, ChangeSet changes, Exception error);

    public interface IRealmCollection<T> : IReadOnlyList<T>
    {
        IDisposable SubscribeForNotifications(NotificationCallbackDelegate<T> callback);
    }

    /// <summary>Passed with each call after a write (null on the first call). No caller reads its contents.</summary>
    public class ChangeSet
    {
    }

    public static class CollectionExtensions
    {
        public static IRealmCollection<T> AsRealmCollection<T>(this IQueryable<T> query)
        {
            var root = new RootFinder();
            root.Visit(query.Expression);
            return new RealmResults<T>(query, root.Store);
        }

        private sealed class RootFinder : ExpressionVisitor
        {
            public Store Store;

            protected override Expression VisitConstant(ConstantExpression node)
            {
                if (node.Value is ILive live && live.Store != null)
                    Store = live.Store;
                return node;
            }
        }
    }

    internal sealed class RealmResults<T> : IRealmCollection<T>
    {
        private readonly IQueryable<T> _query;
        private readonly Store _store;

        public RealmResults(IQueryable<T> query, Store store)
        {
            _query = query;
            _store = store;
        }

        public int Count => _query.Count();

        public T this[int index] => _query.ElementAt(index);

        public IEnumerator<T> GetEnumerator() => _query.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Calls back once now and after each Write to the same store, on the caller's SynchronizationContext if it had one.</summary>
        public IDisposable SubscribeForNotifications(NotificationCallbackDelegate<T> callback)
        {
            var context = SynchronizationContext.Current;
            var active = true;
            void Call(ChangeSet changes)
            {
                if (context == null)
                    callback(this, changes, null);
                else
                    context.Post(_ => { if (active) callback(this, changes, null); }, null);
            }

            // This fires after every Write to the store, even one that leaves these results
            // unchanged; Realm notifies only when the results change.
            var subscription = _store?.Subscribe(() => { if (active) Call(new ChangeSet()); });
            // With no SynchronizationContext, this first call runs here, before the method
            // returns; Realm delivers it later, asynchronously.
            Call(null);
            return new Disposer(() => { active = false; subscription?.Dispose(); });
        }
    }
}
