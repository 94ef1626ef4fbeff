/*
 * Stores trailers, upserting them keyed by their video title and paging them newest first.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using MoreLinq;

namespace Common.CineData
{
    public class TrailerCollectionFactory : CollectionFactory<Trailer>
    {
        public TrailerCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public void AddTrailers(List<Trailer> trailers)
        {
            trailers.ForEach(trailer =>
            {
                // Titles are matched exactly on the server; two stored trailers sharing a title
                // make SingleOrDefault throw.
                var item = GetCollectionQuery().SingleOrDefault(a => a.Video.Title == trailer.Video.Title);
                if (item == null)
                    Add(trailer);
                else
                {
                    trailer.Id = item.Id;
                    Update(trailer);
                }
            });
        }

        public void Update(Trailer trailer)
        {
            // Replaces by title rather than by Id, so the Id copied in AddTrailers keeps the
            // stored _id unchanged.
            var filter = Builders<Trailer>.Filter.Eq(s => s.Video.Title,trailer.Video.Title);
            Db.GetCollection<Trailer>(CollectionName).ReplaceOneAsync(filter, trailer).Wait();
        }


        public List<Trailer> GetTrailers(int start, int offset)
        {
            // Skips start trailers and takes offset, e.g. start 0 with offset 5 returns the five
            // newest by Date.
            return GetCollectionQuery().OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList();
        }
    }
}
