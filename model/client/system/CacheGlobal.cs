/*
 * Holds the session, the connections, the Guid format "D" (hyphenated digits) and JSON as the
 * default media type.
 */
using System.Collections.Generic;

namespace com.galnotia.sw.model.client.system
{
    public class CacheGlobal
    {
        public Session Session { get; set; }
        public List<ClientConnection> ClientConnections { get; set; }
        public string MediaGuidFormat { get; set; } = "D";
        public string MediaTypeHeader { get; set; } = "application/json";
    }
}
