/*
 * Exposes a shared MongoContext through Instance and hands out one collection factory per
 * collection, each bound to a fixed collection name. The database name and the server come from
 * app settings, which are read when Instance first builds the context. Each factory property
 * builds its factory on first access and returns that same object afterwards. Every factory shares
 * the one database handle Db. Callers reach them as MongoContext.Instance.SeriesFactory and the
 * like, because the constructor is private.
 */
using Common.CineData.CollectionFactory;
using Common.SharedObject;
using MongoDB.Driver;
using System.Configuration;
using System.Globalization;

namespace Common.CineData
{
    public class MongoContext
    {
        #region Members

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static MongoContext _instance;

        private CategoryResumCollectionFactory _categoryResumFactory;

        private SeriesCollectionFactory _seriesFactory;

        private CinemaCollectionFactory _cinemaFactory;

        private PersonCollectionFactory _personFactory;

        private UserConversationsCollectionFactory _userConversationFactory;

        private CommentatorCollectionFactory _commentatorCollectionFactory;

        private ContributionMoviesProviderCollectionFactory _contributionMoviesProviderCollectionFactory;

        private QuestionsCollectionFactory _questionTagMoviesCollectionFactory;

        private TrailerCollectionFactory _trailerCollectionFactory;

        private NewsCollectionFactory _newsCollectionFactory;

        /// <summary>
        /// The database handle that is passed to every factory this context creates.
        /// </summary>
        private MongoDatabaseBase Db { get; set; }

        private MongoContext(string name)
        {
            // A null or empty name falls back to the mongodb-database-db app setting. Instance
            // always passes null, so that setting picks the database.
            if (string.IsNullOrEmpty(name))
                name = ConfigurationManager.AppSettings["mongodb-database-db"].ToString(CultureInfo.InvariantCulture);

            // The server connection string comes from the mongodb-database-server app setting. A
            // missing key makes the indexer return null, and the ToString call then throws.
            var connection = new MongoClient(ConfigurationManager.AppSettings["mongodb-database-server"].ToString(CultureInfo.InvariantCulture));

            // The as cast gives null instead of throwing if the driver returns another
            // IMongoDatabase type, and every factory would then get a null Db.
            Db = connection.GetDatabase(name) as MongoDatabaseBase;
        }
        #endregion

        #region Methods

        public static MongoContext Instance
        {
            get
            {
                // Builds the context with no name on first use, so configuration is read once and
                // later calls get the stored object.
                return _instance ?? (_instance = new MongoContext(null));
            }
        }

        #endregion

        #region Properties

        public CategoryResumCollectionFactory CategoryResumFactory
        {
            get
            {
                // Each factory property works the same way: create the factory with its collection
                // name on first access, here CategoriesResum, then return the cached one.
                return _categoryResumFactory ?? (_categoryResumFactory = new CategoryResumCollectionFactory(Db, "CategoriesResum"));
            }
        }

        public SeriesCollectionFactory SeriesFactory
        {
            get
            {
                return _seriesFactory ?? (_seriesFactory = new SeriesCollectionFactory(Db, "Series"));
            }
        }

        public CinemaCollectionFactory CinemaFactory
        {
            get
            {
                return _cinemaFactory ?? (_cinemaFactory = new CinemaCollectionFactory(Db, "Cinema"));
            }
        }

        public PersonCollectionFactory PersonFactory
        {
            get
            {
                return _personFactory ?? (_personFactory = new PersonCollectionFactory(Db, "Person"));
            }
        }

        public UserConversationsCollectionFactory UserConversationFactory
        {
            get
            {
                return _userConversationFactory ?? (_userConversationFactory = new UserConversationsCollectionFactory(Db, "UserConversations"));
            }
        }

        public CommentatorCollectionFactory CommentatorCollectionFactory
        {
            get
            {
                return _commentatorCollectionFactory ?? (_commentatorCollectionFactory = new CommentatorCollectionFactory(Db, "Commentators"));
            }
        }

        public ContributionMoviesProviderCollectionFactory ContributionMoviesProviderCollectionFactory
        {
            get
            {
                return _contributionMoviesProviderCollectionFactory ?? (_contributionMoviesProviderCollectionFactory = new ContributionMoviesProviderCollectionFactory(Db, "ContributionMoviesProvider"));
            }
        }

        public QuestionsCollectionFactory QuestionTagMoviesCollectionFactory
        {
            get
            {
                // Backed by the QuestionOnTagMovies collection and typed as
                // QuestionsCollectionFactory, whatever the property name suggests.
                return _questionTagMoviesCollectionFactory ?? (_questionTagMoviesCollectionFactory = new QuestionsCollectionFactory(Db, "QuestionOnTagMovies"));
            }
        }

        public TrailerCollectionFactory TrailerCollectionFactory
        {
            get
            {
                return _trailerCollectionFactory ?? (_trailerCollectionFactory = new TrailerCollectionFactory(Db, "Trailers"));
            }
        }

        public NewsCollectionFactory NewsCollectionFactory
        {
            get
            {
                return _newsCollectionFactory ?? (_newsCollectionFactory = new NewsCollectionFactory(Db, "News"));
            }
        }

        #endregion
    }
}
