using System;

namespace com.galnotia.sw.model.client.system
{
    /// <summary>
    /// The defaults give the same address Program falls back to.
    /// </summary>
    public class ClientConnection
    {
        public string Protocol { get; set; } = "http";
        public string Hostname { get; set; } = "localhost";
        public int Port { get; set; } = 5080;
        public Guid Token { get; set; } = Guid.Empty;
    }
}
