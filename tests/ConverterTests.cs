/*
 * Serializes each lambda to text, parses the text back with System.Linq.Dynamic.Core, and checks
 * that both versions pick the same names, in the same order, from three items.
 */
using com.galnotia.sw.core.system.linq.expressions.expression;
using com.galnotia.sw.model.core.system;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Xunit;

namespace com.galnotia.sw.client.proxy.standard.tests
{
    public class ConverterTests
    {
        [Fact]
        public async Task TextParsedBackPicksTheSameItemsAsTheLambda()
        {
            List<Language> Items = new List<Language>
            {
                new Language { Id = Guid.NewGuid(), Name = "alpha" },
                new Language { Id = Guid.NewGuid(), Name = "beta" },
                new Language { Id = Guid.NewGuid(), Name = "gamma" }
            };
            Guid AlphaId = Items[0].Id;
            string Suffix = "ma";
            // The lambdas cover &&, ||, negation, StartsWith, Contains and EndsWith. AlphaId and
            // Suffix are captured locals, and ParseLambda gets only the text, so the serializer
            // has to write their values into it for the parsed predicate to match.
            Expression<Func<Language, bool>>[] Lambdas =
            {
                x => x.Name != "beta" && x.Id != AlphaId,
                x => x.Name == "alpha" || x.Name.StartsWith("be"),
                x => !x.Name.Contains("et"),
                x => x.Name.EndsWith(Suffix)
            };

            foreach (Expression<Func<Language, bool>> Lambda in Lambdas)
            {
                string Text = await Converter.SerializeAsync(Lambda);
                Func<Language, bool> Parsed = DynamicExpressionParser.ParseLambda<Language, bool>(ParsingConfig.Default, false, Text).Compile();
                Assert.Equal(Items.Where(Lambda.Compile()).Select(x => x.Name), Items.Where(Parsed).Select(x => x.Name));
            }
        }
    }
}
