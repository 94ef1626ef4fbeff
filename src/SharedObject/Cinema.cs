/*
 * A film showing in cinemas, with its release date, a seance count and a nested schedule. The
 * schedule nests days, rooms, formats and seances. Each ProjectingDay lists rooms, each
 * ProjectingRoom carries address and coordinates plus its formats, and each ProjectingFormat lists
 * seance times. Every constructor starts its lists empty, so the tree can be filled without null
 * checks. NoteArgumentEnity pairs a note value with a comparison operator.
 */
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;

namespace Common.SharedObject
{
    [DataContract]
    [BsonIgnoreExtraElements]
    [Serializable]
    public class Cinema:Film
    {
        public Cinema()
        {
            ProjectingDays = new List<ProjectingDay>();
        }
        #region Properties

        [DataMember]
        public DateTime ReleaseDate { get; set; }

        [DataMember]
        public int SeanceNumber { get; set; }

        [DataMember]
        public List<ProjectingDay> ProjectingDays { get; set; }

        #endregion
    }

    #region Projecting

    [DataContract]
    [Serializable]
    public class ProjectingDay
    {
        public ProjectingDay()
        {
            Rooms = new List<ProjectingRoom>();
        }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public List<ProjectingRoom> Rooms { get; set; }
    }

    [DataContract]
    [Serializable]
    public class ProjectingRoom
    {
        public ProjectingRoom()
        {
            Formats = new List<ProjectingFormat>();
            Tags = new List<string>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }

        [DataMember]
        public string Address { get; set; }

        /// <summary>
        /// Latitude and longitude are kept as strings here, unlike the double fields of Location.
        /// </summary>
        [DataMember]
        public string Lat { get; set; }

        [DataMember]
        public string Long { get; set; }

        [DataMember]
        public List<ProjectingFormat> Formats { get; set; }
    }

    [DataContract]
    [Serializable]
    public class ProjectingFormat
    {
        public ProjectingFormat()
        {
            Seances = new List<Seance>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<Seance> Seances { get; set; }
    }

    [DataContract]
    [Serializable]
    public class Seance
    {
        /// <summary>
        /// The showing time is stored as plain text and never parsed.
        /// </summary>
        [DataMember]
        public string Time { get; set; }
    }

    #endregion

    #region NoteSearch
    [DataContract]
    [Serializable]
    public class NoteArgumentEnity
    {
        [DataMember]
        public Double Note { get; set; }
        [DataMember]
        public NoteOperatorEnum Operator { get; set; }
    }
    #endregion
}
