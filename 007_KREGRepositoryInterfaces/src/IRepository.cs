using System.Collections.Generic;

namespace KREG.Repository.Interfaces;

/// <summary>
/// Access to one entity set. GetAll returns objects in memory, so callers filter it with plain
/// LINQ to Objects; changes are written by IUnitOfWork.Complete.
/// </summary>
public interface IRepository<T> where T : class
{
    IEnumerable<T> GetAll();

    /// <summary>
    /// The entity with this key, or null when there is none.
    /// </summary>
    T Get(int id);

    void Add(T entity);
    void AddRange(IEnumerable<T> entities);
    void Remove(T entity);
    void RemoveRange(IEnumerable<T> entities);

    /// <summary>
    /// Detaches everything the shared context tracks, so the next read comes fresh from the
    /// database. Unsaved changes are dropped.
    /// </summary>
    void Clear();
}
