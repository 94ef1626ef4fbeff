/*
 * Keeps every Cinema in memory as a single lazily created set, loaded from CinemaFactory on first
 * use of Instance. Update clears it and reloads everything after database writes.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.CineData
{
    public sealed class CinemaEntitiesCache : HashSet<Cinema>
    {
        static readonly Lazy<CinemaEntitiesCache> lazy = new Lazy<CinemaEntitiesCache>(() => new CinemaEntitiesCache());
        public static CinemaEntitiesCache Instance => lazy.Value;
        public CinemaEntitiesCache()
        {
            if (Count == 0)
                UnionWith(MongoContext.Instance.CinemaFactory.GetItems());
        }
        public void Update()
        {
            Clear();
            UnionWith(MongoContext.Instance.CinemaFactory.GetItems());
        }
    }
}
