using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Data
{
    public class EntityLoadingTests
    {
        [Fact]
        public void EntitiesLoadTheirRowsAndChildRowsFromTheRegisteredDatabase()
        {
            using (var db = new TestDatabase())
            {
                // The two cultures are expected back in insert order, German then French.
                db.Execute("INSERT INTO Culture (cultureId, lcid, englishName, isAvailable) VALUES (1, 1031, 'German', 1), (2, 1036, 'French', 1)");
                db.Execute("INSERT INTO Translation (translationId, key, value) VALUES (7, 'Water', 'Water')");
                db.Execute("INSERT INTO CultureTranslation (cultureTranslationId, translationId, cultureId, value) VALUES (70, 7, 1, 'Wasser'), (71, 7, 2, 'Eau')");

                var cultures = EntityMapper.CreateInstance().GetAll<Culture>().ToList();
                Assert.Equal(new[] { "German", "French" }, cultures.Select(c => c.englishName));

                // Child rows by foreign-key column, by the entity's own SQL, and the parent by key.
                var german = cultures.First();
                Assert.Equal("Wasser", german.CultureTranslations.Single().value);
                var water = german.CultureTranslations.Single().Translation;
                Assert.Equal("Water", water.key);
                Assert.Equal(new[] { "Wasser", "Eau" }, water.CultureTranslations.Select(t => t.value));
                Assert.Equal(german, water.CultureTranslations.First().Culture);
            }
        }

        [Fact]
        public void TheShippedDatabaseOpensUnderTheNameAndPasswordTheProgramUses()
        {
            // As MainForm2.CreateSqliteProvider opens it: the file beside the exe, its password.
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.tej(13218)),
                FailIfMissing = true,
                UseUTF16Encoding = true,
                Password = StringTable.tej(13237),
            };
            var provider = new SessionData(SQLiteFactory.Instance, builder.ToString(), false);

            // The shipped database holds no cultures and no models.
            Assert.Empty(provider.GetAll<Culture>());
            Assert.Empty(provider.GetAll<HxData.Model.Model>());
        }
    }
}
