/*
 * xUnit tests for the content factories on MongoContext.Instance: user conversations, contributed
 * movie lists, tag questions, trailers and news. Each test clears its factory, writes through that
 * factory's own add or upsert method, and checks what the reads return, including order and
 * paging. The Message helper sets each message time as a minute offset from one fixed date, so the
 * order of messages is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.CineData;
using Common.SharedObject;
using Xunit;

namespace Common.Tests
{
    [Collection("Database")]
    public class ContentTests
    {
        readonly MongoContext _context = MongoContext.Instance;

        static Conversation Message(string text, int minutes)
        {
            return new Conversation { Message = text, CreatedDate = new DateTime(2020, 1, 1).AddMinutes(minutes) };
        }

        [Fact]
        public void UserConversations_CreateAppendAndLocate()
        {
            var factory = _context.UserConversationFactory;
            StandInFixture.Clear(factory);
            factory.AddUserConversation("u1", ProviderConversationType.Facebook, Message("hello", 0));
            factory.AddUserConversation("u1", ProviderConversationType.Facebook, Message("a movie?", 1));
            factory.AddUserConversation("u1", ProviderConversationType.Facebook, Message("thanks", 2));

            // Three messages for the same user and channel go into a single stored item.
            Assert.Single(factory.GetItems());
            // Asking for 2 previous conversations gives the two newest, newest first: "thanks"
            // (minute 2), then "a movie?" (minute 1).
            Assert.Equal(new[] { "thanks", "a movie?" }, factory.GetPreviousConversations("u1", ProviderConversationType.Facebook, 2).Select(a => a.Message));
            // A user is looked up per channel; u1 exists only on Facebook, so Skype gives null.
            Assert.Null(factory.GetUserWithConversations("u1", ProviderConversationType.Skype));

            factory.SetLocation("u1", ProviderConversationType.Facebook, new UserLocation { Location = new Location { Lat = 48.85, Lng = 2.35 } });
            var location = factory.GetUserWithConversations("u1", ProviderConversationType.Facebook).UserLocation;
            Assert.Equal(48.85, location.Location.Lat);
            // The test never sets Date, so SetLocation is expected to stamp the location with a
            // date itself.
            Assert.NotEqual(default(DateTime), location.Date);
        }

        [Fact]
        public void ContributedLists_CategoriesMoviesAndTags()
        {
            var factory = _context.ContributionMoviesProviderCollectionFactory;
            StandInFixture.Clear(factory);
            factory.Add(new ContributionMoviesProvider { Name = "Critics" });
            var top = new ContributionMoviesCategory { Name = "Top" };
            top.Movies.Add(new ContributionMoviesItem { Name = "Heat", Year = "1995" });
            // Provider names are matched ignoring case: the provider stored as "Critics" is
            // addressed as "critics" and as "CRITICS".
            factory.AddCategory("critics", top);
            factory.AddCategory("critics", new ContributionMoviesCategory { Name = "Noir" });
            // The Categories collection refuses a second category named Noir and returns false, so
            // category names stay unique within a provider.
            Assert.False(factory.GetProvider("critics").Categories.Add(new ContributionMoviesCategory { Name = "Noir" }));
            Assert.Equal("Critics", factory.GetProvider("CRITICS").Name);
            // top.Id is expected to be non-empty after AddCategory, and that Id then keys
            // GetMovies.
            Assert.NotEqual(Guid.Empty, top.Id);
            Assert.Equal("Heat", factory.GetMovies(top.Id).Single().Name);

            top.Movies.Add(new ContributionMoviesItem { Name = "Ran", Year = "1985" });
            // UpdateCategory replaces the stored category with the same Id, so the added Ran now
            // follows Heat.
            factory.UpdateCategory("critics", top);
            Assert.Equal(new[] { "Heat", "Ran" }, factory.GetMovies(top.Id).Select(a => a.Name));
            // Movie tags are found by name, ignoring case, and by exact year: "HEAT" with 1995
            // gives Top, while 1996 gives nothing.
            Assert.Equal(new[] { "Top" }, factory.GetTagsByProviders("HEAT", "1995"));
            Assert.Empty(factory.GetTagsByProviders("Heat", "1996"));
            // With no arguments, the overload returns one string: every category name in lower
            // case, joined by commas, here "top,noir".
            Assert.Equal("top,noir", factory.GetTagsByProviders());

            // The category is matched ignoring case ("TOP" finds Top), while the extra name is
            // stored as given.
            factory.AddExtraNameToCategory("critics", "TOP", "best");
            Assert.Equal(new[] { "best" }, factory.GetProvider("critics").Categories.Single(a => a.Name == "Top").ExtraNames);
            factory.RemoveExtraNameFromeCategory("critics", "top", "best");
            Assert.Empty(factory.GetProvider("critics").Categories.Single(a => a.Name == "Top").ExtraNames);
            factory.AddExtraNameToCategory("critics", "noir", "black");
            Assert.Equal(new[] { "black" }, factory.GetProvider("critics").Categories.Single(a => a.Name == "Noir").ExtraNames);

            factory.DeleteCategory("critics", "Top");
            // Once the category is deleted, GetMovies with its old Id gives null rather than an
            // empty list.
            Assert.Null(factory.GetMovies(top.Id));
            Assert.Equal(new[] { "Noir" }, factory.GetProvider("critics").Categories.Select(a => a.Name));
        }

        [Fact]
        public void Questions_UpsertKeepingTheQueryAndList()
        {
            var factory = _context.QuestionTagMoviesCollectionFactory;
            StandInFixture.Clear(factory);
            // AddItem upserts by Element: the second "noir" keeps the first item's Id.
            var noir = factory.AddItem(new QuestionOnTagMovies { Element = "noir", Query = "tag:noir", Samples = { new Cinema(), new Cinema() } });
            var paris = factory.AddItem(new QuestionOnTagMovies { Element = "paris" });
            var again = factory.AddItem(new QuestionOnTagMovies { Element = "noir", Popularity = 5, Samples = { new Cinema(), new Cinema() } });

            Assert.Equal(noir.Id, again.Id);
            // The second "noir" passed no Query, yet the stored "tag:noir" survives, while
            // Popularity takes the new value 5.
            Assert.Equal("tag:noir", again.Query);
            Assert.Equal(5, again.Popularity);
            Assert.Equal(new[] { "noir", "paris" }, factory.GetItems(0, 10).Select(a => a.Element));
            // Only items without a query are listed; paris never got one.
            Assert.Equal(new[] { "paris" }, factory.GetItemsWithoutQuery(0, 10).Select(a => a.Element));

            factory.UpdateQuery(paris.Id, "tag:paris");
            // Once paris has a query, no item lacks one, so the list is empty.
            Assert.Empty(factory.GetItemsWithoutQuery(0, 10));
            factory.Delete(noir.Id);
            Assert.Equal(new[] { "paris" }, factory.GetItems(0, 10).Select(a => a.Element));
        }

        [Fact]
        public void Trailers_UpsertByTitleNewestFirst()
        {
            var factory = _context.TrailerCollectionFactory;
            StandInFixture.Clear(factory);
            factory.AddTrailers(new List<Trailer>
            {
                new Trailer { EntityName = "Heat", Video = new Video { Title = "Heat" }, Date = new DateTime(2020, 1, 1) },
                new Trailer { EntityName = "Ran", Video = new Video { Title = "Ran" }, Date = new DateTime(2021, 1, 1) }
            });
            // This trailer has the same video title "Heat" as the first, so it replaces that one
            // instead of adding a third.
            factory.AddTrailers(new List<Trailer> { new Trailer { EntityName = "Heat (1995)", Video = new Video { Title = "Heat" }, Date = new DateTime(2022, 1, 1) } });

            // Trailers come newest first by Date: the 2022 Heat, then the 2021 Ran.
            Assert.Equal(new[] { "Heat (1995)", "Ran" }, factory.GetTrailers(0, 10).Select(a => a.EntityName));
            // The first argument is a skip count and the second a take count: skipping 1 and
            // taking 1 gives Ran.
            Assert.Equal(new[] { "Ran" }, factory.GetTrailers(1, 1).Select(a => a.EntityName));
        }

        [Fact]
        public void News_UpsertByLinkAndPageNewestFirst()
        {
            var factory = _context.NewsCollectionFactory;
            StandInFixture.Clear(factory);
            // Their dates make n3 (March) the newest, then n2, then n1.
            factory.AddNews(Enumerable.Range(1, 3).Select(i => new News { Link = "n" + i, Title = "v1", Date = new DateTime(2020, i, 1) }).ToList());
            // Re-adding link n1 changes its title to v2 instead of adding a fourth item, as the
            // count of 3 shows.
            factory.AddNews(new List<News> { new News { Link = "n1", Title = "v2", Date = new DateTime(2020, 1, 1) } });

            Assert.Equal(3, factory.GetItems().Count);
            // In the order n3, n2, n1, skipping 1 and taking 2 gives n2 and n1; skipping 2 and
            // taking 1 below gives the updated n1.
            Assert.Equal(new[] { "n2", "n1" }, factory.GetNews(1, 2).Select(a => a.Link));
            Assert.Equal("v2", factory.GetNews(2, 1).Single().Title);
        }
    }
}
