using System.Data.SQLite;
using System.IO;
using BraveRex.Database;
using Xunit;

namespace EC2.Tests.BraveRexData
{
    /// <summary>
    /// A data file names itself from its table of titles, stored by LCID.
    /// </summary>
    public class DatabaseTests
    {
        [Fact]
        public void DataFileTitleInTheRequestedCulture()
        {
            // A unique name per run keeps repeated or parallel runs from sharing one file.
            string path = Path.Combine(Path.GetTempPath(), "brx_titles_" + System.Guid.NewGuid().ToString("N") + ".db");
            try
            {
                using (var conn = new SQLiteConnection(DBPair.DataSourcePrefix + path))
                {
                    conn.Open();
                    using (var cmd = new SQLiteCommand("CREATE TABLE Locales (LCiD INTEGER, DESCRIPTION_CODE_DATA TEXT)", conn))
                        cmd.ExecuteNonQuery();
                    // 1033 and 1036 are the LCIDs of en-US and fr-FR.
                    foreach (var row in new[] { new object[] { 1033, "Eurocode materials" }, new object[] { 1036, "Matériaux Eurocode" } })
                    {
                        using (var cmd = new SQLiteCommand("INSERT INTO Locales VALUES (@lcid, @title)", conn))
                        {
                            cmd.Parameters.AddWithValue("@lcid", row[0]);
                            cmd.Parameters.AddWithValue("@title", row[1]);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // fr-FR must pick the 1036 row and en-US the 1033 one.
                Assert.Equal("Matériaux Eurocode", new DBPair(path, "fr-FR", string.Empty, null).Description);
                Assert.Equal("Eurocode materials", new DBPair(path, "en-US", string.Empty, null).Description);
                // A condition that finds no row leaves the file out.
                Assert.True(new DBPair(path, "en-US", string.Empty, "SELECT 1 FROM Locales WHERE LCiD = 0").IsEmpty);
                // The condition's values come as parameters, as the materials dialog's type codes do.
                Assert.False(new DBPair(path, "en-US", string.Empty, "SELECT 1 FROM Locales WHERE LCiD IN (?,?)",
                    new SQLiteParameter { Value = 7 }, new SQLiteParameter { Value = 1036 }).IsEmpty);
            }
            finally
            {
                // Pooled connections can hold the file open, so the pools are cleared before the
                // delete.
                SQLiteConnection.ClearAllPools();
                File.Delete(path);
            }
        }
    }
}
