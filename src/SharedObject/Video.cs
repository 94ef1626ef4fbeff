/*
 * A data contract holding a video's title; the tests expect trailers to be matched by this title.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class Video
    {
        [DataMember]
        public string Title { get; set; }
    }
}
