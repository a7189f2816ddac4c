/*
 * Calls DataLayer's static checks, queries and stored procedures against the seeded online
 * database and checks the row counts and values of that seed. One test writes a row through its
 * own parameterised SqlConnection and reads it back through DataLayer. The last two expect a
 * failing statement or an unreachable server to give an empty table or false rather than an
 * exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace Norrivex.Tests
{
    /// <summary>The database calls of DataLayer against the SQL Server stand-in and its seed.</summary>
    public class DataTests
    {
        public DataTests()
        {
            Env.Reset();
        }

        [Fact]
        public void StaticChecksReadTheOnlineDatabase()
        {
            // User 1 exists and is enabled, 999 is absent, and user 2 is disabled.
            Assert.True(DataLayer.IsOnlineConnected());
            Assert.True(DataLayer.UserStillExists(1));
            Assert.False(DataLayer.UserStillExists(999));
            Assert.False(DataLayer.IsUserDisabled(1));
            Assert.True(DataLayer.IsUserDisabled(2));
            // Anna Neri's Disabilitato is NULL.
            Assert.False(DataLayer.IsUserDisabled(3));
        }

        [Fact]
        public void QueriesReturnTheSeedRows()
        {
            DataLayer dl = new DataLayer();
            Assert.Equal(5, dl.GetTableData("InfoDLL").Rows.Count);
            Assert.Equal(20, dl.GetTableFromCmd("select distinct regione from province").Rows.Count);
            // The apostrophe in Valle d'Aosta is doubled, as a SQL string literal needs, and the
            // region has a single province row.
            Assert.Equal(1, dl.GetTableFromCmd("select provincia from province where regione = 'Valle d''Aosta'").Rows.Count);

            DataTable user = dl.GetRecords("Utente", "email", "Giulia.Bianchi@example.it");
            Assert.Equal("Bianchi", user.Rows.Cast<DataRow>().Single()["Cognome"]);
            // Paese comes back as a boolean true, not as text.
            Assert.Equal(true, user.Rows[0]["Paese"]);

            // The table is written InfoDll here and InfoDLL above; both spellings return rows.
            DataTable downloadable = dl.GetValues("InfoDll", "Scaricabile", "NomeDll", "Fognature");
            Assert.Equal(true, downloadable.Rows.Cast<DataRow>().Single()["Scaricabile"]);
        }

        [Fact]
        public void StoredProceduresAnswerInTheGivenLanguage()
        {
            DataLayer dl = new DataLayer();
            // Parameters are passed as name and value pairs; GetBusiness in English returns six
            // rows in its value column, one of them Plumber.
            var business = dl.ExStoreProcedure("GetBusiness", "@param1", "en").Rows.Cast<DataRow>().Select(r => (string)r["value"]).ToList();
            Assert.Contains("Plumber", business);
            Assert.Equal(6, business.Count);

            // The path lists the nodes from the root, comma separated, and returns the two
            // products under PVC pipes with their product IDs.
            DataTable nodes = dl.ExStoreProcedure("GetNodeCatalog", "@language", "it", "@path", "0,TUBI,PVC");
            Assert.Equal(new[] { "Tubo SN4 DN110", "Tubo SN8 DN160" }, nodes.Rows.Cast<DataRow>().Select(r => (string)r["text_node"]));
            Assert.Equal(1, nodes.Rows[0]["ID_prod"]);

            DataRow product = dl.ExStoreProcedure("GetProduct", "@language", "en", "@id", 6).Rows[0];
            Assert.Equal("45° branch", product["Item"]);
            // A product without Tassello returns DBNull.Value, not null.
            Assert.Equal(DBNull.Value, product["Tassello"]);
        }

        [Fact]
        public void RowInsertedWithParametersIsFoundLater()
        {
            using (SqlConnection connection = new SqlConnection(DataLayer.ONLINEConnString))
            {
                connection.Open();
                SqlCommand insert = connection.CreateCommand();
                insert.CommandText = "insert into utente (nome, email, paese, disabilitato) values (@nome, @email, @paese, @disabilitato)";
                insert.Parameters.AddWithValue("@nome", "Paolo");
                insert.Parameters.AddWithValue("@email", "paolo@example.it");
                // The booleans are sent as the strings True and False; reading back shows Paese
                // stored as true.
                insert.Parameters.AddWithValue("@paese", true.ToString());
                insert.Parameters.AddWithValue("@disabilitato", false.ToString());
                Assert.Equal(1, insert.ExecuteNonQuery());
            }

            DataRow row = new DataLayer().GetRecords("Utente", "email", "paolo@example.it").Rows.Cast<DataRow>().Single();
            Assert.Equal(true, row["Paese"]);
            // Convert.ToInt64 accepts the ID whatever integer type it is boxed as, where a cast to
            // long would throw on a boxed int.
            Assert.False(DataLayer.IsUserDisabled(Convert.ToInt64(row["ID"])));
        }

        [Fact]
        public void FailingStatementGivesAnEmptyTable()
        {
            DataLayer dl = new DataLayer();
            // An unknown table or procedure gives a table with no columns, and no exception
            // reaches the caller.
            Assert.Empty(dl.GetTableFromCmd("select * from NoSuchTable").Columns);
            Assert.Empty(dl.ExStoreProcedure("NoSuchProcedure", "@param1", "it").Columns);
        }

        [Fact]
        public void StoppedServerIsNotOnline()
        {
            // Nothing answers at this address, and the two-second connect timeout keeps the
            // failure short; Env.Reset in the next test's constructor restores the connection
            // string.
            DataLayer.ONLINEConnString = Env.DeadServer;
            Assert.False(DataLayer.IsOnlineConnected());
            Assert.False(DataLayer.UserStillExists(1));
        }
    }
}
