/*
 * Asking state shared by the liked lists: when the list last changed and the last element asked
 * about. The subclass checks treat an empty value as nothing asked yet.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class ElementsSystemLikedBase
    {
        #region Properties

        [DataMember]
        public DateTime UpdateDate { get; set; }

        [DataMember]
        public string LastAskedElement { get; set; }
        #endregion
    }
}
