/*
 * Serializable data contracts for commentators and spectator ratings. A Commentator is a stored
 * Data record holding per-movie EntityCritics. SpectatorCritics pairs per-note vote counts with
 * opinions grouped from comments. CriticsFromComments holds up to three opinion groups, which
 * CriticsFromCommentsFactory fills.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
  /// <summary>
  /// A stored commentator, keyed by Link, with the critics it gave. Critics starts empty.
  /// </summary>
  [Serializable]
  [DataContract]
  public class Commentator : Data
  {
    public Commentator()
    {
      this.Critics = new List<EntityCritics>();
    }

    [DataMember]
    public string Link { get; set; }

    [DataMember]
    public List<EntityCritics> Critics { get; set; }
  }

  [Serializable]
  [DataContract]
  public class CriticNote
  {
    [DataMember]
    public int Note { get; set; }

    [DataMember]
    public int VotersCount { get; set; }

    [DataMember]
    public double VotersCountPourcent { get; set; }
  }

  [Serializable]
  [DataContract]
  public class SpectatorCritics
  {
    /// <summary>
    /// Notes starts empty so callers can add to it without a null check, while CriticsFromComments
    /// is left null.
    /// </summary>
    public SpectatorCritics()
    {
      this.Notes = new List<CriticNote>();
    }

    [DataMember]
    public List<CriticNote> Notes { get; set; }

    [DataMember]
    public CriticsFromComments CriticsFromComments { get; set; }
  }

  [DataContract]
  public class CriticsFromComments
  {
    #region Properties

    [DataMember]
    public OpinionsOnMovie ExcellentOpinionsOnMovie { get; set; }

    [DataMember]
    public OpinionsOnMovie JustGoodOpinionsOnMovie { get; set; }

    [DataMember]
    public OpinionsOnMovie BadOpinionsOnMovie { get; set; }

    #endregion
    #region Public Methods

    /// <summary>
    /// True once any one of the three groups is set. The factory leaves a group null when no
    /// commentator gave that opinion, so false means no group was filled.
    /// </summary>
    public bool IsReady()
    {
      return ((ExcellentOpinionsOnMovie != null || JustGoodOpinionsOnMovie != null) || BadOpinionsOnMovie != null);
    }

    #endregion
  }
}
