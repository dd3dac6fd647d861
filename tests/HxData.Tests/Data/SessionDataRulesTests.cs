using System;
using System.Linq;
using System.Reflection;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Data
{
    public class SessionDataRulesTests
    {
        [Fact]
        public void EveryCommandFormTheEntitiesUseReachesTheirTable()
        {
            using (var db = new TestDatabase())
            {
                // MatlRating and MatlDensity both hang off material code 8.
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (8, 2, '316')");
                db.Execute("INSERT INTO MatlRating (matlRatingId, matlCodeId, dataPointId) VALUES (80, 8, 81)");
                db.Execute("INSERT INTO MatlDensity (matlCodeId, density) VALUES (8, 7980)");
                db.Execute("INSERT INTO ModularFittings (fittingsId, partNo) VALUES (90, 'F-100'), (91, 'F-200')");
                var query = EntityMapper.CreateInstance();
                var steel = query.GetById<MetalMatlCode>(8);

                // SQL behind a tag, a bare column name, and a WHERE clause.
                Assert.Equal(81, steel.MatlRating.dataPointId);
                Assert.Equal(7980, query.GetWhereIn<MatlDensity>("matlCodeId", 8).Single().density);
                // The string form of GetById takes a raw WHERE clause. 'F-2%' matches only F-200,
                // id 91.
                Assert.Equal(91, query.GetById<ModularFittings>(" WHERE PARTNO LIKE 'F-2%'").fittingsId);
                Assert.Equal("316", steel.label);
            }
        }

        [Fact]
        public void ColumnValuesConvertToThePropertyTypesAndNullsKeepTheDefault()
        {
            using (var db = new TestDatabase())
            {
                // NULL columns must leave the nullable properties null instead of being converted
                // to 0.
                db.Execute("INSERT INTO ModelControl (modelControlId, modelId, asmeScheduleId, pedScheduleId, otherGasketWeight) VALUES (1, 2, 3, NULL, NULL)");
                db.Execute("INSERT INTO Schedule (scheduleId) VALUES (3)");
                var control = EntityMapper.CreateInstance().GetById<ModelControl>(1);

                Assert.Equal(3, control.asmeScheduleId);
                Assert.Null(control.pedScheduleId);
                Assert.Null(control.otherGasketWeight);
                // An unset optional key loads nothing; a set one loads its row.
                Assert.Null(control.PedSchedule);
                Assert.Equal(3, control.AsmeSchedule.scheduleId);
                // A missing key returns null rather than throwing.
                Assert.Null(EntityMapper.CreateInstance().GetById<ModelControl>(99));
            }
        }

        [Fact]
        public void KeylessEntitiesAndAMissingProviderFail()
        {
            using (var db = new TestDatabase())
            {
                // MatlDensity has no key of its own, so GetById throws, and the message must name
                // the type.
                var error = Assert.Throws<Exception>(() => EntityMapper.CreateInstance().GetById<MatlDensity>(1));
                Assert.Contains("MatlDensity", error.Message);
            }
            // Clearing the factory is global. After it, CreateInstance returns null and
            // CurrencyCatalog throws ArgumentNullException.
            EntityMapper.SetFactory(null);
            Assert.Null(EntityMapper.CreateInstance());
            Assert.Throws<ArgumentNullException>(() => new CurrencyCatalog());
        }

        [Fact]
        public void EveryMappedEntityHasItsTableInTheShippedSchema()
        {
            using (var db = new TestDatabase())
            {
                var query = EntityMapper.CreateInstance();
                // The open generic GetAll, closed once per entity type below.
                var getAll = typeof(EntityQueryBase).GetMethods().Single(m => m.Name == "GetAll" && m.IsGenericMethodDefinition);
                Type[] types;
                // The WPF windows of the assembly don't load under Mono; the other types do.
                try { types = typeof(DbObject).Assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var entities = types
                    .Where(t => t.IsSubclassOf(typeof(DbObject)) && !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetConstructor(Type.EmptyTypes) != null
                        // A subclass of a concrete entity (a list's placeholder entry) maps no table
                        // of its own unless it names one.
                        && (t.GetCustomAttributes(typeof(TableAttribute), false).Length > 0
                            || (t.BaseType.IsAbstract && t.GetCustomAttributes(typeof(TableAttribute), true).Length > 0))
                        && EntityQueryBase.GetMetadata(t).Columns.Count > 0)
                    .ToList();
                Assert.NotEmpty(entities);
                foreach (var type in entities)
                {
                    try { getAll.MakeGenericMethod(type).Invoke(query, null); }
                    catch (TargetInvocationException e) { throw new Exception(type.Name + ": " + e.InnerException.Message, e.InnerException); }
                }
            }
        }
    }
}
