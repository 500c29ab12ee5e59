/*
 * Covers the static Server: path normalising, ping, login and password change, logout, the raw
 * request line, and mandate registration. The tests share session state, so each one sets its own
 * connection first. The password test restores "admin" so that later calls to Fixture.LoginAsync
 * still succeed.
 */
using com.galnotia.sw.model.client.system;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    [Collection("Server")]
    public class ServerTests
    {
        private readonly BackEndFixture Fixture;

        public ServerTests(BackEndFixture Fixture)
        {
            this.Fixture = Fixture;
        }

        [Fact]
        public async Task ResolveAppUrlNormalisesThePathAndGivesEmptyForBlank()
        {
            // Spaces are trimmed, the backslash becomes a slash and the trailing slash is dropped,
            // so " \\app/ " turns into "/app".
            Assert.Equal("/app", await Server.ResolveAppUrlAsync(" \\app/ "));
            Assert.Equal(string.Empty, await Server.ResolveAppUrlAsync(" "));
        }

        [Fact]
        public async Task PingAnswersOnlyTheRightToken()
        {
            await Fixture.ConnectAsync();
            Assert.True(await Server.PingAsync());
            await Fixture.ConnectAsync(Guid.NewGuid());
            Assert.False(await Server.PingAsync());
        }

        [Fact]
        public async Task LoginChangePasswordAndLogout()
        {
            await Fixture.ConnectAsync();
            Assert.False(await Server.LoginAsync(new Credential { Username = "admin", Password = "wrong" }));

            await Fixture.LoginAsync();
            Assert.True(Server.Session.IsAuthenticated);
            // The new password holds characters with special meaning in URLs, so a true result
            // here and the later login show that it reaches the back end intact.
            Assert.True(await new Server().ChangePasswordAsync("admin", "a/b?c%d"));
            // The first argument is the current password, which is no longer "admin", so the
            // change is refused.
            Assert.False(await new Server().ChangePasswordAsync("admin", "other"));
            Assert.True(await Server.LoginAsync(new Credential { Username = "admin", Password = "a/b?c%d" }));
            Assert.True(await new Server().ChangePasswordAsync("a/b?c%d", "admin"));

            Assert.True(await Server.LogoutAsync());
            // A second logout has no session left and gives false; after it, calls that need a
            // session give null.
            Assert.False(await Server.LogoutAsync());
            Assert.Null(await new Server().GetMandateAsync());
            Assert.Null(await new core.system.Language().GetAllAsync());
        }

        [Fact]
        public async Task ACallWithoutSessionIdPutsTheRouteRightAfterThePort()
        {
            // A bare TCP listener on a free port receives the call, so the test can read the exact
            // request line.
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            await Server.SetConnectionsAsync(new List<ClientConnection> { new ClientConnection { Hostname = "127.0.0.1", Port = ((IPEndPoint)Listener.LocalEndpoint).Port } });
            Task<bool> Call = Server.DoHttpGetBooleanAsync("/sw/core/system/session/ping/##TOKEN##", true);
            using (TcpClient Client = await Listener.AcceptTcpClientAsync())
            {
                NetworkStream Stream = Client.GetStream();
                string RequestLine = await new StreamReader(Stream).ReadLineAsync();
                // The reply is written before the assertion so that the pending call finishes with
                // true.
                await Stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                // No session id comes between the port and the route, so the path begins with /sw
                // right after GET.
                Assert.StartsWith("GET /sw/core/system/session/ping/", RequestLine);
            }
            Assert.True(await Call);
            Listener.Stop();
        }

        [Fact]
        public async Task MandatesAreListedAndOnlyTheUsersOwnRegister()
        {
            await Fixture.LoginAsync();
            List<Mandate> Mandates = await new Server().GetMandateAsync();
            Assert.Equal(2, Mandates.Count);

            // An id outside the user's own mandates is refused and leaves the session
            // unregistered.
            Assert.False(await new Server().RegisterMandateAsync(Guid.NewGuid()));
            Assert.False(Server.Session.IsRegistered);
            Assert.True(await new Server().RegisterMandateAsync(Mandates[1].Id));
            Assert.True(Server.Session.IsRegistered);
        }
    }
}
