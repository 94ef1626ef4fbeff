/*
 * Abstract award base with a name and an edition number, serialized by data contract. Subclasses
 * add their own item lists.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public abstract class Award: Data
    {
        #region Properties

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public int EditionNumber { get; set; }

        #endregion
    }
}
