/*
 * Keeps providers that each hold named categories of movies. A category is edited by loading its
 * whole provider, changing it in memory and replacing the stored document by Id through Update.
 * Providers are found by name ignoring case, while category names are matched exactly in some
 * methods and ignoring case in others. The read helpers search all providers for a category id,
 * collect the category names listing a movie, or join every category name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using MoreLinq;

namespace Common.CineData
{
    public class ContributionMoviesProviderCollectionFactory : CollectionFactory<ContributionMoviesProvider>
    {
        public ContributionMoviesProviderCollectionFactory(MongoDB.Driver.MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
        public ContributionMoviesProvider GetProvider(string name)
        {
            return GetCollectionQuery().SingleOrDefault(a=> a.Name.ToLower()==name.ToLower());
        }
        public void Update(ContributionMoviesProvider provider)
        {
            var filter = Builders<ContributionMoviesProvider>.Filter.Eq(s => s.Id, provider.Id);
            Db.GetCollection<ContributionMoviesProvider>(CollectionName).ReplaceOneAsync(filter, provider).Wait();
        }

        /// <summary>
        /// Adds the category only when the named provider exists and has no category with exactly
        /// the same name. Only then does it get a fresh Guid; otherwise the argument comes back
        /// unchanged.
        /// </summary>
        public ContributionMoviesCategory AddCategory(string name, ContributionMoviesCategory category)
        {
            var provider = GetProvider(name);
            if (provider != null)
            {
                if (provider.Categories.All(a => a.Name != category.Name))
                {
                    category.Id = Guid.NewGuid();
                    provider.Categories.Add(category);
                    Update(provider);
                }
            }
            return category;
        }

        public void UpdateCategory(string providerName, ContributionMoviesCategory category)
        {
            // A category with a null or empty movie list is ignored, so the stored movies are
            // never replaced by nothing.
            if (category.Movies == null || !category.Movies.Any()) return;
            var provider = GetProvider(providerName);
            if (provider != null)
            {
                var cat=provider.Categories.SingleOrDefault(a => a.Name == category.Name);
                if (cat != null)
                {
                    if (provider.Categories.Any(a => a.Name == category.Name))
                    {
                        // The stored entry is swapped for the argument as a whole, so its Id and
                        // ExtraNames come from the caller's object.
                        provider.Categories.RemoveWhere(a => a.Name == category.Name);
                        provider.Categories.Add(category);
                        Update(provider);
                    }
                }
                
            }

        }

        public void DeleteCategory(string providerName, string categoryName)
        {
            var provider = GetProvider(providerName);
            if (provider != null)
            {
                // The name must match exactly, including case, and a duplicate name makes
                // SingleOrDefault throw.
                var cat =
                    provider.Categories.SingleOrDefault(a => a.Name == categoryName);
                if (cat != null)
                {
                    provider.Categories.Remove(cat);
                    Update(provider);
                }
            }
        }

        public List<ContributionMoviesItem> GetMovies(Guid categoryId)
        {
            // The provider is found on the server by any category with this id. Null comes back
            // when no provider owns the id or the category is absent, and the category's own
            // Movies may also be null.
            var provider =
                GetCollectionQuery()
                    .SingleOrDefault(a => a.Categories.Any(b => b.Id == categoryId));
            
            if (provider == null) return null;

            var category = provider.Categories.SingleOrDefault(a => a.Id == categoryId);
            if (category != null) return category.Movies;
            return null;
        }

        public List<string> GetTagsByProviders(string movieName, string year)
        {
            List<string> tags = new List<string>();
            // Every provider is streamed and its categories are checked in parallel. The lock
            // guards the shared list, and Distinct folds names repeated across providers. Movie
            // names match ignoring case and the year matches exactly, e.g. "Alien" with "1979"
            // matches a stored "ALIEN" of "1979".
            GetCollectionQuery().ForEach(contributor =>
            {
                contributor.Categories.AsParallel().ForEach(category =>
                {
                    if (category.Movies!=null && category.Movies.Any(a => a.Name.ToLower() == movieName.ToLower() && a.Year == year))
                        lock (tags)
                            tags.Add(category.Name);
                });
            });
            return tags.Distinct().ToList();
        }
        public void AddExtraNameToCategory(string contributorName, string categoryName, string extraName)
        {
            var provider = GetProvider(contributorName);
            if (provider != null)
            {
                var category = provider.Categories.SingleOrDefault(a => a.Name.ToLower() == categoryName.ToLower());
                if (category != null)
                {
                    if (category.ExtraNames == null)
                        category.ExtraNames = new List<string>();
                    // Extra names are compared exactly, so adding one that already exists leaves
                    // the document untouched.
                    if (category.ExtraNames.All(a => a != extraName))
                    {
                        category.ExtraNames.Add(extraName);
                        // Saved with the whole provider, so a category with no movies keeps it too.
                        Update(provider);
                    }
                }
            }
        }
        public void RemoveExtraNameFromeCategory(string contributorName, string categoryName, string extraName)
        {
            var provider = GetProvider(contributorName);
            if (provider != null)
            {
                var category = provider.Categories.SingleOrDefault(a => a.Name.ToLower() == categoryName.ToLower());
                if (category != null)
                {
                    // A null ExtraNames stays null; as with adding, the whole provider is saved.
                    category.ExtraNames = category.ExtraNames?.Where(a=>a!=extraName).ToList();
                    // Runs even when the name was absent, rewriting the provider unchanged.
                    Update(provider);
                }
            }
        }

        public string GetTagsByProviders()
        {
            // Lowercases every category name, removes duplicates and joins them, e.g. Drama, drama
            // and Comedy give "drama,comedy". With no categories at all, Aggregate without a seed
            // throws InvalidOperationException.
            return GetCollectionQuery()
                .SelectMany(a => a.Categories)
                .Select(a => a.Name.ToLower())
                .DistinctBy(a => a)
                .Aggregate((a, b) => a + "," + b);
        }

    }
}
