/*
 * Runs a Python script that serves the configured database port for the tests in the "Database"
 * collection. The constructor starts the script and blocks until the port accepts TCP connections.
 * Dispose kills the process, and Clear empties a collection between tests.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Common.CineData;
using MongoDB.Driver;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Starts stubs/mongod.py at the port of the configured connection string before the database
    /// tests, and stops it after them.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        readonly Process _process;

        public StandInFixture()
        {
            var port = new MongoUrl(ConfigurationManager.AppSettings["mongodb-database-server"]).Server.Port;
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the build output folder until a directory holding stubs/mongod.py is
            // found; if no ancestor has it, Parent becomes null and the next check throws.
            while (!File.Exists(Path.Combine(root.FullName, "stubs", "mongod.py")))
                root = root.Parent;
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"stubs/mongod.py {port}") { WorkingDirectory = root.FullName });
            // Retries every 100 ms; the exception filter lets the 101st failed connect, after
            // about ten seconds, escape the constructor.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            _process.Kill();
        }

        /// <summary>
        /// An empty filter deletes every document but keeps the collection.
        /// </summary>
        public static void Clear<T>(CollectionFactory<T> factory) where T : new()
        {
            factory.GetCollection().DeleteMany(FilterDefinition<T>.Empty);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<StandInFixture>
    {
    }
}
