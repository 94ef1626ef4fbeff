/*
 * Declares the series document, which adds season and creator lists to Film, plus small data
 * contracts for a season and an episode, each identified by Link.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.User;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// A stored series: a film with seasons and creators. Both lists start empty.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [Serializable]
    public class Series : Film
    {
        /// <summary>
        /// Creating the lists here lets callers add to Seasons and Creators on a new instance
        /// without a null check, as the tests do.
        /// </summary>
        public Series()
        {
            Seasons = new List<Season>();
            Creators = new List<Creator>();
        }

        #region Properties

        [DataMember]
        public List<Season> Seasons { get; set; }

        [DataMember]
        public List<Creator> Creators { get; set; }

        #endregion
    }

    [DataContract]
    [Serializable]
    public class Season
    {
        [DataMember]
        public string Link { get; set; }
    }

    [DataContract]
    [Serializable]
    public class Episode
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
