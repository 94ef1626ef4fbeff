/*
 * Minimal film reference, a stored Data record with a name and a link, used by News lists.
 */
using System;
using System.Runtime.Serialization;
namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class FilmBase : Data
    {       
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Link { get; set; }
    }
}
