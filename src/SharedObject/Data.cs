/*
 * Base for stored records: Id maps to the MongoDB document key through BsonId, and GetIdStr
 * returns it as a string. Dvd is a standalone seller offer with a date and a price.
 */
using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Data
    {
        [BsonId]
        [DataMember]
        public ObjectId Id { get; set; }

        public string GetIdStr()
        {
            return this.Id.ToString();
        }
    }

    [Serializable]
    [DataContract]
    public class Dvd
    {
        [DataMember]
        public string link { get; set; }

        [DataMember]
        public string Seller { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public double Price { get; set; }
    }
}
