/*
 * A liked person: a PersonBase with the same Degree and Pattern fields that ElementBaseLiked gives
 * to liked elements.
 */
using Common.SharedObject.User;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class PersonLiked : PersonBase
    {
        #region Properties

        [DataMember]
        public int Degree { get; set; }

        [DataMember]
        public string Pattern { get; set; }

        #endregion
    }
}
