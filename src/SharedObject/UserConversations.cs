/*
 * Per-user bot state stored with an Id: conversation histories per provider, liked items,
 * consulted entities and movie reminders. ProviderConversations keeps a capped history ordered
 * newest first, and UserConversations routes Add and Get calls to the Facebook, emulator or Skype
 * slot by type. Reminders in MoviesToRemind move through statuses via UserMovieToRemindModel
 * setters, each of which stamps UpdateDate. UserConversations selects or advances reminders by
 * status and by comparing Date with a time captured at construction. SetupAsParent links the
 * liked-item containers back to this user, and UnSetUpAsParent clears that link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.User;
using CineBot.Utilities;
using MongoDB.Driver;
using MongoDB.Bson.Serialization.Attributes;
using MoreLinq;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class ProviderConversations
    {
        public ProviderConversations()
        {
            Conversations = new List<Conversation>();
        }

        public ProviderConversations(string senderId)
          : this()
        {
            SenderId = senderId;
        }

        [DataMember]
        public ProviderConversationType ProviderType { get; set; }

        [DataMember]
        public string SenderId { get; set; }

        [DataMember]
        public List<Conversation> Conversations { get; set; }

        /// <summary>
        /// Appends, then sorts newest first by CreatedDate, keeps 10 and replaces the list
        /// instance. Example: with 10 stored, adding an 11th drops whichever has the oldest
        /// CreatedDate, which may be the one just added. Callers still holding the old list
        /// reference do not see the change.
        /// </summary>
        public void Add(Conversation conversation)
        {
            Conversations.Add(conversation);
            Conversations =
              Conversations
                .OrderByDescending(o => o.CreatedDate)
                .Take(10).ToList();
        }
    }

    [Serializable]
    [DataContract]
    public class RoleLiked : ElementBaseLiked
    {
        [DataMember]
        public PersonBase Person { get; set; }

    }

    [Serializable]
    [DataContract]
    public class UserConversations : Data
    {
        /// <summary>
        /// Current time in the time zone with the id passed below, captured once in the
        /// constructor. The reminder checks compare against this fixed instant, not the clock at
        /// call time.
        /// </summary>
        readonly DateTime _parisTime;
        /// <summary>
        /// Creates the liked-item containers and the reminder list but no provider slot. The typed
        /// constructor or a setter must supply a slot before AddConversation or GetConversations is
        /// used for that provider.
        /// </summary>
        public UserConversations()
        {
            CategoriesLikedForMovies = new ElementsSystemLiked();
            TagsLikedForMovies = new ElementsSystemLiked();
            Movies = new MoviesSystemLiked();
            Persons = new PersonsSystemLiked();
            MoviesToRemind = new List<UserMovieToRemindModel>();
            _parisTime = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time"));
        }

        /// <summary>
        /// Complete when every category from CategoriesDialogQuestions has been recorded or
        /// IterationRevival equals exactly 10; a null container counts as incomplete.
        /// </summary>
        public bool CategoriesLikedIsComplete()
        {
            return (CategoriesLikedForMovies != null &&
                      (CategoriesLikedForMovies.Elements.Count == CategoriesDialogQuestions.Instance.Entities.Count ||
                         CategoriesLikedForMovies.IterationRevival == 10));
        }

        /// <summary>
        /// Only the slot matching type is created; any other provider type creates none.
        /// </summary>
        public UserConversations(string senderId, ProviderConversationType type)
          : this()
        {
            if (type == ProviderConversationType.Facebook)
                FacebookConversations = new ProviderConversations(senderId);
            else if (type == ProviderConversationType.MicrosoftEmulator)
                MicrosoftEmulatorConversations = new ProviderConversations(senderId);
            else if (type == ProviderConversationType.Skype)
                SkypeConversations = new ProviderConversations(senderId);
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public ProviderConversations MicrosoftEmulatorConversations { get; set; }

        [DataMember]
        public ProviderConversations FacebookConversations { get; set; }

        [DataMember]
        public ProviderConversations SkypeConversations { get; set; }

        [DataMember]
        public Common.SharedObject.Person CurrentConsultedPerson { get; set; }

        [DataMember]
        public Common.SharedObject.Cinema CurrentConsultedCinema { get; set; }

        [DataMember]
        public Common.SharedObject.Series CurrentConsultedSeries { get; set; }

        [DataMember]
        public UserLocation UserLocation { get; set; }

        [DataMember]
        public MoviesSystemLiked Movies { get; set; }

        [DataMember]
        public PersonsSystemLiked Persons { get; set; }

        [DataMember]
        public ElementsSystemLiked CategoriesLikedForMovies { get; set; }

        [DataMember]
        public ElementsSystemLiked TagsLikedForMovies { get; set; }

        [DataMember]
        public List<UserMovieToRemindModel> MoviesToRemind { get; set; }

        [DataMember]
        public string LastRequestBeForeShareLocation { get; set; }

        [DataMember]
        public ProjectingRoom TrackedSeance { get; set; }

        /// <summary>
        /// Dispatches by type to the matching slot's Add, so the 10-item cap applies. The slot must
        /// be non-null, and unlisted types are ignored.
        /// </summary>
        public void AddConversation(ProviderConversationType type, Conversation conversation)
        {
            if (type == ProviderConversationType.Facebook)
            {
                this.FacebookConversations.Add(conversation);
            }
            else if (type == ProviderConversationType.MicrosoftEmulator)
            {
                this.MicrosoftEmulatorConversations.Add(conversation);
            }
            else if (type == ProviderConversationType.Skype)
            {
                this.SkypeConversations.Add(conversation);
            }
        }

        /// <summary>
        /// Returns the slot's live list, not a copy, or null for an unlisted type. Add replaces
        /// that list, so fetch it again after adding.
        /// </summary>
        public List<Conversation> GetConversations(ProviderConversationType type)
        {
            List<Conversation> conversations;
            if (type == ProviderConversationType.Facebook)
                conversations = this.FacebookConversations.Conversations;
            else if (type == ProviderConversationType.MicrosoftEmulator)
                conversations = this.MicrosoftEmulatorConversations.Conversations;
            else if (type == ProviderConversationType.Skype)
                conversations = this.SkypeConversations.Conversations;
            else
                conversations = null;
            return conversations;
        }

        /// <summary>
        /// Returns names from liked categories and tags whose Degree is at least degree; the
        /// default -1 takes any element with Degree &gt;= -1. Union drops names duplicated across
        /// both sets, comparing them exactly. A null or empty container contributes nothing.
        /// </summary>
        public IEnumerable<string> GetTagsNames(int degree = -1)
        {
            var categories = this.CategoriesLikedForMovies == null || !this.CategoriesLikedForMovies.Elements.Any() ? new List<string>() : from a in this.CategoriesLikedForMovies.Elements.Where(a => a.Degree >= degree) select a.Name;
            var tags = this.TagsLikedForMovies == null || !this.TagsLikedForMovies.Elements.Any() ? new List<string>() : from a in this.TagsLikedForMovies.Elements.Where(a => a.Degree >= degree) select a.Name;
            return categories.Union(tags);
        }

        /// <summary>
        /// Creates the list if it is null, then picks the most recently updated reminder whose
        /// status is ReadyToActivate or Activated, or null if there is none.
        /// </summary>
        public UserMovieToRemindModel GetCurrentMovieToSetUpRemind()
        {
            if (this.MoviesToRemind == null)
                this.MoviesToRemind = new List<UserMovieToRemindModel>();
            return this.MoviesToRemind
                    .OrderByDescending(a => a.UpdateDate)
                    .FirstOrDefault(a => a.ToRemind());
        }

        /// <summary>
        /// Moves every Activated reminder back to ReadyToActivate and stamps each one's UpdateDate.
        /// </summary>
        public void ResetStatusToReadyActivate()
        {
            this.MoviesToRemind.Where(a => a.IsActivated()).ForEach((movie) =>
            {
                movie.SetReadyToActivate();
            });

        }

        /// <summary>
        /// Matches use the instant captured at construction, so a long-lived instance misses
        /// reminders whose Date passes later.
        /// </summary>
        public List<UserMovieToRemindModel> GetMoviesReadyToSuggest()
        {
            // On check les film qui ont la date en cours et le status en cours de sélection
            return this.MoviesToRemind.Where(a => a.Date < _parisTime && a.IsReadyToRemind()).ToList();
        }

        /// <summary>
        /// Moves the matching reminders from ReadyToRemind to Suggested, so a second call finds
        /// none of them.
        /// </summary>
        public void SuggestMovies()
        {
            // On check les film qui ont la date en cours et le status en cours de sélection
            GetMoviesReadyToSuggest().ForEach(item =>
            {
                item.SetSuggested();
            });
        }

        /// <summary>
        /// Same filter as GetMoviesReadyToSuggest, answered without building a list.
        /// </summary>
        public bool HasMovieToSuggested()
        {
            return this.MoviesToRemind.Any(a => a.Date < _parisTime && a.IsReadyToRemind());
        }

        /// <summary>
        /// Persons gets no parent. Movies and both liked containers must be non-null.
        /// </summary>
        void SetupAsParent(UserConversations user)
        {
            this.Movies.Parent = user;
            this.CategoriesLikedForMovies.Parent = user;
            this.TagsLikedForMovies.Parent = user;
        }

        public void SetupAsParent()
        {
            this.SetupAsParent(this);
        }

        /// <summary>
        /// Clears the back-references by setting each Parent to null.
        /// </summary>
        public void UnSetUpAsParent()
        {
            this.SetupAsParent(null);
        }
    }

    [Serializable]
    [DataContract]
    public class UserLocation
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public Location Location { get; set; }
    }

    /// <summary>
    /// A reminder for one liked movie. Date is compared with the user's time to decide when to
    /// suggest it, and every status setter stamps UpdateDate, which GetCurrentMovieToSetUpRemind
    /// orders by.
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserMovieToRemindModel
    {
        [DataMember]
        public MovieLiked Movie { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public DateTime UpdateDate { get; set; }

        [DataMember]
        public UserMovieToRemindStatus Status { get; set; }

        /// <summary>
        /// Stamps the current time as converted by Utility.GetDateTime with the same time zone id
        /// that UserConversations uses.
        /// </summary>
        void Updatedate()
        {
            this.UpdateDate = Utility.GetDateTime(DateTime.Now, "Romance Standard Time");
        }

        /// <summary>
        /// True for ReadyToActivate or Activated, the two states GetCurrentMovieToSetUpRemind picks
        /// from.
        /// </summary>
        public bool ToRemind()
        {
            return IsReadyToActivated() || IsActivated();
        }

        public bool IsReadyToActivated()
        {
            return this.Status == UserMovieToRemindStatus.ReadyToActivate;
        }

        public bool IsActivated()
        {
            return this.Status == UserMovieToRemindStatus.Activated;
        }

        public void SetActivated()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.Activated;
        }

        public bool IsReadyToRemind()
        {
            return this.Status == UserMovieToRemindStatus.ReadyToRemind;
        }

        public void SetReadyToRemind()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.ReadyToRemind;
        }

        public bool IsSuggested()
        {
            return this.Status == UserMovieToRemindStatus.Suggested;
        }

        public void SetSuggested()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.Suggested;
        }

        public bool IsWatching()
        {
            return this.Status == UserMovieToRemindStatus.Wacthing;
        }

        public void SetWatching()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.Wacthing;
        }

        public void SetWatched()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.Wacthed;
        }

        public void SetClosed()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.Closed;
        }

        /// <summary>
        /// Internal, with UserConversations.ResetStatusToReadyActivate as the caller shown within
        /// the assembly.
        /// </summary>
        internal void SetReadyToActivate()
        {
            this.Updatedate();
            this.Status = UserMovieToRemindStatus.ReadyToActivate;
        }
    }
}
