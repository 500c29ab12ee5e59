using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    /// <summary>
    /// Server keeps its state in one static cache, so the tests that use it run one at a time.
    /// </summary>
    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<BackEndFixture>
    {
    }
}
