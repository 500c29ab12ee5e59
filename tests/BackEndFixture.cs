using com.galnotia.sw.model.client.system;
using Microsoft.AspNetCore.Builder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    /// <summary>
    /// Starts the back end's stand-in in-process on a free loopback port.
    /// </summary>
    public class BackEndFixture : IAsyncLifetime
    {
        private WebApplication App;
        public int Port { get; private set; }

        public async Task InitializeAsync()
        {
            App = BackEnd.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await App.StartAsync();
            Port = new Uri(App.Urls.First()).Port;
        }

        /// <summary>
        /// Points the library at the stand-in, with the given ping token.
        /// </summary>
        public Task<bool> ConnectAsync(Guid Token = default)
        {
            return Server.SetConnectionsAsync(new List<ClientConnection> { new ClientConnection { Hostname = "127.0.0.1", Port = Port, Token = Token } });
        }

        public async Task LoginAsync()
        {
            await ConnectAsync();
            Assert.True(await Server.LoginAsync(new Credential { Username = "admin", Password = "admin" }));
        }

        public Task DisposeAsync()
        {
            return App.StopAsync();
        }
    }
}
