/*
 * One stored message in a user's conversation: its type, creation time, sender and receiver
 * participant types, and text. UserConversationsCollectionFactory returns previous conversations
 * newest first, ordered by CreatedDate.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class Conversation
    {
        #region Constructor

        public Conversation()
        {
        }

        #endregion

        #region Properties

        [DataMember]
        public ConversationType Type { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public ConversationParticipantType From { get; set; }

        [DataMember]
        public ConversationParticipantType To { get; set; }

        [DataMember]
        public string Message { get; set; }

        #endregion
    }
}
