/*
 * One entry of a person's award, pairing a FilmBase with its AwardType status and a text value.
 * Unlike AwardForFilmItem, it derives from Data.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class AwardItem : Data
    {
        #region Constructors

        public AwardItem()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public FilmBase Film
        {
            get;
            set;
        }

        [DataMember]
        public AwardType Status
        {
            get;
            set;
        }

        [DataMember]
        public string Value
        {
            get;
            set;
        }
        #endregion
    }
}
