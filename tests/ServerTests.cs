using com.galnotia.sw.model.client.system;
using System;
using System.Collections.Generic;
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
            Assert.True(await new Server().ChangePasswordAsync("admin", "changed"));
            Assert.False(await new Server().ChangePasswordAsync("admin", "other"));
            Assert.True(await Server.LoginAsync(new Credential { Username = "admin", Password = "changed" }));
            Assert.True(await new Server().ChangePasswordAsync("changed", "admin"));

            Assert.True(await Server.LogoutAsync());
            Assert.False(await Server.LogoutAsync());
            Assert.Null(await new Server().GetMandateAsync());
            Assert.Null(await new core.system.Language().GetAllAsync());
        }

        [Fact]
        public async Task MandatesAreListedAndOnlyTheUsersOwnRegister()
        {
            await Fixture.LoginAsync();
            List<Mandate> Mandates = await new Server().GetMandateAsync();
            Assert.Equal(2, Mandates.Count);

            Assert.False(await new Server().RegisterMandateAsync(Guid.NewGuid()));
            Assert.False(Server.Session.IsRegistered);
            Assert.True(await new Server().RegisterMandateAsync(Mandates[1].Id));
            Assert.True(Server.Session.IsRegistered);
        }
    }
}
