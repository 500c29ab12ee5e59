/*
 * Checks how CacheGlobal.Init loads its settings file next to the test binaries. It writes
 * defaults when the file is missing, reads an edited file back, and lets a given CacheGlobal take
 * the place of the file. It runs in the Server collection because the cache is static state that
 * the other tests share.
 */
using com.galnotia.sw.core.system.io;
using com.galnotia.sw.model.client.system;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    [Collection("Server")]
    public class CacheGlobalTests
    {
        private const string SettingsName = "com.galnotia.sw.client.proxy.standard";

        [Fact]
        public void InitWritesDefaultSettingsReadsThemBackAndKeepsGivenConnections()
        {
            File.Delete(Path.Combine(AppContext.BaseDirectory, SettingsName + ".json"));
            Assert.True(system.CacheGlobal.Init());
            CacheGlobal Written = Entity.Read<CacheGlobal>(SettingsName);
            Assert.Equal(5080, Assert.Single(Written.ClientConnections).Port);

            Written.ClientConnections[0].Port = 6000;
            Assert.True(Entity.Write(Written, SettingsName));
            Assert.True(system.CacheGlobal.Init());
            Assert.Equal(6000, Assert.Single(system.CacheGlobal.Get().ClientConnections).Port);

            // A passed-in object replaces the connections from the file, and its session starts
            // unauthenticated.
            Assert.True(system.CacheGlobal.Init(new CacheGlobal { ClientConnections = new List<ClientConnection> { new ClientConnection { Port = 7000 } } }));
            Assert.Equal(7000, Assert.Single(system.CacheGlobal.Get().ClientConnections).Port);
            Assert.False(system.CacheGlobal.Get().Session.IsAuthenticated);
        }
    }
}
