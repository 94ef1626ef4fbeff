/*
 * Keeps UserConversations documents looked up by a sender id within one conversation provider, and
 * adds, reads and updates the conversations and location stored in them. Every operation starts
 * with GetUserWithConversations, which matches the sender id against that provider's own
 * conversation field. An add either creates a new document or appends to the found one and
 * replaces it by Id. Writes block until the driver finishes.
 */
using Common.SharedObject;
using MongoDB.Driver;
using System.Linq;

namespace Common.CineData
{
    public class UserConversationsCollectionFactory : CollectionFactory<UserConversations>
    {
        public UserConversationsCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        { }

        #region Methods

        public UserConversations GetUserWithConversations(string senderId, ProviderConversationType type)
        {
            // Each provider type checks a different nested SenderId, so one id can match different
            // documents under Facebook and Skype. Any other type gives null, and more than one
            // match makes SingleOrDefault throw.
            if (type == ProviderConversationType.Facebook)
                return GetCollectionQuery().SingleOrDefault(a => a.FacebookConversations.SenderId == senderId);
            else if (type == ProviderConversationType.MicrosoftEmulator)
                return GetCollectionQuery().SingleOrDefault(a => a.MicrosoftEmulatorConversations.SenderId == senderId);
            else if (type == ProviderConversationType.Skype)
                return GetCollectionQuery().SingleOrDefault(a => a.SkypeConversations.SenderId == senderId);
            return null;
        }

        public void AddNewUserWithConversations(string senderId, ProviderConversationType type, Conversation conversation)
        {
            // The new document is built for this sender and type, given its first conversation,
            // and inserted whole through the base Add.
            var conversations = new UserConversations(senderId, type);

            conversations.AddConversation(type, conversation);

            Add(conversations);
        }

        public void UpdateUserWithConversations(UserConversations conversations)
        {
            var filter = Builders<UserConversations>.Filter.Eq(s => s.Id, conversations.Id);

            // Replaces the stored document matched by Id in full and waits. Without a match
            // nothing is written.
            Db.GetCollection<UserConversations>(CollectionName).ReplaceOneAsync(filter, conversations).Wait();
        }

        #endregion

        public void AddUserConversation(string senderId, ProviderConversationType type, Conversation conversation)
        {
            // A sender with no stored document gets a new one. Otherwise the conversation is
            // appended in memory and the whole document is replaced.
            var conversations = GetUserWithConversations(senderId, type);

            if (conversations == null)
                AddNewUserWithConversations(senderId, type, conversation);

            else
            {
                conversations.AddConversation(type, conversation);
                UpdateUserWithConversations(conversations);
            }
        }

        public System.Collections.Generic.List<Conversation> GetPreviousConversations(string senderId, ProviderConversationType type, int offset)
        {
            var conversations = GetUserWithConversations(senderId, type);

            if (conversations == null)
                return null;

            var conversation = conversations.GetConversations(type);

            if (conversation == null)
                return null;

            // Returns at most offset conversations, newest CreatedDate first: with five stored and
            // offset 3, the three latest. Offset 0 gives an empty list. Null means there was no
            // document or no conversations for that provider.
            return conversation.OrderByDescending(o => o.CreatedDate).Take(offset).ToList();
        }

        public void SetLocation(string senderid, ProviderConversationType type, UserLocation location)
        {
            var conversations = GetUserWithConversations(senderid, type);

            if (conversations == null)
                return;

            // Stamps the location with local time before storing it. A sender with no document
            // returns early, so the location is not stored.
            location.Date = System.DateTime.Now;
            
            conversations.UserLocation = location;

            UpdateUserWithConversations(conversations);
        }
    }
}
