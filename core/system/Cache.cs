using System;
using System.Collections.Concurrent;

namespace com.galnotia.sw.core.system
{
    /// <summary>
    /// Process-wide store holding one object per type; Keys is the shared instance.
    /// </summary>
    public class Cache : IDisposable
    {
        public static Cache Keys { get; } = new Cache();

        private readonly ConcurrentDictionary<Type, object> Entries = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// Replaces the entry of the object's type.
        /// </summary>
        public void Add(object Entry)
        {
            Entries[Entry.GetType()] = Entry;
        }

        /// <summary>
        /// The entry of type T, or null when there is none.
        /// </summary>
        public T Get<T>() where T : class
        {
            return Entries.TryGetValue(typeof(T), out object Entry) ? (T)Entry : null;
        }

        /// <summary>
        /// Empties the store; it stays usable afterwards.
        /// </summary>
        public void Dispose()
        {
            Entries.Clear();
        }
    }
}
