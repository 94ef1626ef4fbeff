/*
 * Seeds three movies with the local Movie helper and tags one of them. It then prints lookups by
 * link, by name and by category. Next it calls CinemaEntitiesCache.Instance.Update before the
 * filtered search, the same order the tests keep. It ends by appending three messages for one
 * Facebook user and printing the previous two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.CineData;
using Common.SharedObject;

namespace Example
{
    /// <summary>
    /// Stores a few movies and a user's first messages through MongoContext.Instance, then prints
    /// what the lookups, a filtered search and the previous conversations give back.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Pins the release date to January 1 of the year, so a 1995 movie gets 1995-01-01, and
        /// gives the movie exactly one category.
        /// </summary>
        static Cinema Movie(string link, string name, int year, double note, string category)
        {
            var movie = new Cinema { Link = link, Name = name, ReleaseDate = new DateTime(year, 1, 1), SpectatorNote = note };
            movie.Categories.Add(new CategoryBase { Name = category });
            return movie;
        }

        public static void Main()
        {
            var movies = MongoContext.Instance.CinemaFactory;
            movies.Add(Movie("/film/heat", "Heat", 1995, 4.4, "Policier"));
            movies.Add(Movie("/film/ran", "Ran", 1985, 4.3, "Drame"));
            movies.Add(Movie("/film/quai-des-brumes", "Le Quai des brumes", 1938, 3.9, "Drame"));
            movies.AddMovieTag("/film/heat", "Los Angeles");

            Console.WriteLine("By link: " + movies.GetCinemaByUrl("/film/ran").Name);
            Console.WriteLine("By name: " + movies.GetCinemaByName("heat").Link);
            // The query passes lower-case "drame" while the movies store "Drame"; the tests expect
            // category lookups to ignore case and surrounding spaces.
            Console.WriteLine("Drama: " + string.Join(", ", movies.GetCinemaByCategory(new List<string> { "drame" }).Select(a => a.Name)));

            CinemaEntitiesCache.Instance.Update();
            // Both MinValue dates and the null lists leave those criteria unused. Of the Drame
            // movies, only Ran (4.3) has a note above 4; the 3.9 one is dropped.
            var found = movies.GetMoviesByFilterArgs(new List<string> { "Drame" }, null, DateTime.MinValue, DateTime.MinValue, null,
                new NoteArgumentEnity { Operator = NoteOperatorEnum.GreatThan, Note = 4 });
            Console.WriteLine("Drama rated over 4: " + string.Join(", ", found.Select(a => a.Name)));

            var users = MongoContext.Instance.UserConversationFactory;
            foreach (var text in new[] { "Bonjour", "Un film ce soir ?", "Merci" })
                users.AddUserConversation("user-1", ProviderConversationType.Facebook, new Conversation { Message = text, CreatedDate = DateTime.UtcNow });
            // In the tests, previous messages come newest first, so this line prints "Merci | Un
            // film ce soir ?".
            var previous = users.GetPreviousConversations("user-1", ProviderConversationType.Facebook, 2);
            Console.WriteLine("Last two messages: " + string.Join(" | ", previous.Select(a => a.Message)));
        }
    }
}
