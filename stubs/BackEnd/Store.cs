using com.galnotia.sw.model.local.morpheus;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace BackEnd
{
    /// <summary>
    /// The back end stand-in's state, in memory: users, live sessions, one list per model type,
    /// the files by Dox Id, the directories' saved grid orders and the e-mails it was asked to send.
    /// </summary>
    public class Store
    {
        public List<User> Users { get; }
        public Dictionary<Guid, User> Sessions { get; } = new Dictionary<Guid, User>();
        public Dictionary<Guid, byte[]> Files { get; } = new Dictionary<Guid, byte[]>();
        public Dictionary<Guid, List<Guid>> SortOrders { get; } = new Dictionary<Guid, List<Guid>>();
        public List<DoxEmail> Outbox { get; } = new List<DoxEmail>();
        private readonly Dictionary<Type, object> Lists = new Dictionary<Type, object>();

        public Store(string UsersFile)
        {
            Users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(UsersFile), new JsonSerializerOptions(JsonSerializerDefaults.Web));
        }

        public List<T> Of<T>()
        {
            if (!Lists.TryGetValue(typeof(T), out object Items))
                Lists[typeof(T)] = Items = new List<T>();
            return (List<T>)Items;
        }
    }
}
