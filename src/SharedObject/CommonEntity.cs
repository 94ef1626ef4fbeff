/*
 * Shared base for named entities with a link, alternative names and critics drawn from comments.
 * KnownType lists Film, Cinema, Series and Person, so data contract serialization accepts those
 * subtypes where CommonEntity is declared.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [KnownType(typeof(Film))]
    [KnownType(typeof(Cinema))]
    [KnownType(typeof(Series))]
    [KnownType(typeof(Person))]
    [BsonIgnoreExtraElements]
    [Serializable]
    public class CommonEntity : Data
    {
        #region Constructors

        public CommonEntity()
        {
            ExtraNames = new List<string>();
        }

        #endregion

        #region Properties

        [DataMember]
        public string Link
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public List<string> ExtraNames
        {
            get;
            set;
        }

        [DataMember]
        public CriticsFromComments CriticsFromComments
        {
            get;
            set;
        }
        #endregion
    }
}
