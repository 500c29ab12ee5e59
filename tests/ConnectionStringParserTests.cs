/*
 * Checks that GetValue splits each pair at its first equals sign, so "a=b" stays whole, and gives
 * an empty string for an absent key or for blank input.
 */
using com.galnotia.sw.client.proxy.standard.data;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    public class ConnectionStringParserTests
    {
        [Fact]
        public void GetValueSplitsAtTheFirstEqualsAndGivesEmptyWhenNothingFits()
        {
            Assert.Equal("a=b", ConnectionStringParser.GetValue("User=me;Password=a=b", "Password"));
            Assert.Equal(string.Empty, ConnectionStringParser.GetValue("User=me;Password=a=b", "Port"));
            Assert.Equal(string.Empty, ConnectionStringParser.GetValue(" ", "User"));
        }
    }
}
