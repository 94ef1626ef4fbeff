/*
 * Stores commentators and upserts them keyed by their Link. The stored Id is reused, so a
 * re-imported commentator replaces its earlier record instead of adding another.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.User;
using Common.SharedObject;
using MongoDB.Bson;
using MongoDB.Driver;
using MoreLinq;

namespace Common.CineData
{
    public class CommentatorCollectionFactory:CollectionFactory<Commentator>
    {
        public CommentatorCollectionFactory (MongoDatabaseBase db,string collectionName) :base(db,collectionName)
        {
        }

        public void Update(Commentator commentator)
        {
            var filter = Builders<Commentator>.Filter.Eq(s => s.Id, commentator.Id);
            Db.GetCollection<Commentator>(CollectionName).ReplaceOneAsync(filter, commentator).Wait();
        }

        public Commentator GetCommentatorByLink(string link)
        {

            // Runs as a server-side query; two stored commentators with the same link make
            // SingleOrDefault throw.
            return GetCollectionQuery().SingleOrDefault(a=> a.Link==link);
        }

        /// <summary>
        /// A List argument selects this upsert over the base bulk insert; the items are processed
        /// in parallel, and each one is looked up by Link.
        /// </summary>
        public void Add( List<Commentator> commentators)
        {
           commentators.AsParallel().ForEach(commentator =>
            {
                var item = GetCommentatorByLink(commentator.Link);
                if (item != null)
                {
                    commentator.Id = item.Id;
                    Update(commentator);
                }
                else
                    Add(commentator);
            });
        }
    }
}
