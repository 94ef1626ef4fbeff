/*
 * Reads and replaces Series documents in one Mongo collection, building on the query and item
 * helpers of the CollectionFactory base. Series are found by link, by case-insensitive name, or by
 * the link of one of their seasons. The five crew getters all reuse the name lookup and return
 * that series' list, or null when no series matches. Update writes a whole document back, matched
 * by Id, and blocks until the driver finishes.
 */
using Common.SharedObject;
using Common.SharedObject.User;
using MongoDB.Driver;
using System.Collections.Generic;
using System.Linq;

namespace Common.CineData.CollectionFactory
{
    public class SeriesCollectionFactory : CollectionFactory<Series>
    {
        #region Members

        public SeriesCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        { }

        #endregion

        #region Methods

        public Series GetSeriesByUrl(string link)
        {
            // SingleOrDefault throws if more than one series has the link. No match gives null.
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        public Series GetSeriesByName(string name)
        {
            // Names are compared lowercased, so "Lost" matches "lost". Series with a null or empty
            // name are skipped, and the first of several matches wins.
            return GetCollectionQuery().FirstOrDefault(a => !string.IsNullOrEmpty(a.Name) && a.Name.ToLower() == name.ToLower());
        }

        public Season GetSeasonByUrl(string linkSeason)
        {
            // Finds the one series that holds a season with this link, then picks that season out
            // of it. If two series or two seasons share the link, SingleOrDefault throws.
            var serie = GetCollectionQuery().SingleOrDefault(a => a.Seasons.Any(b => b.Link == linkSeason));

            if (serie != null)
                return serie.Seasons.SingleOrDefault(a => a.Link == linkSeason);

            return null;
        }

        public int GetSeriesCount()
        {
            return GetCollectionQuery().Count();
        }

        public void Update(Series series)
        {
            var filter = Builders<Series>.Filter.Eq(s => s.Id, series.Id);

            // ReplaceOneAsync swaps the stored document for the given object in full, and Wait
            // blocks the caller. No upsert option is set, so a missing Id writes nothing.
            Db.GetCollection<Series>(CollectionName).ReplaceOneAsync(filter, series).Wait();
        }

        public List<Actor> GetActors(string seriesName)
        {
            // Null means no series has that name. The producer, director, creator and writer
            // getters below follow the same pattern.
            var serie = GetSeriesByName(seriesName);

            if (serie != null)
                return serie.Actors;

            return null;
        }

        public List<Producer> GetProducers(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);

            if (serie != null)
                return serie.Producers;

            return null;
        }

        public List<Director> GetDirectors(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);

            if (serie != null)
                return serie.Directors;

            return null;
        }

        public List<Creator> GetCreators(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);

            if (serie != null)
                return serie.Creators;

            return null;
        }

        public List<Writer> GetWriters(string seriesName)
        {
            var serie = GetSeriesByName(seriesName);

            if (serie != null)
                return serie.Writers;

            return null;
        }

        public IEnumerable<Series> GetSeriesWithMultiWordsName()
        {
            // Keeps series whose name splits on spaces into two or more parts: "The Wire" gives
            // two. A double space also counts, because Split keeps empty parts.
            return GetItems().Where(a => a.Name.Split(' ').Count() > 1);
        }

        #endregion
        public Episode GetTestClass()
        {
            return new Episode()
            {
                Link = "test1",
                Name = "test2",
            };
        }
    }
}
