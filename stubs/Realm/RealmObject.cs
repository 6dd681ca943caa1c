// Stands in for Realm .NET 4.x: the RealmObject base class and the model attributes (no weaving; plain auto-properties).
using System;

namespace Realms
{
    public class RealmObject
    {
        // The store that loaded this object; null for objects made with new.
        internal Store Store;

        protected RealmObject()
        {
            Schema.Of(GetType()).Init(this);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class IndexedAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoredAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class BacklinkAttribute : Attribute
    {
        public BacklinkAttribute(string property) { Property = property; }

        public string Property { get; }
    }
}
