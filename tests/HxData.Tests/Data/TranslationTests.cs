using System.Linq;
using Xunit;

namespace HxData.Tests.Data
{
    public class TranslationTests
    {
        [Fact]
        public void TheLanguageListComesFromTheCultureTable()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Culture (cultureId, lcid, englishName, isBase64, isAvailable) VALUES (1, 1031, 'German', 0, 1), (2, 2052, 'Chinese', 1, 1)");
                CultureItem.ClearCache();

                // Cultures stored in Base64 need the localized database, which is not installed here.
                var cultures = CultureItem.GetCultures();
                Assert.Equal(new[] { 1031 }, cultures.Select(c => c.Lcid));
                Assert.Equal("German", cultures.Single().DbCulture.englishName);
                CultureItem.ClearCache();
            }
        }
    }
}
