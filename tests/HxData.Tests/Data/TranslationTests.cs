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

        // A fluid name asked for in a language the catalog does not hold is empty, as for an unknown name.
        [Fact]
        public void AFluidNameInALanguageTheCatalogLacksIsEmpty()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Culture (cultureId, lcid, englishName, isBase64, isAvailable) VALUES (1, 9, 'English', 0, 1)");
                db.Execute("INSERT INTO FluidTranslation (fluidTranslationId, fluidName, cultureId, value) VALUES (1, 'Water', 1, 'Water (liquid)')");
                TranslationCache.ClearAll();
                Assert.Equal(string.Empty, TranslationCache.GetTranslationForLcid("Water", 1031));
                Assert.Equal("Water (liquid)", TranslationCache.GetTranslationForLcid("Water", 9));
                TranslationCache.ClearAll();
            }
        }
    }
}
