/*
 * Enumerations used by the stored objects: note comparison operators, conversation channels,
 * reminder states, movie opinions, and several kinds with few or no named members.
 */
namespace Common.SharedObject
{
    public enum NoteOperatorEnum
    {
        Equal,
        GreatThan,
        LessThan
    }

    public enum ProviderConversationType
    {
        Facebook,
        MicrosoftEmulator,
        Skype
    }

    public enum UserMovieToRemindStatus
    {
        ReadyToActivate,
        Activated,
        ReadyToRemind,
        Suggested,
        Wacthing,
        Wacthed,
        Closed
    }

    public enum MovieOpinionEnum
    {
        Excellent,
        JustGood,
        Bad
    }

    public enum ElementLikedMovieType
    {
        NotInterested
    }

    /// <summary>
    /// AwardType has no named members, so the tests cast integers such as (AwardType)1 to get
    /// distinct values; its default is 0.
    /// </summary>
    public enum AwardType
    {
    }

    public enum ConversationType
    {
    }

    public enum ConversationParticipantType
    {
    }

    public enum NewsProviderType
    {
    }
}
