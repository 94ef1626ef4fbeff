using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// Location class.
    /// </summary>
    [DataContract]
    [Serializable]
    public class Location
    {
        /// <summary>
        /// Gets or sets the latitude.
        /// </summary>
        /// <value>
        /// The latitude.
        /// </value>
        [DataMember]
        public double Lat { get; set; }

        /// <summary>
        /// Gets or sets the long.
        /// </summary>
        /// <value>
        /// The long.
        /// </value>
        [DataMember]
        public double Lng { get; set; }
    }
}
