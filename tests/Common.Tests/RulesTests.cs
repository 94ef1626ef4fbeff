/*
 * Unit tests on the in-memory rules of the shared objects, with no database. They cover grouping
 * commentator critics, per-channel conversations and reminders on UserConversations, and the
 * liked-element trackers. They also cover Film helpers and CategoryBase comparison. Each test
 * builds objects directly and checks results against worked values, so the thresholds, orders and
 * empty cases below show what these rules keep.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.User;
using Xunit;

namespace Common.Tests
{
    public class CriticsTests
    {
        /// <summary>
        /// Every critic built here is about movie m1, so a factory asked about m2 finds nothing.
        /// </summary>
        static Commentator Commentator(MovieOpinionEnum opinion, params string[] sentences)
        {
            var commentator = new Commentator();
            commentator.Critics.Add(new EntityCritics { MovieLink = "m1", Opinion = opinion, Sentences = sentences.ToList() });
            return commentator;
        }

        [Fact]
        public void SetUpCritics_GroupsSentencesByOpinionForTheMovie()
        {
            var commentators = new List<Commentator>
            {
                Commentator(MovieOpinionEnum.Excellent, "Great cast"),
                Commentator(MovieOpinionEnum.Excellent, "great cast", "Funny"),
                Commentator(MovieOpinionEnum.JustGood, "Long"),
                new Commentator()
            };
            var factory = new CriticsFromCommentsFactory(commentators, "m1");
            factory.SetUpCritics();
            var critics = factory.CriticsFromComments;

            // There are critics on m1, so the result is ready. No Bad critic exists, so that group
            // is null rather than empty.
            Assert.True(critics.IsReady());
            Assert.Null(critics.BadOpinionsOnMovie);
            var excellent = critics.ExcellentOpinionsOnMovie;
            // Sentences are grouped ignoring case and keep the first spelling: "Great cast" and
            // "great cast" form one item with two persons.
            Assert.Equal(new[] { "Great cast", "Funny" }, excellent.Items.Select(a => a.Sentence));
            Assert.Equal(new[] { 2, 1 }, excellent.Items.Select(a => a.NumberOfPerson));
            // Percentages count sentences, not commentators. 3 of the 4 sentences on m1 are
            // Excellent (75) and 1 is JustGood (25); the commentator with no critics adds nothing.
            Assert.Equal(75d, excellent.Poucentage);
            Assert.Equal(25d, critics.JustGoodOpinionsOnMovie.Poucentage);

            var other = new CriticsFromCommentsFactory(commentators, "m2");
            other.SetUpCritics();
            // No critic concerns m2, so the m2 result is not ready.
            Assert.False(other.CriticsFromComments.IsReady());
        }
    }

    public class UserConversationsTests
    {
        static Conversation At(int minutes)
        {
            return new Conversation { CreatedDate = new DateTime(2020, 1, 1).AddMinutes(minutes), Message = minutes.ToString() };
        }

        [Fact]
        public void AddConversation_GoesToItsOwnChannelAndKeepsTheTenNewest()
        {
            // The constructor fills only the channel it is given, so FacebookConversations stays
            // null.
            var user = new UserConversations("s1", ProviderConversationType.Skype);
            Assert.Null(user.FacebookConversations);
            for (var i = 0; i < 12; i++)
                user.AddConversation(ProviderConversationType.Skype, At(i));

            var conversations = user.GetConversations(ProviderConversationType.Skype);
            // Twelve messages at minutes 0 to 11 go in, and only the ten newest are kept, newest
            // first: 11 down to 2.
            Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(a => a.ToString()), conversations.Select(a => a.Message));
            Assert.Equal("s1", user.SkypeConversations.SenderId);
            // A channel value with no enum name gives null.
            Assert.Null(user.GetConversations((ProviderConversationType)9));
        }

        [Fact]
        public void GetTagsNames_JoinsCategoriesAndTagsAtTheDegree()
        {
            var user = new UserConversations();
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Drama", Degree = 4 });
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = "Comedy", Degree = 1 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "Comedy", Degree = 3 });
            user.TagsLikedForMovies.Elements.Add(new ElementLiked { Name = "Noir", Degree = 2 });

            // Without a degree, every liked category and tag name is listed once, categories
            // first: Comedy appears in both lists but only once here.
            Assert.Equal(new[] { "Drama", "Comedy", "Noir" }, user.GetTagsNames());
            // At degree 3, Drama (4) and Comedy (tag at 3) qualify, so the threshold includes 3,
            // and Noir (2) is dropped. Comedy's category degree of 1 does not matter.
            Assert.Equal(new[] { "Drama", "Comedy" }, user.GetTagsNames(3));
        }

        [Fact]
        public void CategoriesLikedIsComplete_WhenEveryQuestionIsAnsweredOrAfterTenRevivals()
        {
            var user = new UserConversations();
            Assert.False(user.CategoriesLikedIsComplete());
            user.CategoriesLikedForMovies.IterationRevival = 10;
            // The list counts as complete when IterationRevival is 10, even with no answers.
            Assert.True(user.CategoriesLikedIsComplete());
            user.CategoriesLikedForMovies.IterationRevival = 0;
            foreach (var name in CategoriesDialogQuestions.Instance.Entities.Keys)
                user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = name });
            // It is also complete when there is an element for every key of
            // CategoriesDialogQuestions.Instance.Entities.
            Assert.True(user.CategoriesLikedIsComplete());
        }

        [Fact]
        public void Reminders_MoveFromActivationToSuggestion()
        {
            var user = new UserConversations();
            var older = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(1) };
            var newer = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(1) };
            var due = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(-2) };
            var later = new UserMovieToRemindModel { Date = DateTime.Now.AddDays(2) };
            user.MoviesToRemind.AddRange(new[] { older, newer, due, later });
            older.SetActivated();
            newer.UpdateDate = older.UpdateDate.AddMinutes(1);
            due.SetReadyToRemind();
            later.SetReadyToRemind();

            // newer's UpdateDate is one minute after that of the activated older one, and newer is
            // expected as the current reminder to set up.
            Assert.Same(newer, user.GetCurrentMovieToSetUpRemind());
            user.ResetStatusToReadyActivate();
            // The reset puts the activated older reminder back to ReadyToActivate.
            Assert.Equal(UserMovieToRemindStatus.ReadyToActivate, older.Status);

            Assert.True(user.HasMovieToSuggested());
            // due and later are both ReadyToRemind, but only due, dated two days ago, is ready to
            // suggest; later is two days ahead.
            Assert.Equal(new[] { due }, user.GetMoviesReadyToSuggest());
            user.SuggestMovies();
            Assert.True(due.IsSuggested());
            Assert.True(later.IsReadyToRemind());
            // SuggestMovies marks due as suggested and leaves later as it was, after which nothing
            // is left to suggest.
            Assert.False(user.HasMovieToSuggested());
        }
    }

    public class LikedTests
    {
        [Fact]
        public void ElementsSystemLiked_AsksUntilTheEndMarker()
        {
            var liked = new ElementsSystemLiked();
            Assert.False(liked.AreadyAsked());
            // A fresh tracker has asked nothing and cannot ask yet.
            Assert.False(liked.CanAskIt());
            liked.LastAskedElement = "action";
            liked.UpdateDate = DateTime.Now.AddDays(-4);
            Assert.True(liked.CanAskIt());
            // With an element asked and an update four days old, the tracker can ask again and
            // should re-push the question.
            Assert.True(liked.ToRePushAsk());
            liked.UpdateDate = DateTime.Now.AddDays(-3).AddHours(-20);
            // At three days and twenty hours it should not re-push yet, so the wait lies between
            // that and four days.
            Assert.False(liked.ToRePushAsk());
            liked.LastAskedElement = "end";
            liked.UpdateDate = DateTime.Now.AddDays(-4);
            // The element "end" marks the round as asked, after which neither asking nor
            // re-pushing is allowed.
            Assert.True(liked.AreadyAsked());
            Assert.False(liked.CanAskIt());
            Assert.False(liked.ToRePushAsk());
        }

        [Fact]
        public void GetLinks_KeepsMoviesAtOrAboveTheDegree()
        {
            var liked = new MoviesSystemLiked();
            // With no elements, the list of links is empty, not null.
            Assert.Empty(liked.GetLinks());
            foreach (var degree in new[] { 1, 2, 3 })
                liked.Elements.Add(new MovieLiked { Degree = degree, Movie = new FilmBase { Link = "m" + degree } });

            Assert.Equal(new[] { "m1", "m2", "m3" }, liked.GetLinks());
            // At degree 2, m1 (degree 1) is dropped, so the threshold includes 2.
            Assert.Equal(new[] { "m2", "m3" }, liked.GetLinks(2));
        }

        [Fact]
        public void HasLastElements_ComparesWithTheGivenType()
        {
            var liked = new MoviesSystemLiked();
            // (ElementLikedMovieType)1 has no name, so ToString gives "1", which is what Pattern
            // stores.
            var other = (ElementLikedMovieType)1;
            liked.Elements.Add(new MovieLiked { Pattern = ElementLikedMovieType.NotInterested.ToString() });
            liked.Elements.Add(new MovieLiked { Pattern = other.ToString() });

            Assert.True(liked.HasLastElements(1, other));
            Assert.False(liked.HasLastElements(1, ElementLikedMovieType.NotInterested));
            // The last element has the pattern of other, but the last two include NotInterested,
            // so asking for 2 gives false.
            Assert.False(liked.HasLastElements(2, other));
        }

        [Fact]
        public void RoleLiked_KeepsItsPersonInTheDataContract()
        {
            var movie = new MovieLiked();
            movie.Roles.Add(new RoleLiked { Person = new PersonBase { FullName = "Jean Gabin" } });
            var serializer = new DataContractSerializer(typeof(MovieLiked));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, movie);
            stream.Position = 0;

            // Round-tripping through DataContractSerializer shows that a role's Person survives in
            // the data contract.
            Assert.Equal("Jean Gabin", ((MovieLiked)serializer.ReadObject(stream)).Roles.Single().Person.FullName);
        }
    }

    public class FilmTests
    {
        [Fact]
        public void GetCategoriesNames_ListsTheNames()
        {
            var film = new Film();
            // A film without categories gives an empty list, not null.
            Assert.Empty(film.GetCategoriesNames());
            film.Categories.Add(new CategoryBase { Name = "Drama" });
            film.Categories.Add(new CategoryBase { Name = "Noir" });
            Assert.Equal(new[] { "Drama", "Noir" }, film.GetCategoriesNames());
        }

        [Fact]
        public void GetAward_KeepsOnlyItemsOfTheStatus()
        {
            var won = (AwardType)1;
            var film = new Film();
            var award = new AwardForFilm { Name = "Cesar" };
            award.Items.Add(new AwardForFilmItem { Status = won, Value = "best" });
            award.Items.Add(new AwardForFilmItem { Value = "nominated" });
            film.Awards.Add(award);
            film.Awards.Add(new AwardForFilm { Items = { new AwardForFilmItem() } });

            var awards = film.GetAward(won);
            // With (AwardType)1, only the Cesar award is kept, and only its "best" item.
            Assert.Equal("best", Assert.Single(Assert.Single(awards).Items).Value);
            // Items left at status 0 match default(AwardType), so both awards come back.
            Assert.Equal(2, film.GetAward(default(AwardType)).Count);
        }

        [Fact]
        public void GetTagChainNames_JoinsTheLastWithEt()
        {
            var film = new Film();
            // No tags gives null. One tag is returned alone, and two are joined as "a et b".
            Assert.Null(film.GetTagChainNames());
            film.Tags.Add("a");
            Assert.Equal("a", film.GetTagChainNames());
            film.Tags.Add("b");
            Assert.Equal("a et b", film.GetTagChainNames());
            film.Tags.Add("c");
            // From three tags on, every tag but the last is quoted and joined with commas, then "
            // et " and the last tag unquoted.
            Assert.Equal("'a', 'b' et c", film.GetTagChainNames());
            film.Tags.Add("d");
            Assert.Equal("'a', 'b', 'c' et d", film.GetTagChainNames());
        }

        [Fact]
        public void CategoryBase_ComparesAndEqualsByName()
        {
            var drama = new CategoryBase { Name = "Drama" };
            Assert.True(drama.CompareTo(new CategoryBase { Name = "Comedy" }) > 0);
            // Names are compared with case: "Drama" sorts after "Comedy" but before lower-case
            // "drama".
            Assert.True(drama.CompareTo(new CategoryBase { Name = "drama" }) < 0);
            Assert.Equal(1, drama.CompareTo(null));
            // Comparing with null returns 1, and a non-category argument throws Exception.
            Assert.Throws<Exception>(() => drama.CompareTo("Drama"));
            // Equals looks only at Name, case-sensitively; a different Description does not
            // matter.
            Assert.True(drama.Equals(new CategoryBase { Name = "Drama", Description = "other" }));
            Assert.False(drama.Equals(new CategoryBase { Name = "drama" }));
            Assert.False(drama.Equals(null));
        }
    }
}
