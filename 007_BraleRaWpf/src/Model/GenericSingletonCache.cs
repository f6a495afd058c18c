/*
 * Keeps one shared list for each element type T, reached through an Instance that is created
 * lazily under a lock. Callers store, read, clear, or edit that list in place.
 */
namespace BraleRa.Wpf.Model;

public class GenericSingletonCache<T> where T : class
{
    private static GenericSingletonCache<T>? _instance;
    private static readonly object LockObj = new();

    private GenericSingletonCache()
    {
    }

    public static GenericSingletonCache<T> Instance
    {
        get
        {
            lock (LockObj)
            {
                return _instance ??= new GenericSingletonCache<T>();
            }
        }
    }
    public IList<T>? CachedData { get; private set; }

    /// <summary>
    /// The caller's list is kept by reference, so later changes made through either reference are
    /// seen by both.
    /// </summary>
    public void SetCache(IList<T> data)
    {
        CachedData = data;
    }

    public IList<T>? GetCache()
    {
        return CachedData;
    }

    public void ClearCache()
    {
        CachedData = null;
    }

    /// <summary>
    /// Add and Remove do nothing until SetCache has stored a list. The lock guards only the
    /// creation of the instance and not these edits.
    /// </summary>
    public void Remove(T item)
    {
        CachedData?.Remove(item);
    }

    public void Add(T item)
    {
        CachedData?.Add(item);
    }
}
