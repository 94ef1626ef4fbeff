/*
 * A liked element with a display name and an image, added to the degree and pattern of
 * ElementBaseLiked.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class ElementLiked : ElementBaseLiked
    {
        #region Properties

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Image { get; set; }

        #endregion
    }
}
