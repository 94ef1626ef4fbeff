/*
 * Defines PersonBase, a person reference that carries only FullName, and role classes derived from
 * it that add no members. Each role is therefore a distinct type with the same contract. The role
 * lists on films and series, such as Actors, Directors, Producers, Writers and Creators, hold
 * these types in the tests.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.User
{
    /// <summary>
    /// Lightweight reference to a person, by full name.
    /// </summary>
    [DataContract]
    [Serializable]
    public class PersonBase
    {
        #region Properties

        [DataMember]
        public string FullName { get; set; }

        #endregion
    }

    #region Roles

    /// <summary>
    /// Role types add nothing, so two roles with the same FullName differ only by runtime type;
    /// that type is what tells an actor from a director.
    /// </summary>
    [DataContract]
    [Serializable]
    public class Actor : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class Director : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class Producer : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class Writer : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class Creator : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class ArtisticDirector : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class ArtisticSupervisor : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class CastingDirector : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class ChiefEditor : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class PhotographicDirector : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class ProductionDesigner : PersonBase
    {
    }

    [DataContract]
    [Serializable]
    public class Wardrobe : PersonBase
    {
    }

    #endregion
}
