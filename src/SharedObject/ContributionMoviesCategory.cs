/*
 * A named movie category inside a contribution provider, holding its movies, extra names and a
 * Searcheable string. Equality and hashing both use Name, so a HashSet keeps one category per
 * name. HashSet's default comparer calls this IEquatable method together with GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class ContributionMoviesCategory : IEquatable<ContributionMoviesCategory>
    {
        public ContributionMoviesCategory()
        {
            Movies = new List<ContributionMoviesItem>();
            ExtraNames = new List<string>();
        }

        [DataMember]
        public Guid Id
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public List<string> ExtraNames {
            get;
            set;
        }

        [DataMember]
        public string Searcheable
        {
            get;
            set;
        }

        [DataMember]
        public List<ContributionMoviesItem> Movies
        {
            get;
            set;
        }

        public bool Equals(ContributionMoviesCategory other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Compares Name only and case-sensitively, so "Drama" and "drama" are different
            // categories. A null Name on this instance throws.
            return Name.Equals(other.Name);
        }

        /// <summary>
        /// Follows Equals, so a set keeps one category of each name.
        /// </summary>
        public override int GetHashCode()
        {
            // A null name hashes to 0.
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
