/*
 * Stored news article with its text, provider, images, social links and the persons, series and
 * movies it refers to. Series and Movies hold FilmBase references rather than full Film records,
 * and Persons uses the PersonBase type from the User namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CineBot.Utilities;

namespace Common.SharedObject
{
    [DataContract]
    public class News : Data
    {
        /// <summary>
        /// The lists start empty so a freshly built article can be filled with Add without null
        /// checks.
        /// </summary>
        public News()
        {
            Images = new List<String>();
            Persons = new List<Common.SharedObject.User.PersonBase>();
            Series = new List<FilmBase>();
            Movies = new List<FilmBase>();
            Instagrams = new List<string>();
            Twitters = new List<string>();
        }

        [DataMember]
        public String Link { get; set; }

        [DataMember]
        public String Title { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public String Content { get; set; }

        [DataMember]
        public string DisqusLink { get; set; }

        [DataMember]
        public List<string> Images { get; set; }

        [DataMember]
        public List<Common.SharedObject.User.PersonBase> Persons { get; set; }

        [DataMember]
        public List<FilmBase> Series { get; set; }

        [DataMember]
        public List<FilmBase> Movies { get; set; }

        [DataMember]
        public NewsProviderType Provider { get; set; }

        [DataMember]
        public List<string> Instagrams { get; set; }

        [DataMember]
        public List<string> Twitters { get; set; }

        [DataMember]
        public List<string> Facebook { get; set; }
    }
}
