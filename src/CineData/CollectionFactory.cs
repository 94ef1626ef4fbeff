/*
 * Wraps one named MongoDB collection of T with blocking CRUD helpers, and subclasses add their own
 * lookups on top. Each subclass passes the database and collection name to the constructor. Every
 * method fetches the collection from Db again and waits on the driver's async call. The Id-based
 * methods cast items to SharedObject.Data to reach their Id.
 */
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.CineData
{
    public abstract class CollectionFactory<T> where T: new()
    {
        protected MongoDatabaseBase Db;
        protected string CollectionName;

        protected CollectionFactory(MongoDatabaseBase db, string collectionName)
        {
            this.Db = db;
            this.CollectionName = collectionName;
        }

        public List<T> GetItems()
        {
            // An empty BsonDocument filter matches every document, so this loads the whole
            // collection, and Result blocks the caller until the list arrives.
            return Db.GetCollection<T>(CollectionName).Find(new BsonDocument()).ToListAsync().Result;
        }

        public virtual void Add(T model)
        {
            Db.GetCollection<T>(CollectionName).InsertOneAsync(model).Wait();
        }

        public void  Add(ICollection<T> models)
        {
            Db.GetCollection<T>(CollectionName).InsertManyAsync(models).Wait();
        }

        public  void  Update(ICollection<T>models)
        {
            // Each model replaces the stored document with its Id.
            foreach (var model in models)
            {
                var filter = Builders<T>.Filter.Eq(x => (x as Common.SharedObject.Data).Id, (model as Common.SharedObject.Data).Id);
                Db.GetCollection<T>(CollectionName).ReplaceOneAsync(filter, model).Wait();
            }

        }

        public void Remove(T data)
        {
            Db.GetCollection<T>(CollectionName).DeleteOneAsync(Builders<T>.Filter.Eq(s => (s as Common.SharedObject.Data).Id, (data as Common.SharedObject.Data).Id)).Wait();
        }

        public T GetItem(ObjectId id)
        {
            // Loads every document through GetItems and picks the match in memory; two items with
            // the same id make SingleOrDefault throw.
            return GetItems().SingleOrDefault(a => (a as Common.SharedObject.Data).Id == id);
        }

        public IMongoCollection<T> GetCollection()
        {
            return Db.GetCollection<T>(CollectionName);
        }

        public IMongoQueryable<T> GetCollectionQuery()
        {
            return Db.GetCollection<T>(CollectionName).AsQueryable();
        }
    }
}
