/*
 * A liked movie together with the roles liked in it. Roles starts empty, and degree and pattern
 * come from ElementBaseLiked. MoviesSystemLiked.GetLinks reads Movie.Link.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class MovieLiked : ElementBaseLiked
    {
        #region Constructors

        public MovieLiked()
        {
            Roles = new List<RoleLiked>();
        }

        #endregion

        #region Properties

        [DataMember]
        public FilmBase Movie { get; set; }

        [DataMember]
        public List<RoleLiked> Roles { get; set; }

        #endregion
    }
}
