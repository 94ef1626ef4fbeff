/*
 * xUnit tests for CinemaCollectionFactory from MongoContext.Instance: lookups by link, name and
 * category, upserts and deletes, the filtered search, suggestions, and tag editing. The
 * constructor calls StandInFixture.Clear, and xUnit runs it for every test, so each test starts
 * from its own adds. The Movie helper names each movie after its link and gives it a photo. Every
 * search test calls CinemaEntitiesCache.Instance.Update after its adds and before searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.CineData;
using Common.SharedObject;
using Common.SharedObject.User;
using Xunit;

namespace Common.Tests
{
    [Collection("Database")]
    public class MoviesTests
    {
        readonly CinemaCollectionFactory _movies = MongoContext.Instance.CinemaFactory;

        public MoviesTests()
        {
            StandInFixture.Clear(_movies);
        }

        /// <summary>
        /// Categories are optional: Movie("m1", 2020, 3) has none, the case used by the note and
        /// tag tests.
        /// </summary>
        static Cinema Movie(string link, int year, double note, params string[] categories)
        {
            // The photo defaults to link + ".jpg"; tests set it to null to see how movies without
            // one are treated.
            var movie = new Cinema { Link = link, Name = link, ReleaseDate = new DateTime(year, 1, 1), SpectatorNote = note, Photo = link + ".jpg" };
            movie.Categories.AddRange(categories.Select(a => new CategoryBase { Name = a }));
            return movie;
        }

        static List<string> Links(IEnumerable<Cinema> movies)
        {
            return movies.Select(a => a.Link).ToList();
        }

        [Fact]
        public void Lookups_FindMoviesByLinkNameAndCategory()
        {
            var alien = Movie("m1", 1979, 4, "Horror");
            alien.Name = "Alien";
            alien.ExtraNames.Add("Alien le film");
            var aliens = Movie("m2", 1986, 4, "Action");
            // Both movies carry the extra name "Alien le film" in different case; m1 also has the
            // Name "Alien".
            aliens.ExtraNames.Add("ALIEN le film");
            _movies.Add(alien);
            _movies.Add(aliens);
            _movies.Add(Movie("m3", 1995, 4, "Action"));

            Assert.Equal("m1", _movies.GetCinemaByUrl("m1").Link);
            Assert.Equal(new[] { "m1", "m3" }, Links(_movies.GetCinemaByUrls(new List<string> { "m1", "m3", "m9" })).OrderBy(a => a));
            // Name lookup ignores case and also searches extra names. "alien LE FILM" is expected
            // to give m2 even though m1 has the same extra name, while "ALIEN" gives m1 through
            // its Name.
            Assert.Equal("m2", _movies.GetCinemaByName("alien LE FILM").Link);
            Assert.Equal("m1", _movies.GetCinemaByName("ALIEN").Link);
            // The plural lookup returns every match, expected in the order m2, m1.
            Assert.Equal(new[] { "m2", "m1" }, Links(_movies.GetCinemasByName("Alien le film")));
            // The list lookup needs exact names: "alien" misses the movie named "Alien", so only
            // m3 is returned.
            Assert.Equal(new[] { "m3" }, Links(_movies.GetCinemasByNames(new List<string> { "m3", "alien" })));
            // Category lookup trims and ignores case, so " ACTION " finds both Action movies.
            Assert.Equal(new[] { "m2", "m3" }, Links(_movies.GetCinemaByCategory(new List<string> { " ACTION " })).OrderBy(a => a));
        }

        [Fact]
        public void Writes_UpsertByLinkUpdateAndDeleteByUrls()
        {
            _movies.Add(Movie("m1", 1979, 4, "Horror"));
            var again = Movie("m1", 1979, 4.5, "Horror");
            _movies.Add(again);
            _movies.Add(Movie("m2", 1986, 4, "Action"));

            var stored = _movies.GetCinemaByUrl("m1");
            Assert.Equal(again.Id, stored.Id);
            // Adding m1 again replaces the stored movie: the reread copy has the second object's
            // Id and its note 4.5.
            Assert.Equal(4.5, stored.SpectatorNote);
            stored.Name = "Alien";
            _movies.Update(stored);
            Assert.Equal("Alien", _movies.GetCinemaByUrl("m1").Name);

            // Unknown links in the list, here m9, are passed over without error.
            _movies.DeleteCinemasByUrls(new List<string> { "m1", "m9" });
            Assert.Equal(new[] { "m2" }, Links(_movies.GetItems()));
        }

        [Fact]
        public void GetMoviesByFilterArgs_FiltersTheCachedMovies()
        {
            var noir = Movie("m1", 2020, 3.5, "Drama");
            noir.Tags.Add("Noir");
            noir.Actors.Add(new Actor { FullName = "Jean Gabin" });
            noir.Photo = null;
            noir.Photos.Add(new Photo { Image = "p1" });
            var comedy = Movie("m2", 2021, 4.2, "Comedy");
            comedy.Directors.Add(new Director { FullName = "Agnès Varda" });
            _movies.Add(noir);
            _movies.Add(comedy);
            _movies.Add(Movie("m3", 2022, 2, "Drama"));
            CinemaEntitiesCache.Instance.Update();

            // The search helper wraps the eight-argument overload. Skip 0 with take -1 is how
            // these calls ask for no paging, and every match comes back.
            Func<List<string>, List<string>, DateTime, DateTime, List<string>, NoteArgumentEnity, int, int, List<string>> search =
                (categories, tags, start, end, participants, note, skip, take) => Links(_movies.GetMoviesByFilterArgs(categories, tags, start, end, participants, note, skip, take));
            var none = DateTime.MinValue;
            // "DRAMA " matches m1 and m3 regardless of case and spaces, and the result is expected
            // as m3, then m1.
            Assert.Equal(new[] { "m3", "m1" }, search(new List<string> { "DRAMA " }, null, none, none, null, null, 0, -1));
            Assert.Equal(new[] { "m1" }, search(null, new List<string> { "noir" }, none, none, null, null, 0, -1));
            // With both dates set, only movies released in 2021 are kept.
            Assert.Equal(new[] { "m2" }, search(null, null, new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), null, null, 0, -1));
            Assert.Equal(new[] { "m2" }, search(null, null, none, none, new List<string> { "agnès VARDA" }, null, 0, -1));
            // GreatThan 4 keeps the 4.2 movie. Below, LessThan 3 keeps the 2, and Equal 3 keeps
            // 3.5: Equal only looks at the whole-number part.
            Assert.Equal(new[] { "m2" }, search(null, null, none, none, null, new NoteArgumentEnity { Operator = NoteOperatorEnum.GreatThan, Note = 4 }, 0, -1));
            Assert.Equal(new[] { "m3" }, search(null, null, none, none, null, new NoteArgumentEnity { Operator = NoteOperatorEnum.LessThan, Note = 3 }, 0, -1));
            Assert.Equal(new[] { "m1" }, search(null, null, none, none, null, new NoteArgumentEnity { Operator = NoteOperatorEnum.Equal, Note = 3 }, 0, -1));
            // Skipping 1 and taking 1 of the three matches gives m2.
            Assert.Equal(new[] { "m2" }, search(null, null, none, none, null, null, 1, 1));
            // m1 has no Photo but one entry in Photos, and the result's Photo is filled from that
            // image, "p1".
            Assert.Equal("p1", _movies.GetMoviesByFilterArgs(null, new List<string> { "noir" }, none, none, null, null).Single().Photo);
        }

        [Fact]
        public void GetSuggestedMovies_RanksLikedMoviesNotSeen()
        {
            var user = new UserConversations();
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Drama", Degree = 4 });
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Comedy", Degree = 2 });
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Horror", Degree = 1 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "Paris", Degree = 1 });
            // The user already likes "seen", so that Drama is left out despite its note of 5.
            user.Movies.Elements.Add(new MovieLiked { Movie = new FilmBase { Link = "seen" } });
            var movies = new[]
            {
                Movie("drama", 2020, 3, "Drama"), Movie("comedy", 2020, 4, "Comedy"), Movie("seen", 2020, 5, "Drama"),
                Movie("nophoto", 2020, 5, "Drama"), Movie("horror", 2020, 5, "Horror"), Movie("western", 2020, 5, "Western"),
                Movie("untagged", 2020, 5, "Drama")
            };
            foreach (var movie in movies.Where(a => a.Link != "untagged"))
                movie.Tags.Add("paris");
            // movies[3] is "nophoto"; with its Photo set to null it is left out as well.
            movies[3].Photo = null;
            foreach (var movie in movies)
                _movies.Add(movie);
            CinemaEntitiesCache.Instance.Update();

            var none = DateTime.MinValue;
            // Horror, liked at degree 1, is dropped, and Western is not liked. "untagged" lacks
            // the "paris" tag and is left out. Of what remains, comedy (note 4) comes before drama
            // (note 3), even though Drama's degree is higher.
            Assert.Equal(new[] { "comedy", "drama" }, Links(_movies.GetSuggestedMovies(user, none, none, null, null, 0, 10)));
        }

        [Fact]
        public void GetSuggestedMovies_TakesAllByDefault()
        {
            var user = new UserConversations();
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Drama", Degree = 4 });
            _movies.Add(Movie("m1", 2020, 3, "Drama"));
            CinemaEntitiesCache.Instance.Update();

            // Without skip and take, the overload returns every match.
            Assert.Equal(new[] { "m1" }, Links(_movies.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null)));
        }

        [Fact]
        public void GetMoviesByFilterArgs_EqualNoteKeepsTheWholeNumber()
        {
            _movies.Add(Movie("m1", 2020, 3));
            _movies.Add(Movie("m2", 2020, 4));
            CinemaEntitiesCache.Instance.Update();

            var equal = new NoteArgumentEnity { Operator = NoteOperatorEnum.Equal, Note = 3 };
            // Equal 3 keeps the note 3 and rejects 4.
            Assert.Equal(new[] { "m1" }, Links(_movies.GetMoviesByFilterArgs(null, null, DateTime.MinValue, DateTime.MinValue, null, equal)));
        }

        [Fact]
        public void GetMoviesByFilterArgs_TagsIgnoreCase()
        {
            var movie = Movie("m1", 2020, 3);
            movie.Tags.Add("noir");
            _movies.Add(movie);
            CinemaEntitiesCache.Instance.Update();

            // A stored tag "noir" is found by the search term "Noir".
            Assert.Equal(new[] { "m1" }, Links(_movies.GetMoviesByFilterArgs(null, new List<string> { "Noir" }, DateTime.MinValue, DateTime.MinValue, null, null)));
        }

        [Fact]
        public void Tags_AddRemoveAndListTaggedMovies()
        {
            _movies.Add(Movie("m1", 2020, 3));
            var untagged = Movie("m2", 2020, 3);
            // m2 starts with Tags set to null, and AddMovieTag must still work on it later in the
            // test.
            untagged.Tags = null;
            _movies.Add(untagged);

            _movies.AddMovieTag("m1", "Noir");
            // A tag that differs only in case is not added twice, so "noir" after "Noir" leaves
            // one entry.
            _movies.AddMovieTag("m1", "noir");
            _movies.AddMovieTag("m1", "Paris");
            Assert.Equal(new[] { "Noir", "Paris" }, _movies.GetCinemaByUrl("m1").Tags);
            _movies.RemoveMovieTag("m1", "Noir");
            Assert.Equal(new[] { "Paris" }, _movies.GetCinemaByUrl("m1").Tags);
            // m2 is missing at first because it has no tags, and it is listed after m1 once
            // tagged.
            Assert.Equal(new[] { "m1" }, Links(_movies.GetMoviesByLessTags(0, 10)));
            _movies.AddMovieTag("m2", "Noir");
            Assert.Equal(new[] { "m1", "m2" }, Links(_movies.GetMoviesByLessTags(0, 10)));
        }
    }
}
