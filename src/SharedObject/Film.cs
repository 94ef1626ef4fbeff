/*
 * Film record combining media, crew lists, categories, tags, spectator critics and awards,
 * serialized both as a data contract and as a MongoDB document. Cinema and Series are declared as
 * known subtypes so data contract serialization can carry them where a Film is expected. Unknown
 * stored fields are ignored on load. The helper methods derive display values: category names,
 * awards filtered by status and a joined tag phrase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.User;
using MongoDB.Bson.Serialization.Attributes;
using MoreLinq;

namespace Common.SharedObject
{
    [BsonIgnoreExtraElements]
    [DataContract]
    [KnownType(typeof(Cinema))]
    [KnownType(typeof(Series))]
    [Serializable]
    public class Film : CommonEntity
    {
        /// <summary>
        /// Every list starts empty so the helpers can call Any, Count and Where on a freshly built
        /// Film.
        /// </summary>
        public Film()
        {
            Categories = new List<CategoryBase>();
            Photos = new List<Photo>();
            Videos = new List<Video>();
            Directors = new List<Director>();
            Actors = new List<Actor>();
            Writers = new List<Writer>();
            Producers = new List<Producer>();
            ArtisticDirectors = new List<ArtisticDirector>();
            ArtisticSupervisors = new List<ArtisticSupervisor>();
            CastingDirectors = new List<CastingDirector>();
            ChiefEditors = new List<ChiefEditor>();
            PhotographicDirectors = new List<PhotographicDirector>();
            ProductionDesigners = new List<ProductionDesigner>();
            Wardrobes = new List<Wardrobe>();
            ExtraNames = new List<String>();
            Tags = new List<String>();
            Awards = new List<AwardForFilm>();
        }

        [DataMember]
        public String Photo { get; set; }

        [DataMember]
        public String Nationality { get; set; }

        [DataMember]
        public Double PressNote { get; set; }

        [DataMember]
        public Double SpectatorNote { get; set; }

        [DataMember]
        public string Synopsis { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }

        [DataMember]
        public List<Video> Videos { get; set; }


        [DataMember]
        public List<Director> Directors { get; set; }

        [DataMember]
        public List<Actor> Actors { get; set; }

        [DataMember]
        public List<CategoryBase> Categories { get; set; }

        [DataMember]
        public List<Writer> Writers { get; set; }

        [DataMember]
        public List<Producer> Producers { get; set; }

        [DataMember]
        public List<ArtisticDirector> ArtisticDirectors { get; set; }

        [DataMember]
        public List<ArtisticSupervisor> ArtisticSupervisors { get; set; }

        [DataMember]
        public List<CastingDirector> CastingDirectors { get; set; }

        [DataMember]
        public List<ChiefEditor> ChiefEditors { get; set; }

        [DataMember]
        public List<PhotographicDirector> PhotographicDirectors { get; set; }

        [DataMember]
        public List<ProductionDesigner> ProductionDesigners { get; set; }

        [DataMember]
        public List<Wardrobe> Wardrobes { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }

        [DataMember]
        public SpectatorCritics SpectatorCritics { get; set; }

        [DataMember]
        public List<AwardForFilm> Awards { get; set; }

        public IEnumerable<string> GetCategoriesNames()
        {
            // The non-empty branch is a deferred query over the Categories list, so items added to
            // that list before enumeration still appear.
            var categories = !Categories.Any() ? new List<string>() : from a in this.Categories select a.Name;
            return categories;
        }

        /// <summary>
        /// Builds one new AwardForFilm for each award that has any item with the given status,
        /// holding only those items; Awards itself is not changed. Example: for status S, award X
        /// with items [S, T] and award Y with [T] give a list of one new award holding X's S item.
        /// </summary>
        public List<AwardForFilm> GetAward(AwardType type)
        {
            List<AwardForFilm> awards = new List<AwardForFilm>();
            Awards
                .Where(a => a.Items.Any(b => b.Status == type))
                .ForEach(b =>
                {
                    var award = new AwardForFilm();
                    b.Items.Where(a => a.Status == type).ForEach(
                        c =>
                        {
                            award.Items.Add(c);
                        });
                    awards.Add(award);
                });
            return awards;
        }

        /// <summary>
        /// Joins tags with " et " before the last one. ["a","b","c","d"] gives "'a', 'b', 'c' et d",
        /// and ["a","b"] gives "a et b". A single tag is returned as is, and no tags returns null.
        /// </summary>
        public string GetTagChainNames()
        {
            // Quotes are added only when there are three or more tags. Aggregate never sees an
            // empty sequence here, because with Count > 1 the Take yields at least one tag.
            return Tags.Count > 1 ?
                Tags.Take(Tags.Count - 1).Select(a => Tags.Count > 2 ? "'" + a + "'" : a).Aggregate((a, b) => a + ", " + b) + " et " + Tags.Last()
                : Tags.FirstOrDefault();
        }
    }
}
