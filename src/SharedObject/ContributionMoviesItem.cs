/*
 * A movie inside a contribution category, given by name and year as text. Two items are equal when
 * their names match, whatever the year.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class ContributionMoviesItem : IEquatable<ContributionMoviesItem>
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Year
        {
            get;
            set;
        }

        public bool Equals(ContributionMoviesItem other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Year is ignored: two items named Dune with different years count as equal. A null
            // Name on this item throws.
            return Name.Equals(other.Name);
        }
    }
}
