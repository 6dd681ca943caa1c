// Stands in for Realm .NET 4.x storage: one in-memory object store per database path, loaded from and saved to a JSON file.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    // File format: { "<Type.Name>": [ { "<property>": scalar | to-one key | [list keys] }, ... ], ... }
    internal sealed class Store
    {
        public readonly object Gate = new object();

        private readonly string _path;
        private readonly List<Type> _order = new List<Type>();
        private readonly Dictionary<Type, List<RealmObject>> _objects = new Dictionary<Type, List<RealmObject>>();
        private readonly Dictionary<Type, Dictionary<string, RealmObject>> _keys = new Dictionary<Type, Dictionary<string, RealmObject>>();
        private readonly Dictionary<string, JToken> _unknown = new Dictionary<string, JToken>();
        private readonly List<Action> _subscribers = new List<Action>();
        private (DateTime, long)? _stamp;

        public Store(string path)
        {
            _path = path;
        }

        public void LoadIfChanged()
        {
            lock (Gate)
            {
                if (_stamp != Stamp())
                    Load();
            }
        }

        public List<T> Snapshot<T>()
        {
            lock (Gate)
                return _objects.TryGetValue(typeof(T), out var list) ? list.Cast<T>().ToList() : new List<T>();
        }

        public RealmObject Find(Type type, string key)
        {
            lock (Gate)
                return key != null && _keys.TryGetValue(type, out var map) && map.TryGetValue(key, out var obj) ? obj : null;
        }

        public IDisposable Subscribe(Action onWrite)
        {
            lock (_subscribers)
                _subscribers.Add(onWrite);
            return new Disposer(() => { lock (_subscribers) _subscribers.Remove(onWrite); });
        }

        public void Notify()
        {
            Action[] subscribers;
            lock (_subscribers)
                subscribers = _subscribers.ToArray();
            foreach (var subscriber in subscribers)
                subscriber();
        }

        private (DateTime, long) Stamp()
        {
            var info = new FileInfo(_path);
            return info.Exists ? (info.LastWriteTimeUtc, info.Length) : (DateTime.MinValue, -1);
        }

        private void Load()
        {
            // A reload builds fresh objects, so objects fetched before it keep their old values
            // and their later changes are not saved; Realm objects stay live when another process
            // writes.
            _order.Clear();
            _objects.Clear();
            _keys.Clear();
            _unknown.Clear();
            _stamp = Stamp();
            if (!System.IO.File.Exists(_path))
                return;

            JObject root;
            using (var reader = new JsonTextReader(System.IO.File.OpenText(_path)) { DateParseHandling = DateParseHandling.None })
                root = JObject.Load(reader);

            var types = Schema.RealmTypes();
            var pending = new List<(RealmObject, Schema, JObject)>();
            foreach (var entry in root.Properties())
            {
                if (!types.TryGetValue(entry.Name, out var type))
                {
                    _unknown[entry.Name] = entry.Value;
                    continue;
                }
                var schema = Schema.Of(type);
                var list = new List<RealmObject>();
                var map = new Dictionary<string, RealmObject>();
                foreach (JObject json in entry.Value)
                {
                    var obj = (RealmObject)Activator.CreateInstance(type);
                    obj.Store = this;
                    foreach (var p in schema.Scalars)
                    {
                        var token = json[p.Name];
                        // A property missing from the file keeps the constructor's value, and one
                        // the class lacks is dropped at the next Save; Realm demands a migration
                        // instead.
                        if (token != null && token.Type != JTokenType.Null)
                            p.SetValue(obj, token.ToObject(p.PropertyType));
                    }
                    list.Add(obj);
                    // Each stored type needs a string [PrimaryKey] property here, since the key is
                    // read and cast to string; Realm also allows integer keys and types without a
                    // key.
                    var key = (string)schema.Key.GetValue(obj);
                    if (key != null)
                        map[key] = obj;
                    pending.Add((obj, schema, json));
                }
                _order.Add(type);
                _objects[type] = list;
                _keys[type] = map;
            }

            foreach (var (obj, schema, json) in pending)
            {
                foreach (var p in schema.Refs)
                    p.SetValue(obj, Lookup(p.PropertyType, json[p.Name]));
                foreach (var l in schema.Lists)
                {
                    var list = (IList)l.Prop.GetValue(obj);
                    if (json[l.Prop.Name] is JArray keys)
                        foreach (var key in keys)
                        {
                            var target = Lookup(l.Item, key);
                            if (target != null)
                                list.Add(target);
                        }
                }
            }
        }

        private RealmObject Lookup(Type type, JToken key)
        {
            return key == null || key.Type == JTokenType.Null ? null : Find(type, (string)key);
        }

        // Called under Gate.
        public void Save()
        {
            var root = new JObject();
            // Only types and objects read from the file are written back, because nothing here
            // adds or removes objects; Realm's Add and Remove have no counterpart in this store.
            foreach (var type in _order)
            {
                var schema = Schema.Of(type);
                var array = new JArray();
                foreach (var obj in _objects[type])
                {
                    var json = new JObject();
                    foreach (var p in schema.Scalars)
                    {
                        var value = p.GetValue(obj);
                        json[p.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                    }
                    foreach (var p in schema.Refs)
                        json[p.Name] = KeyOf(p.GetValue(obj));
                    foreach (var l in schema.Lists)
                        json[l.Prop.Name] = new JArray(((IEnumerable)l.Prop.GetValue(obj)).Cast<object>().Select(KeyOf));
                    array.Add(json);
                }
                root[type.Name] = array;
            }
            foreach (var entry in _unknown)
                root[entry.Key] = entry.Value;

            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            var temp = _path + ".tmp";
            System.IO.File.WriteAllText(temp, root.ToString(Formatting.Indented));
            System.IO.File.Move(temp, _path, true);
            _stamp = Stamp();
        }

        private static JToken KeyOf(object obj)
        {
            // Links and list items are saved as the target's primary key, so only keyed objects
            // can be linked; Realm links any managed object and also stores lists of primitive
            // values.
            return obj == null ? JValue.CreateNull() : new JValue((string)Schema.Of(obj.GetType()).Key.GetValue(obj));
        }
    }

    // How a RealmObject subclass is stored: its key, scalars, to-one links, to-many lists and backlinks.
    internal sealed class Schema
    {
        private static readonly ConcurrentDictionary<Type, Schema> Cache = new ConcurrentDictionary<Type, Schema>();

        public PropertyInfo Key;
        public readonly List<PropertyInfo> Scalars = new List<PropertyInfo>();
        public readonly List<PropertyInfo> Refs = new List<PropertyInfo>();
        public readonly List<(PropertyInfo Prop, Type Item, FieldInfo Field)> Lists = new List<(PropertyInfo, Type, FieldInfo)>();
        public readonly List<(FieldInfo Field, MethodInfo Make, PropertyInfo SourceList)> Backlinks = new List<(FieldInfo, MethodInfo, PropertyInfo)>();

        public static Schema Of(Type type) => Cache.GetOrAdd(type, t => new Schema(t));

        public static Dictionary<string, Type> RealmTypes()
        {
            var result = new Dictionary<string, Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    if (t.IsSubclassOf(typeof(RealmObject)) && !t.IsAbstract && !result.ContainsKey(t.Name))
                        result[t.Name] = t;
            }
            return result;
        }

        private Schema(Type type)
        {
            foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || p.IsDefined(typeof(IgnoredAttribute)))
                    continue;
                var backlink = p.GetCustomAttribute<BacklinkAttribute>();
                if (backlink != null)
                {
                    var source = p.PropertyType.GetGenericArguments()[0];
                    Backlinks.Add((BackingField(p), typeof(Schema).GetMethod(nameof(MakeBacklink), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(source), source.GetProperty(backlink.Property)));
                }
                else if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IList<>))
                    Lists.Add((p, p.PropertyType.GetGenericArguments()[0], BackingField(p)));
                else if (!p.CanWrite)
                    continue;
                else if (p.PropertyType.IsSubclassOf(typeof(RealmObject)))
                    Refs.Add(p);
                else
                {
                    Scalars.Add(p);
                    if (p.IsDefined(typeof(PrimaryKeyAttribute)))
                        Key = p;
                }
            }
        }

        private static FieldInfo BackingField(PropertyInfo p)
        {
            return p.DeclaringType.GetField($"<{p.Name}>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        // Fills getter-only lists and backlinks of a new object.
        public void Init(RealmObject obj)
        {
            foreach (var l in Lists)
                if (l.Field != null && l.Field.GetValue(obj) == null)
                    l.Field.SetValue(obj, Activator.CreateInstance(typeof(List<>).MakeGenericType(l.Item)));
            foreach (var b in Backlinks)
                b.Field?.SetValue(obj, b.Make.Invoke(null, new object[] { obj, b.SourceList }));
        }

        private static IQueryable<TSource> MakeBacklink<TSource>(RealmObject target, PropertyInfo sourceList)
        {
            return new Live<TSource>(null, () => target.Store == null
                ? new List<TSource>()
                : target.Store.Snapshot<TSource>().Where(s => ((IList)sourceList.GetValue(s))?.Contains(target) == true).ToList());
        }
    }

    internal sealed class Disposer : IDisposable
    {
        private readonly Action _dispose;

        public Disposer(Action dispose) { _dispose = dispose; }

        public void Dispose() => _dispose();
    }

    internal interface ILive
    {
        Store Store { get; }
    }

    // A live query root: every enumeration takes a fresh snapshot; LINQ on it runs as LINQ-to-objects.
    internal sealed class Live<T> : EnumerableQuery<T>, ILive
    {
        /// <summary>
        /// Any LINQ operator runs here as LINQ-to-objects, including ones that Realm's query
        /// provider rejects as unsupported.
        /// </summary>
        public Live(Store store, Func<IEnumerable<T>> source) : base(new Source(source))
        {
            Store = store;
        }

        public Store Store { get; }

        private sealed class Source : IEnumerable<T>
        {
            private readonly Func<IEnumerable<T>> _source;

            public Source(Func<IEnumerable<T>> source) { _source = source; }

            public IEnumerator<T> GetEnumerator() => _source().GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
