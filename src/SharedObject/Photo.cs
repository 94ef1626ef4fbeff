/*
 * A data contract holding one image value, used in a movie's Photos list.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class Photo
    {
        [DataMember]
        public string Image { get; set; }
    }
}
