/*
 * Serializable holder for a single dialog state string, with no other data or behavior.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class Botperuserinconversationdata
    {
        [DataMember]
        public string DialogState { get; set; }
    }
}
