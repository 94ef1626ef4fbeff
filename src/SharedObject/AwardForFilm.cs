/*
 * An award whose entries are AwardForFilmItem records. The constructor starts Items as an empty
 * list, so entries can be added without a null check.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Common.SharedObject
{
    [DataContract]
    public class AwardForFilm : Award
    {
        #region Constructors

        public AwardForFilm()
        {
            Items = new List<AwardForFilmItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<AwardForFilmItem> Items
        {
            get;
            set;
        }

        #endregion
    }
}
