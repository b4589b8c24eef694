/*
 * Builds the Entity Framework model for SQL Server 2012 from every EntityTypeConfiguration in the
 * data layer assembly, with no database. It then checks that each entity maps to the table its
 * configuration names.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration;
using System.Linq;
using System.Reflection;
using KREG.DataLayer.Context;
using Xunit;

namespace KREG.Tests.DataLayer;

public class EntityModelTests
{
    [Fact]
    public void EveryConfiguration_BuildsForSqlServer_AndMapsItsEntityToItsTable()
    {
        // As KregDbContext.OnModelCreating does: every EntityTypeConfiguration of the data layer.
        var configurations = typeof(KregDbContext).Assembly.GetTypes()
            .Where(t => t.BaseType is { IsGenericType: true } && t.BaseType.GetGenericTypeDefinition() == typeof(EntityTypeConfiguration<>))
            .Select(t => (dynamic)Activator.CreateInstance(t, true))
            .ToList();
        var builder = new DbModelBuilder();
        foreach (var cfg in configurations)
            builder.Configurations.Add(cfg);

        var model = builder.Build(new DbProviderInfo("System.Data.SqlClient", "2012"));

        // Single throws if an entity is split over several fragments, and ToDictionary throws if
        // two entity types share a name.
        var tables = model.ConceptualToStoreMapping.EntitySetMappings
            .SelectMany(s => s.EntityTypeMappings)
            .ToDictionary(m => m.EntityType.Name, m => m.Fragments.Single().StoreEntitySet.Table);
        // Guards against the reflection filter finding too few configurations, which would let the
        // loop pass on nothing.
        Assert.True(configurations.Count > 80);
        foreach (object cfg in configurations)
        {
            var entity = cfg.GetType().BaseType.GetGenericArguments()[0].Name;
            // Reads the table name the configuration set, through its non-public inner
            // Configuration object.
            var inner = cfg.GetType().BaseType.GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cfg);
            var table = (string)inner.GetType().GetProperty("TableName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(inner);
            Assert.True(tables.TryGetValue(entity, out var mapped), entity + " is not mapped");
            Assert.Equal(table, mapped);
        }
    }
}
