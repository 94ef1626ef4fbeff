/*
 * An award listing AwardItem entries, each naming a film. Items starts empty, and the class is
 * marked for both data contract and binary serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class AwardForPerson : Award
    {
        #region Constructors

        public AwardForPerson()
        {
            Items = new List<AwardItem>();
        }

        #endregion

        #region Properties

        [DataMember]
        public List<AwardItem> Items
        {
            get;
            set;
        }

        #endregion
    }
}
