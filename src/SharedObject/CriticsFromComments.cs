/*
 * Data contracts for one commentator's critic of a movie and for grouped opinions. EntityCritics
 * lists a commentator's sentences for one movie and opinion, and OpinionsOnMovie counts how often
 * each distinct sentence occurs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.User;

namespace Common.SharedObject
{
  [Serializable]
  [DataContract]
  public class EntityCritics
  {
    public EntityCritics()
    {
      this.Sentences=new List<string>();
    }

    [DataMember]
    public string MovieLink { get; set; }

    [DataMember]
    public MovieOpinionEnum Opinion { get; set; } 

    [DataMember]
    public List<string> Sentences { get; set; }

    [DataMember]
    public DateTime Date { get; set; }

    [DataMember]
    public double Note { get; set; }
  }

  [Serializable]
  [DataContract]
  public class OpinionsOnMovie
  {
    public OpinionsOnMovie()
    {
      this.Items=new List<OpinionsOnMovieItem>();
    }

    [DataMember]
    public MovieOpinionEnum Type { get; set; }

    /// <summary>
    /// Set by the factory as the total sentence occurrences in Items divided by the number of
    /// commentators given to it, times 100, so it can exceed 100.
    /// </summary>
    [DataMember]
    public double Poucentage { get; set; }

    [DataMember]
    public List<OpinionsOnMovieItem> Items { get; set; }
  }

  [Serializable]
  [DataContract]
  public class OpinionsOnMovieItem
  {
    [DataMember]
    public int NumberOfPerson { get; set; }

    [DataMember]
    public string Sentence { get; set; }
  }
}
