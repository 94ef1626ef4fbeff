/*
 * Stores questions about tagged movies, one per Element, each with its Samples and an optional
 * Query. AddItem upserts by Element and keeps any Query already stored, and UpdateQuery sets the
 * query later. The paging methods rank questions by sample count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.CineData
{
    public class QuestionsCollectionFactory : CollectionFactory<QuestionOnTagMovies>
    {
        public QuestionsCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }
        /// <summary>
        /// Both private lookups pull the whole collection with AsEnumerable and filter in memory;
        /// duplicates make SingleOrDefault throw.
        /// </summary>
        QuestionOnTagMovies GetItemById(ObjectId id)
        {
            return GetCollectionQuery().AsEnumerable().SingleOrDefault(a => a.Id == id);
        }
        QuestionOnTagMovies GetItemByName(string name)
        {
            return GetCollectionQuery().AsEnumerable().SingleOrDefault(a => a.Element == name);
        }

        public QuestionOnTagMovies AddItem(QuestionOnTagMovies question)
        {
            var item = GetItemByName(question.Element);
            if (item != null)
            {
                // The stored Query wins over the incoming one, so re-adding a question keeps the
                // query it already has.
                question.Id = item.Id;
                question.Query = item.Query;
                Update(question);
            }
            else
                Add(question);
            // Re-read by Id so the caller gets the document as stored.
            return GetItemById(question.Id);
        }

        public void Update(QuestionOnTagMovies question)
        {
            var filter = Builders<QuestionOnTagMovies>.Filter.Eq(s => s.Id, question.Id);
            Db.GetCollection<QuestionOnTagMovies>(CollectionName).ReplaceOneAsync(filter, question).Wait();
        }

        public void Delete(ObjectId id)
        {
            Db.GetCollection<QuestionOnTagMovies>(CollectionName).DeleteOneAsync(Builders<QuestionOnTagMovies>.Filter.Eq(s => s.Id, id)).Wait();
        }

        public List<QuestionOnTagMovies> GetItems(int start,int offset)
        {
            // Sorts in memory by sample count, largest first, then skips start items and takes
            // offset.
            return GetCollectionQuery().AsEnumerable().OrderByDescending(a => a.Samples.Count).Skip(start).Take(offset).ToList();
        }

        public List<QuestionOnTagMovies> GetItemsWithoutQuery(int start, int offset)
        {
            // Filtering comes after ordering, so start and offset count only questions whose Query
            // is null or empty.
            return GetCollectionQuery().AsEnumerable().OrderByDescending(a => a.Samples.Count).Where(a=>string.IsNullOrEmpty(a.Query)).Skip(start).Take(offset).ToList();

        }
        public void UpdateQuery(ObjectId id, string query)
        {
            var item = GetItemById(id);
            if (item != null)
            {
                item.Query = query;
                Update(item);
            }
        }

    }

    [DataContract]
    public class Question : Common.SharedObject.Data
    {
        [DataMember]
        public string Element { get; set; }
        [DataMember]
        public string Query { get; set; }
        [DataMember]
        public long Popularity { get; set; }
    }

    [DataContract]
    public class QuestionOnTagMovies : Question
    {
        /// <summary>
        /// Samples starts empty, so a new question can be counted and ranked before any sample is
        /// added.
        /// </summary>
        public QuestionOnTagMovies()
        {
            this.Samples = new List<Cinema>();
        }
        [DataMember]
        public List<Cinema> Samples { get; set; }
    }
}
