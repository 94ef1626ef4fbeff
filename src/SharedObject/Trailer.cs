/*
 * A trailer video tied to an entity, given by that entity's name and link, together with a date.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class Trailer : Data
    {
        #region Properties

        [DataMember]
        public string EntityName { get; set; }

        [DataMember]
        public string EntityLink { get; set; }

        [DataMember]
        public Video Video { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        #endregion
    }
}
