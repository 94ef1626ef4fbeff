/*
 * One entry of a film award, linking a record to an AwardType status and a free-text value.
 */
using Common.SharedObject.User;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class AwardForFilmItem
    {
        #region Constructors

        public AwardForFilmItem()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Typed as PersonBase despite the name Film, so it holds a person record.
        /// </summary>
        [DataMember]
        public PersonBase Film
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
