/*
 * Stores and queries Cinema documents in a MongoDB collection, treating Link as the key that
 * identifies a film. Add upserts: it looks up a stored film with the same link and replaces it by
 * Id. Tag edits and deletions also load by link or Id and then write through Update or
 * DeleteCinema, blocking on the async driver calls. Filtered search reads the shared
 * CinemaEntitiesCache instead of the database. GetSuggestedMovies builds on that search, drops
 * films the user has already seen, and keeps only those matching categories or tags the user rated
 * 2 to 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Utilities;
using Common.SharedObject;
using Common.SharedObject.User;
using MongoDB.Driver;
using MoreLinq;

namespace Common.CineData
{
    public class CinemaCollectionFactory : CollectionFactory<Cinema>
    {
        public CinemaCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
        public Cinema GetCinemaByUrl(string link)
        {
            // SingleOrDefault throws if two documents share a link, so the other methods rely on
            // Add keeping links unique.
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }
        public List<Cinema> GetCinemaByUrls(List<string> urls)
        {
            return GetCollectionQuery().Where(a => urls.Contains(a.Link)).ToList();
        }

        /// <summary>
        /// Copying the stored Id onto the incoming cinema makes Update's Id filter replace the
        /// existing document instead of inserting a second one with the same link.
        /// </summary>
        public override void Add(Cinema cinema)
        {
            var movie = GetCinemaByUrl(cinema.Link);
            if (movie != null)
            {
                cinema.Id = movie.Id;
                Update(cinema);
            }
            else
                base.Add(cinema);
        }

        public void Update(Cinema cinema)
        {
            var filter = Builders<Cinema>.Filter.Eq(s => s.Id, cinema.Id);
            // The whole document is replaced, so any field left unset on the passed cinema
            // overwrites the stored value. Wait blocks until the driver finishes and surfaces
            // failures as an AggregateException.
            Db.GetCollection<Cinema>(CollectionName).ReplaceOneAsync(filter, cinema).Wait();
        }

        public Cinema GetCinemaByName(string name)
        {
            // Extra names are tried first, matched case-insensitively, and the newest release
            // wins. Only when none match is Name tried, and that fallback throws if several films
            // share the name.
            var movie = GetCollectionQuery().Where(a => a.ExtraNames.Any(b => b.ToLower() == name.ToLower())).OrderByDescending(a=>a.ReleaseDate).FirstOrDefault();
            if (movie == null)
                movie = GetCollectionQuery().SingleOrDefault(a => a.Name.ToLower() == name.ToLower());
            return movie;
        }

        public List<Cinema> GetCinemasByName(string name)
        {
            // Only ExtraNames are searched here; unlike GetCinemaByName, the main Name is never
            // checked.
            return GetCollectionQuery().Where(a => a.ExtraNames.Any(b => b.ToLower () == name.ToLower()) ).OrderByDescending(a => a.ReleaseDate).ToList();           
        }

        public List<Cinema> GetCinemasByNames(List<string> names)
        {
            // Matching is exact and case-sensitive, done in memory over every stored film.
            return GetItems().Where(a => names.Any(b => a.Name == b)).ToList();
        }


        public List<Cinema> GetCinemaByCategory(List<string> categories)
        {
            // Requested names are lowercased and trimmed, while stored category names are only
            // lowercased, so a stored name with surrounding spaces never matches.
            categories = categories.Select(a => a.ToLower().Trim()).ToList();
            return GetItems().Where(a => a.Categories.Any(b =>categories.Contains(b.Name.ToLower()))).ToList();
        }

        public List<Cinema> GetMoviesByFilterArgs(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start = 0, int offset = -1)
        {
            if (categories == null)
                categories = new List<string>();
            if (participants == null)
                participants = new List<string>();
            if (tags == null)
                tags = new List<string>();
            // The limit comes from the database count, while filtering runs over the cache.
            if (offset == -1)
                offset = GetCollectionQuery().Count();

            categories = categories.Select(a => a.ToLower().Trim()).ToList();
            // Reads the in-memory cache, not the database, so writes show only after
            // CinemaEntitiesCache.Update. A null or empty list disables its filter, and tags are
            // compared lowercased. Dates apply only when either is set, then inclusively, so a
            // start with a MinValue end matches nothing. Equal keeps notes from Note up to the next
            // whole number: Note 3 gives [3, 4), Note 3.5 gives [3.5, 4).
            var movies = CinemaEntitiesCache.Instance.OrderByDescending(a => a.ReleaseDate).Where(a =>
                (!categories.Any() || a.Categories.Any(b => categories.Any(c => b.Name.ToLower() == c))) &&
                (!tags.Any() || (a.Tags!=null && a.Tags.Any(b=>tags.Any(c=>b.ToLower()==c.ToLower())))) &&
                ((startDate == DateTime.MinValue && endDate == DateTime.MinValue) || (a.ReleaseDate >= startDate && a.ReleaseDate <= endDate)) &&
                (noteEntity == null ||
                 ((noteEntity.Operator == NoteOperatorEnum.Equal && a.SpectatorNote >= noteEntity.Note &&
                   a.SpectatorNote < Math.Truncate(noteEntity.Note + 1))
                  || (noteEntity.Operator == NoteOperatorEnum.GreatThan && a.SpectatorNote > noteEntity.Note) ||
                  (noteEntity.Operator == NoteOperatorEnum.LessThan && a.SpectatorNote < noteEntity.Note))) &&
                (!participants.Any() ||
                 participants.Any(
                     b =>
                         a.Actors.Any(c => c.FullName.ToLower() == b.ToLower()) ||
                         a.Directors.Any(c => c.FullName.ToLower() == b.ToLower()) ||
                         a.Producers.Any(c => c.FullName.ToLower() == b.ToLower()) ||
                         a.Writers.Any(c => c.FullName.ToLower() == b.ToLower())))).OrderByDescending(a => a.ReleaseDate).Skip(start).Take(offset).ToList();

            // A film without Photo borrows the image of its first Photos entry, so the sort below
            // can rank it among films with pictures.
            movies.ForEach(cinema =>
            {
                if (cinema.Photo.IsNullOrEmpty() && cinema.Photos.Any())
                {
                    cinema.Photo = cinema.Photos[0].Image;
                }
            });
            // Ties on release date are broken by Photo in descending order, which puts films with
            // a null Photo after those with one.
            return movies.OrderByDescending(a=>a.ReleaseDate).ThenByDescending(a=>a.Photo).ToList();
        }

        public List<Cinema> GetSuggestedMovies(UserConversations user, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start = 0, int offset = -1)
        {

            var categoriesLikedForMovies = user.CategoriesLikedForMovies.Elements;
            var tagsLikedForMovies = user.TagsLikedForMovies.Elements;
            // -1 means no limit, as in GetMoviesByFilterArgs.
            if (offset == -1)
                offset = GetCollectionQuery().Count();

            var finalResult = new List<Cinema>();

            // Candidates are fetched without start or offset, so paging happens only after ranking
            // below.
            List<Cinema> candidates = GetMoviesByFilterArgs(
                (categoriesLikedForMovies ?? new List<ElementLiked>()).Select(a => a.Name.ToLower()).ToList(),
                (tagsLikedForMovies ?? new List<ElementLiked>()).Select(a => a.Name.ToLower()).ToList(),
                startDate, endDate, participants, noteEntity);
            // Watched films are matched by Link against the user's movie list.
            candidates = candidates.Where(a => user.Movies.Elements.All(b=>b.Movie.Link!= a.Link)).ToList();//Les films deja vus ne doivent pas etre suggerés

            // Example: the user rates category drama at 4 and tag space at 2. A drama film enters
            // in the first tier and a film tagged only space enters in the third. A film matching
            // neither, or matching only items rated 1, is left out.
            if (candidates.Any())
            {
                //Niveau donné par l'utilisateur est 4 ==> Il est adoré.
                //Recherche films par categories
                var catLoved = (categoriesLikedForMovies ?? new List<ElementLiked>()).Where(a => a.Degree == 4 ).Select(a => a.Name.ToLower());
                // byCategory and byTag are lazy and read catLoved and tagLoved when enumerated, so
                // each tier must be materialised before those variables are reassigned.
                var byCategory = candidates.Where(a => a.Categories.Any(b => catLoved.Any(c => c==b.Name.ToLower()))); //les films c nous avons 1 categories aimées
                //Recherche films par tags

                var tagLoved = (tagsLikedForMovies ?? new List<ElementLiked>()).Where(a => a.Degree == 4 ).Select(a => a.Name.ToLower());
                // The first tier is combined with Union; the later tiers instead add a film only
                // if its Id is not already in finalResult.
                var byTag = candidates.Where(a => a.Tags != null && a.Tags.Any(b => tagLoved.Any(c=>c==b.ToLower()))); //les films c nous avons 1 tags aimés
                // les films contenants les categories ou les tags aimés
                finalResult = byCategory.Union(byTag).ToList();

                //Niveau donné par l'utilisateur est 3 ==> Il aime bcp
                catLoved = (categoriesLikedForMovies ?? new List<ElementLiked>()).Where(a => a.Degree == 3).Select(a => a.Name.ToLower());
                byCategory = candidates.Where(a => a.Categories.Any(b => catLoved.Any(c => c==b.Name.ToLower()))); //les films c nous avons 1 categories aimées
                //Recherche films par tags

                tagLoved = (tagsLikedForMovies ?? new List<ElementLiked>()).Where(a => a.Degree == 3).Select(a => a.Name.ToLower());
                byTag = candidates.Where(a => a.Tags != null && a.Tags.Any(b => tagLoved.Any(c => c == b.ToLower()))); //les films c nous avons 1 tags aimés
                // ForEach here is the MoreLinq extension, which enumerates the lazy union
                // immediately while catLoved and tagLoved still hold the degree-3 values.
                byCategory.Union(byTag).ForEach(movie =>
                {
                    // Skipping Ids already present keeps a film that matches several tiers from
                    // appearing twice.
                    if (finalResult.All(b => b.Id != movie.Id))
                        finalResult.Add(movie);
                });

                //Niveau donné par l'utilisateur est 2 ==> Il apprecie
                catLoved = (categoriesLikedForMovies ?? new List<ElementLiked>()).Where(a => a.Degree == 2).Select(a => a.Name.ToLower());
                byCategory = candidates.Where(a => a.Categories.Any(b => catLoved.Any(c => c == b.Name.ToLower()))); //les films c nous avons 1 categories aimées
                //Recherche films par tags

                tagLoved = (tagsLikedForMovies ?? new List<ElementLiked>()).Where(a => a.Degree == 2).Select(a => a.Name.ToLower());
                byTag = candidates.Where(a => a.Tags != null && a.Tags.Any(b => tagLoved.Any(c => c == b.ToLower()))); //les films c nous avons 1 tags aimés
                // Enumerated at once, so the degree-2 selections apply before the method returns.
                byCategory.Union(byTag).ForEach(movie =>
                {
                    if (finalResult.All(b => b.Id != movie.Id))
                        finalResult.Add(movie);
                });
                
                // This final sort by note then date discards the tier order, so tiers only decide
                // which films are included. Films without a Photo are dropped only on this path.
                return finalResult.OrderByDescending(a => a.SpectatorNote).ThenByDescending(a=>a.ReleaseDate).Where(a => !a.Photo.IsNullOrEmpty()).Skip(start).Take(offset).ToList();
            }

            // Reached only when no candidates remain, so this returns an empty list.
            return candidates.Skip(start).Take(offset).ToList();
        }

        public void AddMovieTag(string movieUrl, string tag)
        {
            // Reads from the database, so the cache that GetMoviesByFilterArgs uses keeps the old
            // tags until CinemaEntitiesCache.Update runs.
            var item = GetCollectionQuery().SingleOrDefault(a => a.Link == movieUrl);
            if (item != null)
            {
                if (item.Tags == null)
                    item.Tags = new List<string>();
                // The duplicate check ignores case, and Update runs even when the tag was already
                // present.
                if (item.Tags.All(a => a.ToLower() != tag.ToLower()))
                {
                    item.Tags.Add(tag);
                }
                Update(item);
            }
        }
        public void RemoveMovieTag(string movieUrl, string tag)
        {
            var item = GetCollectionQuery().SingleOrDefault(a => a.Link == movieUrl);
            if (item != null)
            {
                if (item.Tags != null)
                {
                    // List.Remove is case-sensitive and removes only the first exact match, unlike
                    // the case-insensitive check in AddMovieTag.
                    item.Tags.Remove(tag);
                    Update(item);
                }
            }

        }

        public List<Cinema> GetMoviesByLessTags(int start, int offset)
        {
            // Returns every film whose Tags list is not null, even an empty one. Paging runs in
            // memory after AsEnumerable.
            return GetCollectionQuery().AsEnumerable().Where(a => a.Tags != null).Skip(start).Take(offset).ToList();
        }

        public void DeleteCinemasByUrls(List<string> urls)
        {
            // Links are compared exactly, and the lazy query is evaluated again by Any and by
            // ForEach.
            var cinemas = GetItems().Where(a => urls.Any(b => b == a.Link));
            if (!cinemas.Any())
                return;
            cinemas.ForEach(cinema =>
            {
                DeleteCinema(cinema);
            });
        }

        public void DeleteCinema(Cinema cinema)
        {
            var filter = Builders<Cinema>.Filter.Eq(s => s.Id, cinema.Id);
            // Deletes by Id only and blocks until the driver completes.
            Db.GetCollection<Cinema>(CollectionName).DeleteOneAsync(filter).Wait();
        }
    }
}
