/*
 * Stores news items, upserting them keyed by Link and paging them newest first.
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
    public class NewsCollectionFactory : CollectionFactory<News>
    {
        public NewsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public void AddNews(List<News> list)
        {
            list.ForEach(news =>
           {
               var item = GetCollectionQuery().SingleOrDefault(a => a.Link == news.Link);
               if (item == null)
                   Add(news);
               else
               {
                   // Copying the stored Id keeps the replacement's _id equal to the existing
                   // document's, which MongoDB requires for a replace.
                   news.Id = item.Id;
                   Update(news);
               }
           });
        }

        public void Update(News news)
        {
            var filter = Builders<News>.Filter.Eq(s => s.Link, news.Link);
            Db.GetCollection<News>(CollectionName).ReplaceOneAsync(filter, news).Wait();
        }


        /// <summary>
        /// start is how many items to skip and offset is the page size; start 20 with offset 10
        /// gives the 21st to 30th newest.
        /// </summary>
        public List<News> GetNews(int start,int offset)
        {
            return GetCollectionQuery().OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList();
        }
    }
}
