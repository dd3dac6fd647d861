using System;
using System.Collections.Concurrent;
using System.Linq;

/// <summary>
/// Cache Wrapper class for typed caches.
/// </summary>
public static class CacheRegistry
{
    /// <summary>
    /// The cache clear lock
    /// </summary>
    private static readonly object CacheClearLock = new object();

    /// <summary>
    /// The caches.
    /// </summary>
    private static ConcurrentBag<IValueSetter> _dalCaches = new ConcurrentBag<IValueSetter>();

    /// <summary>
    /// Clears the cache.
    /// </summary>
    public static void ResetCaches()
    {
        // Replacing the bag drops every cache at once. Callers still holding a Cache<R> from
        // before keep that old instance, and the next GetCache call for any type builds a new,
        // empty one.
        _dalCaches = new ConcurrentBag<IValueSetter>();
    }

    /// <summary>
    /// Gets the cache.
    /// </summary>
    /// <typeparam name="R">The type of the cached items.</typeparam>
    /// <returns>The cache for <typeparamref name="R"/>.</returns>
    public static Cache<R> GetCache<R>()
    {
        // ConcurrentBag makes each single Add thread-safe, but not this check-then-add. The lock
        // keeps two threads asking for the same R from each adding their own Cache<R>.
        lock (CacheClearLock)
        {
            // Because of the lock, the bag holds at most one Cache<R> per R. "as" yields null when
            // none is found.
            var existingCache = _dalCaches.FirstOrDefault(a => a is Cache<R>) as Cache<R>;
            if (existingCache == null)
            {
                // The first request for R, either at start or after ResetCaches, gets an empty
                // cache.
                existingCache = new Cache<R>();
                _dalCaches.Add(existingCache);
            }
            // Until the next ResetCaches, every call for the same R returns this same instance.
            return existingCache;
        }
    }

    /// <summary>
    /// Gets the cache.
    /// </summary>
    /// <param name="typeOfCache">The type of cache.</param>
    /// <returns>The cache for the given type.</returns>
    public static IValueSetter GetCache(Type typeOfCache)
    {
        // Type.EmptyTypes selects the parameterless generic overload rather than this one. Invoke
        // gets null for both target and arguments because the method is static and takes no
        // parameters. For example, GetCache(typeof(Fluid)) returns the same object as
        // GetCache<Fluid>(). A null typeOfCache makes MakeGenericMethod throw. Exceptions raised
        // inside GetCache<R> arrive wrapped in a TargetInvocationException.
        return (IValueSetter)typeof(CacheRegistry).GetMethod("GetCache", Type.EmptyTypes)
            .MakeGenericMethod(typeOfCache).Invoke(null, null);
    }
}
