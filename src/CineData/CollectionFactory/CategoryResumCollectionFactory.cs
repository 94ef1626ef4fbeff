/*
 * Gives access to a collection of CategoryResum documents through the CollectionFactory base and
 * adds a count of the documents its query returns.
 */
using Common.SharedObject.Category;
using MongoDB.Bson;
using MongoDB.Driver;

namespace Common.CineData.CollectionFactory
{
    public class CategoryResumCollectionFactory : CollectionFactory<CategoryResum>
    {
        public CategoryResumCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        { }

        public long GetCategoriesCount()
        {
            // Puts every result of GetCollectionQuery into a list and then counts it.
            return GetCollectionQuery().ToList().Count;
        }
    }
}
