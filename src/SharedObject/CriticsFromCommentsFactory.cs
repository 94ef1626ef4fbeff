/*
 * Builds a CriticsFromComments for one movie from a set of commentators. After construction all
 * three groups are null, and SetUpCritics fills each one by calling GetOpinions once per opinion
 * kind. GetOpinions collects the matching critics' sentences into counted items and derives a
 * percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.User;
using MoreLinq;

namespace Common.SharedObject
{
  public class CriticsFromCommentsFactory
  {
    #region Data members
    private readonly IEnumerable<Commentator> _commentators;
    private readonly string _movieLink;
    #endregion

    #region Properties
    public CriticsFromComments CriticsFromComments { get; private set; }
    #endregion
    #region Methods
    private CriticsFromCommentsFactory()
    {
      this.CriticsFromComments = new CriticsFromComments();
    }

    public CriticsFromCommentsFactory(IEnumerable<Commentator> commentators, string movieLink)
      : this()
    {
      this._commentators = commentators;
      this._movieLink = movieLink;
    }

    /// <summary>
    /// Call this before reading CriticsFromComments; any group that no commentator matches stays
    /// null.
    /// </summary>
    public void SetUpCritics()
    {
      this.CriticsFromComments.ExcellentOpinionsOnMovie =
        GetOpinions(MovieOpinionEnum.Excellent);
      this.CriticsFromComments.JustGoodOpinionsOnMovie =
        GetOpinions(MovieOpinionEnum.JustGood);
      this.CriticsFromComments.BadOpinionsOnMovie =
        GetOpinions(MovieOpinionEnum.Bad);
    }

    /// <summary>
    /// Sentences are grouped case-insensitively, keeping the first spelling seen. Example: among 4
    /// commentators, A says ["Great","Fun"] and B says ["great"], which gives Great:2 and Fun:1, a
    /// sum of 3 and a Poucentage of 3/4*100 = 75.
    /// </summary>
    private OpinionsOnMovie GetOpinions(MovieOpinionEnum movieOpinion)
    {
      OpinionsOnMovie opinions = null;
      var currentCommentators =
          _commentators.Where(a => a.Critics.Any(b => b.MovieLink == this._movieLink && b.Opinion == movieOpinion))
              .ToList();
      // With no matching commentators, including an empty input, null is returned and the division
      // below is never reached.
      if (currentCommentators.Any())
      {
        opinions = new OpinionsOnMovie { Type = movieOpinion };
        currentCommentators.ForEach(commentator =>
        {
          // SingleOrDefault throws InvalidOperationException if one commentator has two critics
          // for the same movie and opinion.
          var criticsByMovie = commentator.Critics.SingleOrDefault(a => a.MovieLink == this._movieLink && a.Opinion == movieOpinion);
          if (criticsByMovie != null)
          {
            criticsByMovie.Sentences.ForEach(sentence =>
            {
              if (!opinions.Items.Any() ||
                  !opinions.Items.Any(
                      b => b.Sentence.ToLower() == sentence.ToLower()))
                opinions.Items.Add(new OpinionsOnMovieItem
                {
                  Sentence = sentence,
                  NumberOfPerson = 1
                });
              else
              {
                var item = opinions.Items.SingleOrDefault(a => a.Sentence.ToLower() == sentence.ToLower());
                if (item != null)
                  item.NumberOfPerson++;
              }
            });
          }
        });
        opinions.Poucentage = ((double)opinions.Items.Sum(a => a.NumberOfPerson)) / _commentators.Count() * 100d;
      }
      return opinions;
    }
    #endregion
  }
}
