/*
 * Provides the Entity Framework 6 context for the KREG database. The model is not built from the
 * DbSet properties alone: OnModelCreating scans the loaded assemblies for configuration classes,
 * creates one of each and registers it, so every mapped table comes from those classes. The
 * explicit interface members forward IKregDbContext calls to the DbContext base, so callers such
 * as the migration seed can use the interface.
 */
using System;
using System.Collections.Generic;
using KREG.Models;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;

namespace KREG.DataLayer.Context
{
    public class KregDbContext : DbContext, IKregDbContext
    {
        /// <summary>
        /// The scan skips the assembly with this name.
        /// </summary>
        private const string EntityFramework = "EntityFramework";
        public DbSet<AdwPerson> AdwPersoner { get; set; }

        public DbSet<KregDbinfo> KregDbinfo { get; set; }
        public DbSet<KregAbout> KregAbout { get; set; }

        /// <summary>
        /// "Name=" makes Entity Framework read the connection string of that name from the config
        /// file, and it fails if the entry is absent.
        /// </summary>
        public KregDbContext() : base("Name=KregDbContext") { }

        public KregDbContext(string connectionString) : base(connectionString) { }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);
            var configurations = GetAllModelConfigurations();
            AddAllModelConfigurations(modelBuilder, configurations);
        }

        /// <summary>
        /// Each item is typed as dynamic, so the Add overload is chosen at runtime from the
        /// object's real type. For example, an AdwArtviktConfiguration goes to
        /// Add(EntityTypeConfiguration&lt;AdwArtvikt&gt;). A plain object would match neither
        /// generic overload at compile time.
        /// </summary>
        private static void AddAllModelConfigurations(DbModelBuilder modelBuilder, IEnumerable<dynamic> configurations)
        {
            foreach (var cfg in configurations)
            {
                // just overload Add-Method
                modelBuilder.Configurations.Add(cfg);
            }
        }

        /// <summary>
        /// The query is lazy and runs during the foreach in AddAllModelConfigurations. It sees only
        /// assemblies already loaded into the AppDomain. It matches only types whose direct base is
        /// EntityTypeConfiguration&lt;&gt; or ComplexTypeConfiguration&lt;&gt;, so a class that
        /// derives through an intermediate base is missed. Activator.CreateInstance throws for a
        /// match that has no public parameterless constructor.
        /// </summary>
        private static IEnumerable<dynamic> GetAllModelConfigurations()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name != EntityFramework)
                .SelectMany(a => a.GetTypes(), (a, t) => new { a, t })
                .Where(a => a.t.BaseType != null && a.t.BaseType.IsGenericType)
                .Select(a => new { a.t, baseDef = a.t.BaseType.GetGenericTypeDefinition() })
                .Where(a => a.baseDef == typeof(EntityTypeConfiguration<>) ||
                            a.baseDef == typeof(ComplexTypeConfiguration<>))
                .Select(a => Activator.CreateInstance(a.t));
        }
        DbChangeTracker IKregDbContext.ChangeTracker
        {
            get { return base.ChangeTracker; }
        }

        DbContextConfiguration IKregDbContext.Configuration
        {
            get { return base.Configuration; }
        }

        Database IKregDbContext.Database
        {
            get { return base.Database; }
        }

        DbEntityEntry<TEntity> IKregDbContext.Entry<TEntity>(TEntity entity)
        {
            return base.Entry(entity);
        }

        DbEntityEntry IKregDbContext.Entry(object entity)
        {
            return base.Entry(entity);
        }

        IEnumerable<DbEntityValidationResult> IKregDbContext.GetValidationErrors()
        {
            return base.GetValidationErrors();
        }
    }
}
