/*
 * Base for liked items, with a Degree and a Pattern string. MoviesSystemLiked compares Pattern
 * against ElementLikedMovieType names.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class ElementBaseLiked
    {
        #region Properties

        [DataMember]
        public int Degree { get; set; }

        [DataMember]
        public string Pattern { get; set; }

        #endregion
    }
}
