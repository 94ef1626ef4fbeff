/*
 * Looks up and replaces people stored in one collection, by link, name or Id.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MongoDB.Driver;
using System.Linq;
using MongoDB.Driver.Linq;
using Common.SharedObject;

namespace Common.CineData
{
    public class PersonCollectionFactory : CollectionFactory<Person>
    {
        public PersonCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public Person GetPersonByUrl(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public Person GetPersonByName(string name)
        {
            // Only the argument is trimmed, though both sides are lowercased, so a stored name
            // with surrounding spaces never matches.
            return GetCollectionQuery().SingleOrDefault(a => a.FullName.ToLower() == name.ToLower().Trim());
        }

        public List<Person> GetPersonsByNames(List<string> names)
        {
            // Loads the whole collection and keeps exact, case-sensitive matches; an empty list
            // gives an empty result.
            return GetItems().Where(a => names.Any(b => a.FullName == b)).ToList();
        }

        public void Update(Person person)
        {
            var filter = Builders<Person>.Filter.Eq(s => s.Id, person.Id);
            Db.GetCollection<Person>(CollectionName).ReplaceOneAsync(filter, person).Wait();
        }
    }
}
