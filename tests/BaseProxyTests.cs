/*
 * Drives one Language proxy through every list operation against the in-process back end, after
 * logging in as admin. Each step reads what the steps before it left behind, so the asserts only
 * hold in this order within one method. The list is emptied first so that counts start from zero
 * whatever other tests left in it.
 */
using com.galnotia.sw.model.core.data;
using com.galnotia.sw.model.core.system;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    [Collection("Server")]
    public class BaseProxyTests
    {
        private readonly BackEndFixture Fixture;

        public BaseProxyTests(BackEndFixture Fixture)
        {
            this.Fixture = Fixture;
        }

        [Fact]
        public async Task EveryCallReadsAndWritesTheBackEndsList()
        {
            await Fixture.LoginAsync();
            core.system.Language Proxy = new core.system.Language();
            Assert.True(await Proxy.RemoveAllAsync());
            Language Alpha = new Language { Id = Guid.NewGuid(), Name = "alpha" };
            Language Beta = new Language { Id = Guid.NewGuid(), Name = "beta" };
            Language Gamma = new Language { Id = Guid.NewGuid(), Name = "gamma" };

            Assert.True(await Proxy.AddAsync(Alpha));
            // Adding an item whose Id is already in the list is refused, so the second add of
            // Alpha gives false.
            Assert.False(await Proxy.AddAsync(Alpha));
            Assert.True(await Proxy.AddRangeAsync(new List<Language> { Beta, Gamma }));
            Assert.Equal(3, (await Proxy.GetAllAsync()).Count);
            Assert.Equal("alpha", (await Proxy.GetByIdAsync(Alpha.Id)).Name);
            Assert.Null(await Proxy.GetByIdAsync(Guid.NewGuid()));

            // The lambda is sent to the back end as text; beta and gamma match, so the count is 2.
            Assert.Equal(2, (await Proxy.GetAsync(x => x.Name.StartsWith("b") || x.Name == "gamma")).Count);
            // Type starts as Predicted, and the call is expected to change it to Certainly on the
            // very object passed in.
            Expression Prebuilt = new Expression { ExpressionString = "x => x.Name == \"alpha\"", Type = ExpressionType.Predicted };
            Assert.Equal(Alpha.Id, Assert.Single(await Proxy.GetAsync(Prebuilt)).Id);
            Assert.Equal(ExpressionType.Certainly, Prebuilt.Type);
            // All three names are non-empty; the two numbers narrow those three matches down to
            // exactly one item.
            Assert.Single(await Proxy.GetAsync(x => x.Name != "", 1, 2));
            Assert.Equal(Beta.Id, (await Proxy.GetOneAsync(x => x.Name == "beta")).Id);
            Assert.Null(await Proxy.GetOneAsync(x => x.Name == "delta"));
            // GetQueryAsync hands back the raw JSON, here an array with one element.
            Assert.Single((JArray)await Proxy.GetQueryAsync(x => x.Name == "beta"));

            Alpha.Name = "alpha2";
            Assert.True(await Proxy.UpdateAsync(Alpha));
            // Updating an Id the list does not hold gives false rather than adding the item.
            Assert.False(await Proxy.UpdateAsync(new Language { Id = Guid.NewGuid(), Name = "none" }));
            Beta.Name = "beta2";
            Gamma.Name = "gamma2";
            Assert.True(await Proxy.UpdateRangeAsync(new List<Language> { Beta, Gamma }));
            Assert.Equal("beta2", (await Proxy.GetByIdAsync(Beta.Id)).Name);

            Assert.True(await Proxy.RemoveAsync(x => x.Name == "alpha2"));
            // A predicate that matches nothing removes nothing and gives false, just as removing
            // the same Id twice does.
            Assert.False(await Proxy.RemoveAsync(x => x.Name == "alpha2"));
            Assert.True(await Proxy.RemoveByIdAsync(Beta.Id));
            Assert.False(await Proxy.RemoveByIdAsync(Beta.Id));
            Assert.True(await Proxy.RemoveRangeAsync(new List<Language> { Gamma }));
            Assert.Empty(await Proxy.GetAllAsync());
            // An item with no Id set is still accepted, and RemoveAll takes it out with the rest.
            Assert.True(await Proxy.AddAsync(new Language { Name = "delta" }));
            Assert.True(await Proxy.RemoveAllAsync());
            Assert.Empty(await Proxy.GetAllAsync());
        }
    }
}
