using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    [Collection("Server")]
    public class ServerTests
    {
        [Fact]
        public async Task ResolveAppUrlNormalisesThePathAndGivesEmptyForBlank()
        {
            Assert.Equal("/app", await Server.ResolveAppUrlAsync(" \\app/ "));
            Assert.Equal(string.Empty, await Server.ResolveAppUrlAsync(" "));
        }
    }
}
