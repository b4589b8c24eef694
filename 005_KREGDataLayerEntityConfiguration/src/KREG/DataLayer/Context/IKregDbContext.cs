/*
 * Abstracts the Entity Framework 6 context so callers can depend on an interface: it exposes three
 * entity sets plus the DbContext members for saving, change tracking, validation and generic set
 * access.
 */
using KREG.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Threading;
using System.Threading.Tasks;

namespace KREG.DataLayer.Context
{
    /// <summary>
    /// Extends IDisposable so callers can dispose any implementation in a using block when their
    /// unit of work ends.
    /// </summary>
    public interface IKregDbContext : IDisposable
    {
        DbSet<AdwPerson> AdwPersoner { get; set; }
        DbSet<KregDbinfo> KregDbinfo { get; set; }
        DbSet<KregAbout> KregAbout { get; set; }

        int SaveChanges();
        Task<int> SaveChangesAsync();
        Task<int> SaveChangesAsync(CancellationToken cancellationToken);
        DbChangeTracker ChangeTracker { get; }
        DbContextConfiguration Configuration { get; }
        Database Database { get; }
        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity) where TEntity : class;
        DbEntityEntry Entry(object entity);
        IEnumerable<DbEntityValidationResult> GetValidationErrors();
        DbSet Set(Type entityType);
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
        string ToString();
    }
}
