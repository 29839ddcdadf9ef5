/*
 * Gives each test a fresh temporary folder with a device interpreter started on it, and keeps the
 * screen text from the last command in Screen. Scalar and Exec open a new SQLite connection on
 * each call to the app's database under Documents, and Dispose removes the folder. The assembly
 * attribute below makes xUnit run the tests one at a time.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CCNA.Tests
{
    // Drives the app on the stand-in device from a fresh files folder, and reads its database.
    public class AppSession : IDisposable
    {
        /// <summary>
        /// A new GUID in the folder name means no two sessions share files or a database.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "ccna-test-" + Guid.NewGuid().ToString("N"));
        public readonly Device.Interpreter Device;
        public string Screen;

        public AppSession()
        {
            Device = new Device.Interpreter(Dir);
            // Screen holds the first screen before any Do, so a test can read it right away.
            Screen = Device.Execute("screen");
        }

        public string Do(params string[] commands)
        {
            foreach (string command in commands)
                Screen = Device.Execute(command);
            return Screen;
        }

        public string DbPath => Path.Combine(Dir, "Documents", "ccnaexamsim.sqlite");

        public string Scalar(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + DbPath))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    // Convert.ToString gives an empty string for a null result (no row) or a
                    // DBNull, so a missing row compares as "".
                    return Convert.ToString(command.ExecuteScalar());
                }
            }
        }

        public void Exec(string sql)
        {
            using (var connection = new SqliteConnection("Data Source=" + DbPath))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            // Only IOException is swallowed, so a folder still in use stays behind without failing
            // the test.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
