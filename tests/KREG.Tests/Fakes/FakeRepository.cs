using System;
using System.Collections.Generic;
using System.Linq;
using KREG.Repository.Interfaces;

namespace KREG.Tests.Fakes;

/// <summary>
/// List-backed IRepository for service tests. Get finds by the key given (default: property Id);
/// ids are not generated, so tests set them as the database would.
/// </summary>
public class FakeRepository<T> : IRepository<T> where T : class
{
    public readonly List<T> Items = new List<T>();
    private readonly Func<T, int> key;

    public FakeRepository(Func<T, int> key = null, params T[] items)
    {
        this.key = key ?? (e => (int)typeof(T).GetProperty("Id").GetValue(e));
        Items.AddRange(items);
    }

    public IEnumerable<T> GetAll() => Items.ToList();
    public T Get(int id) => Items.FirstOrDefault(e => key(e) == id);
    public void Add(T entity) => Items.Add(entity);
    public void AddRange(IEnumerable<T> entities) => Items.AddRange(entities.ToList());
    public void Remove(T entity) => Items.Remove(entity);
    public void RemoveRange(IEnumerable<T> entities) => entities.ToList().ForEach(e => Items.Remove(e));
    public void Clear() { }
}
