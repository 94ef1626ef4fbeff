/*
 * A category record with a name, description, date and link, which orders and compares categories
 * by Name alone.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract(Namespace = "")]
    [Serializable]
    public class CategoryBase : Data, IComparable, IEquatable<CategoryBase>
    {
        #region Properties

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Link
        {
            get; set;
        }
        #endregion

        #region Methods

        public int CompareTo(object obj)
        {
            // Null sorts before any category, and a non-category argument throws. Names compare
            // ordinally, so "Zoo" comes before "action" because uppercase letters have lower
            // codes.
            if (obj == null)
                return 1;

            var otherCategory = obj as CategoryBase;

            if (otherCategory == null)
                throw new Exception("Exception occur when object try cast to CategoryResum.");

            return string.Compare(Name, otherCategory.Name, StringComparison.Ordinal);
        }

        public bool Equals(CategoryBase other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Case-sensitive and by Name only. A null Name on this instance throws.
            return Name.Equals(other.Name);
        }
        #endregion
    }
}
