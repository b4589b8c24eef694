using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using KREG.Repository.Interfaces;

namespace KREG.Repository;

/// <summary>
/// IRepository over one set of the given context. The container hands every repository the unit
/// of work's context, so all of them share its change tracker.
/// </summary>
public class Repository<T> : IRepository<T> where T : class
{
    protected readonly DbContext Context;

    public Repository(DbContext context)
    {
        Context = context;
    }

    public IEnumerable<T> GetAll() => Context.Set<T>().ToList();

    public T Get(int id) => Context.Set<T>().Find(id);

    public void Add(T entity) => Context.Set<T>().Add(entity);

    public void AddRange(IEnumerable<T> entities) => Context.Set<T>().AddRange(entities);

    public void Remove(T entity) => Context.Set<T>().Remove(entity);

    public void RemoveRange(IEnumerable<T> entities) => Context.Set<T>().RemoveRange(entities);

    public void Clear()
    {
        foreach (var entry in Context.ChangeTracker.Entries().ToList())
        {
            entry.State = EntityState.Detached;
        }
    }
}
