using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// A stored person, keyed by Link like the other entities.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [Serializable]
    public class Person : CommonEntity
    {
        #region Properties

        [DataMember]
        public string FullName { get; set; }

        #endregion
    }
}
