/*
 * A user's liked persons with the shared asking state. Unlike the movie and element versions, it
 * has no parent link or helper methods. Elements starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class PersonsSystemLiked : ElementsSystemLikedBase
    {
        #region Constructors

        public PersonsSystemLiked()
        {
            Elements = new List<PersonLiked>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<PersonLiked> Elements { get; set; }

        #endregion
    }
}
