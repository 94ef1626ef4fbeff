/*
 * Tracks one user's liked elements together with the asking state inherited from
 * ElementsSystemLikedBase. The three checks read LastAskedElement and UpdateDate to decide whether
 * asking may continue or be pushed again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    [Serializable]
    public class ElementsSystemLiked : ElementsSystemLikedBase
    {
        #region Constructors


        public ElementsSystemLiked()
        {
            Elements = new List<ElementLiked>();
        }

        public ElementsSystemLiked(UserConversations parent) : this()
        {
            Parent = parent;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Left out of data contract serialization and set only by the constructor that takes a
        /// parent.
        /// </summary>
        [IgnoreDataMember]
        public UserConversations Parent { get; set; }

        [DataMember]
        public List<ElementLiked> Elements { get; set; }

        [DataMember]
        public int IterationRevival { get; set; }

        public bool AreadyAsked()
        {
            return !string.IsNullOrEmpty(LastAskedElement);
        }

        public bool CanAskIt()
        {
            // The value "end" marks asking as finished and blocks further asks.
            return !string.IsNullOrEmpty(LastAskedElement) && LastAskedElement != "end";
        }
        public bool ToRePushAsk()
        {
            // True only when the last update is more than three whole days old and asking may
            // continue. Four days later counts, three days and 23 hours does not, and an unset
            // MinValue date never does.
            return UpdateDate != DateTime.MinValue && (DateTime.Now - UpdateDate).Days > 3 && CanAskIt();
        }
        #endregion
    }
}
