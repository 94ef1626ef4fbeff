/*
 * A named source of contributed movie lists, with an update date and its categories kept in a
 * HashSet. Categories are equal by name, so adding a second category with an existing name leaves
 * the set unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class ContributionMoviesProvider : Data
    {
        public ContributionMoviesProvider()
        {
            Categories = new HashSet<ContributionMoviesCategory>();
        }
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public DateTime UpdateDate
        {
            get;
            set;
        }

        [DataMember]
        public HashSet<ContributionMoviesCategory> Categories
        {
            get;
            set;
        }
    }
}
