/*
 * xUnit tests for the catalog factories reached through the MongoContext.Instance singleton:
 * series, persons, commentators, category summaries and the shared add, get, update and remove
 * operations. Each test first calls StandInFixture.Clear on its factory, then adds items and
 * checks lookups, counts and updates against known values. The Database collection attribute keeps
 * these classes from running in parallel with one another. That matters because they all read and
 * write the same singleton's collections.
 */
using System.Collections.Generic;
using System.Linq;
using Common.CineData;
using Common.CineData.CollectionFactory;
using Common.SharedObject;
using Common.SharedObject.Category;
using Common.SharedObject.User;
using Xunit;

namespace Common.Tests
{
    [Collection("Database")]
    public class CatalogTests
    {
        readonly MongoContext _context = MongoContext.Instance;

        [Fact]
        public void Series_LookupsUpdateAndParticipants()
        {
            var factory = _context.SeriesFactory;
            StandInFixture.Clear(factory);
            var breaking = new Series { Link = "s1", Name = "Breaking Bad" };
            breaking.Seasons.Add(new Season { Link = "s1/1" });
            breaking.Seasons.Add(new Season { Link = "s1/2" });
            breaking.Actors.Add(new Actor { FullName = "Bryan Cranston" });
            breaking.Producers.Add(new Producer { FullName = "Mark Johnson" });
            breaking.Directors.Add(new Director { FullName = "Adam Bernstein" });
            breaking.Creators.Add(new Creator { FullName = "Vince Gilligan" });
            factory.Add(breaking);
            factory.Add(new Series { Link = "s2", Name = "Dark" });

            Assert.Equal("Breaking Bad", factory.GetSeriesByUrl("s1").Name);
            // Name lookup is expected to ignore case: "BREAKING bad" finds the series stored as
            // "Breaking Bad".
            Assert.Equal("s1", factory.GetSeriesByName("BREAKING bad").Link);
            // Seasons are found by their own link, here s1/2, which appears only in the Seasons
            // list of series s1.
            Assert.Equal("s1/2", factory.GetSeasonByUrl("s1/2").Link);
            Assert.Equal(2, factory.GetSeriesCount());
            // The participant getters take a series name, also matched without regard to case, and
            // return that series' list for the role.
            Assert.Equal("Bryan Cranston", factory.GetActors("breaking bad").Single().FullName);
            Assert.Equal("Mark Johnson", factory.GetProducers("breaking bad").Single().FullName);
            Assert.Equal("Adam Bernstein", factory.GetDirectors("breaking bad").Single().FullName);
            Assert.Equal("Vince Gilligan", factory.GetCreators("breaking bad").Single().FullName);
            // Only s1 qualifies at this point, because "Dark" is one word while "Breaking Bad" has
            // two.
            Assert.Equal(new[] { "s1" }, factory.GetSeriesWithMultiWordsName().Select(a => a.Link));

            var dark = factory.GetSeriesByUrl("s2");
            dark.Name = "Dark Matter";
            factory.Update(dark);
            // After Update renames s2 to "Dark Matter", both names have several words, so the
            // count becomes 2. This shows the change was stored, not only made on the loaded copy.
            Assert.Equal(2, factory.GetSeriesWithMultiWordsName().Count());
        }

        [Fact]
        public void Persons_LookupsAndUpdate()
        {
            var factory = _context.PersonFactory;
            StandInFixture.Clear(factory);
            factory.Add(new Person { Link = "p1", FullName = "Jean Gabin" });
            factory.Add(new Person { Link = "p2", FullName = "Agnès Varda" });

            Assert.Equal("Jean Gabin", factory.GetPersonByUrl("p1").FullName);
            // Person name lookup ignores case and surrounding spaces, so " agnès varda " finds p2.
            Assert.Equal("p2", factory.GetPersonByName(" agnès varda ").Link);
            // The list lookup, unlike GetPersonByName, needs the exact name: lower-case "agnès
            // varda" misses, so only p1 is returned.
            Assert.Equal(new[] { "p1" }, factory.GetPersonsByNames(new List<string> { "Jean Gabin", "agnès varda" }).Select(a => a.Link));

            var person = factory.GetPersonByUrl("p1");
            person.FullName = "Jean Gabin (1904-1976)";
            factory.Update(person);
            Assert.Equal("Jean Gabin (1904-1976)", factory.GetPersonByUrl("p1").FullName);
        }

        [Fact]
        public void Commentators_AddManyFindAndUpdate()
        {
            var factory = _context.CommentatorCollectionFactory;
            StandInFixture.Clear(factory);
            // The list overload of Add stores both commentators in one call; the count of 2 below
            // confirms it.
            factory.Add(new List<Commentator> { new Commentator { Link = "c1" }, new Commentator { Link = "c2" } });

            var commentator = factory.GetCommentatorByLink("c1");
            commentator.Critics.Add(new EntityCritics { MovieLink = "m1", Opinion = MovieOpinionEnum.Bad });
            factory.Update(commentator);
            // Reloading c1 checks that Update stored the critic added to the loaded copy.
            Assert.Equal("m1", factory.GetCommentatorByLink("c1").Critics.Single().MovieLink);
            Assert.Equal(2, factory.GetItems().Count);
        }

        [Fact]
        public void Commentators_AddReplacesAStoredLink()
        {
            var factory = _context.CommentatorCollectionFactory;
            StandInFixture.Clear(factory);
            factory.Add(new List<Commentator> { new Commentator { Link = "c1" } });
            var again = new Commentator { Link = "c1" };
            again.Critics.Add(new EntityCritics { MovieLink = "m1" });
            // Adding a commentator whose Link is already stored replaces it. The single remaining
            // item carries the new critic, not the empty first version.
            factory.Add(new List<Commentator> { again });

            Assert.Equal("m1", Assert.Single(factory.GetItems()).Critics.Single().MovieLink);
        }

        [Fact]
        public void Series_GetWritersListsTheWriters()
        {
            var factory = _context.SeriesFactory;
            StandInFixture.Clear(factory);
            var series = new Series { Link = "s1", Name = "Dark" };
            series.Writers.Add(new Writer { FullName = "Jantje Friese" });
            factory.Add(series);

            Assert.Equal("Jantje Friese", factory.GetWriters("dark").Single().FullName);
            // An unknown series name gives null rather than an empty list.
            Assert.Null(factory.GetWriters("unknown"));
        }

        [Fact]
        public void CollectionFactory_UpdateStoresEveryModel()
        {
            var factory = _context.PersonFactory;
            StandInFixture.Clear(factory);
            factory.Add(new List<Person> { new Person { Link = "p1" }, new Person { Link = "p2" }, new Person { Link = "p3" } });
            var persons = factory.GetItems().Where(a => a.Link != "p3").ToList();
            persons.ForEach(a => a.FullName = "updated " + a.Link);
            // Only p1 and p2 are passed to the list Update, so p3 keeps a null FullName; the
            // update touches just the given models.
            factory.Update(persons);

            Assert.Equal(new[] { "updated p1", "updated p2", null }, factory.GetItems().OrderBy(a => a.Link).Select(a => a.FullName));
        }

        [Fact]
        public void CategoryResum_CountsCategories()
        {
            var factory = _context.CategoryResumFactory;
            StandInFixture.Clear(factory);
            factory.Add(new List<CategoryResum> { new CategoryResum { Name = "Drama" }, new CategoryResum { Name = "Comedy" } });

            Assert.Equal(2, factory.GetCategoriesCount());
        }

        [Fact]
        public void CollectionFactory_AddsFindsAndRemoves()
        {
            var factory = _context.PersonFactory;
            StandInFixture.Clear(factory);
            var gabin = new Person { Link = "p1" };
            factory.Add(gabin);
            factory.Add(new List<Person> { new Person { Link = "p2" }, new Person { Link = "p3" } });

            Assert.Equal(new[] { "p1", "p2", "p3" }, factory.GetItems().Select(a => a.Link).OrderBy(a => a));
            // GetItem looks up by the Id carried on the added object. After Remove, the same Id
            // gives null and two items remain.
            Assert.Equal("p1", factory.GetItem(gabin.Id).Link);
            factory.Remove(gabin);
            Assert.Null(factory.GetItem(gabin.Id));
            Assert.Equal(2, factory.GetItems().Count);
        }

        [Fact]
        public void UnknownLinks_GiveNull()
        {
            // Every lookup by an unknown link or user returns null instead of throwing. This test
            // clears nothing, so it relies on no stored item using "unknown".
            Assert.Null(_context.CinemaFactory.GetCinemaByUrl("unknown"));
            Assert.Null(_context.SeriesFactory.GetSeriesByUrl("unknown"));
            Assert.Null(_context.SeriesFactory.GetSeasonByUrl("unknown"));
            Assert.Null(_context.SeriesFactory.GetActors("unknown"));
            Assert.Null(_context.PersonFactory.GetPersonByUrl("unknown"));
            Assert.Null(_context.CommentatorCollectionFactory.GetCommentatorByLink("unknown"));
            Assert.Null(_context.UserConversationFactory.GetPreviousConversations("unknown", ProviderConversationType.Skype, 5));
        }
    }
}
