using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Category
{
    /// <summary>
    /// A category as stored in the categories summary collection.
    /// </summary>
    [DataContract(Namespace = "")]
    [Serializable]
    public class CategoryResum : CategoryBase
    {
    }
}
