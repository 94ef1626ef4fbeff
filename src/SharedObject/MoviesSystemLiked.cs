/*
 * Keeps a user's liked movies in order, along with the shared asking state. It answers two
 * questions about them: which movie links reach a given degree, and whether the latest likes all
 * share one pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MoreLinq;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class MoviesSystemLiked : ElementsSystemLikedBase
    {
        #region Constructors

        public MoviesSystemLiked()
        {
            Elements = new List<MovieLiked>();
        }


        public MoviesSystemLiked(UserConversations parent) : this()
        {
            Parent = parent;
        }
        #endregion

        #region Methods

        public List<string> GetLinks(int degree = -1)
        {
            // A degree of -1 keeps every movie. Otherwise movies with Degree at least the given
            // value stay: degree 2 keeps 2 and 3 but drops 1.
            var movies = Elements.Where(a => degree == -1 || !(a.Degree < degree));

            var links = new List<string>();

            // With no match the empty list is returned, not null.
            if (movies.Any() == true)
                links = movies.Select(a => a.Movie.Link).ToList();

            return links;
        }

        /// <summary>
        /// True only for a non-empty list whose last count elements all have the given type. A count
        /// larger than the list checks every element.
        /// </summary>
        public bool HasLastElements(int count, ElementLikedMovieType type)
        {
            // TakeLast comes from MoreLinq here. Pattern is compared with the enum name, so a
            // stored pattern must spell that name exactly.
            var last = Elements.TakeLast(count);

            return Elements.Any() == true && last.All(a => a.Pattern == type.ToString());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Left out of data contract serialization and set by the constructor that takes a parent.
        /// </summary>
        [IgnoreDataMember]
        public UserConversations Parent { get; set; }

        [DataMember]
        public List<MovieLiked> Elements { get; set; }

        #endregion
    }
}
