/*
 * Wraps SQL Server access for the program. A static connection string is chosen once, from the
 * online setting, by the first instance built while that string is empty. Each instance copies it,
 * so switching with SetOnlineDB or SetOfflineDB affects only instances created afterwards. The
 * static checks always query the online database directly and turn any failure into false. The
 * instance query helpers fill a DataTable and, on an exception, return a fresh empty one instead
 * of throwing, so callers test Rows.Count rather than catching.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Norrivex
{
    #region DataLayerClass
    
    class DataLayer
    {
        /**************** DataBase ******************************/
        public static string conn = string.Empty;
        /// <summary>
        /// Read once when the type is initialized; later changes to the setting do not reach this
        /// field.
        /// </summary>
        public static string ONLINEConnString = Properties.Settings.Default.NORRIVEXConnectionString;

        private string myConnectionString;
        /*********************************************************/
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        /*PARAMTER 1 = STATUSCODE OR CONNECTION STATUS
        PARAMTER 2 =  
         RESERVED DO NOT USE*/
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);

        public DataLayer()
        {
            // Only the first construction with an empty conn chooses a database. For example, with
            // DbOnline true the first new DataLayer() sets conn to the online string and saves the
            // setting, and later constructions skip this block.
            if (conn.Equals(string.Empty))
            {
                    if (Properties.Settings.Default.DbOnline)
                        SetOnlineDB();
                    else
                        SetOfflineDB();
            }

            // Snapshot per instance: a later SetOfflineDB changes conn but not this copy.
            myConnectionString = conn;
        }

        public static void SetOnlineDB()
        {
            conn = ONLINEConnString;
            // Persisting the flag keeps Settings.Default.DbOnline in step with conn, which the
            // forms test before calling IsOnlineConnected.
            Properties.Settings.Default.DbOnline = true;
            Properties.Settings.Default.Save();
        }
        public static void SetOfflineDB()
        {
            conn = Properties.Settings.Default.LocalDBConnectionString;
            Properties.Settings.Default.DbOnline = false;
            Properties.Settings.Default.Save();
        }
        public static bool IsOnlineConnected()
        {
            int Desc;
            // If Windows reports no connection, no SQL is attempted and the method returns at
            // once.
            if (InternetGetConnectedState(out Desc, 0) == false)
            {
                return false;
            }
            try
            {
                DataTable dt = new DataTable();
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter("select CODE from Business", ONLINEConnString))
                {
                    sqlDBA.FillSchema(dt, SchemaType.Source);
                    sqlDBA.Fill(dt);
                }

                // Reaching the server is not enough: an empty Business table also counts as
                // offline.
                if (dt.Rows.Count == 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// True only if the query ran and returned a row for ID; a query error also returns false,
        /// so an unreachable server reads the same as a missing user.
        /// </summary>
        public static bool UserStillExists(long ID)
        {
            try
            {
                DataTable dt = new DataTable();
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter("select ID from Utente where ID = " + ID, ONLINEConnString))
                {
                    sqlDBA.FillSchema(dt, SchemaType.Source);
                    sqlDBA.Fill(dt);
                }
                if (dt.Rows.Count == 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }


        public static bool IsUserDisabled(long ID)
        {
            try
            {
                DataTable dt = new DataTable();
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter("select Disabilitato from Utente where ID = " + ID, ONLINEConnString))
                {
                    sqlDBA.FillSchema(dt, SchemaType.Source);
                    sqlDBA.Fill(dt);
                }
                // True only when a row exists and Disabilitato converts to true; a missing row, a
                // null value, false, or an exception all yield false.
                if (dt.Rows.Count == 0 || dt.Rows[0]["Disabilitato"] == DBNull.Value || !Convert.ToBoolean(dt.Rows[0]["Disabilitato"]))
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        
        //Metodi
        public DataTable GetTableData(string nomeTabella)
        {
            DataTable tableRet = new DataTable(nomeTabella);

            try
            {
                
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter("SELECT * FROM " + nomeTabella, myConnectionString))
                {
                    sqlDBA.FillSchema(tableRet, SchemaType.Source);
                    sqlDBA.Fill(tableRet);
                }
            }
            catch
            {
                // A new table replaces the one FillSchema may already have shaped, so the caller
                // never gets columns without rows from a half-finished load.
                tableRet = new DataTable(nomeTabella);
            }

            return tableRet;
        }
        
        /// <summary>
        /// Runs the given SELECT text as is against this instance's connection; unlike
        /// GetTableData, the result table has no name.
        /// </summary>
        public DataTable GetTableFromCmd(string cmd)
        {
            DataTable tableRet = new DataTable();

            try
            {
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter(cmd, myConnectionString))
                {
                    sqlDBA.FillSchema(tableRet, SchemaType.Source);
                    sqlDBA.Fill(tableRet);
                }
            }
            catch
            {
                tableRet = new DataTable();
            }

            return tableRet;
        }
        public DataTable GetRecords(string nomeTabella, string field_name, string value)
        {
            DataTable tableRet = new DataTable(nomeTabella);
            try
            {
                // Table and column names are placed into the text as given; only the compared
                // value travels as the @value parameter, with null sent as an empty string.
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter("SELECT * FROM " + nomeTabella + " WHERE " + field_name + " = @value", myConnectionString))
                {
                    sqlDBA.SelectCommand.Parameters.AddWithValue("@value", value ?? string.Empty);
                    sqlDBA.FillSchema(tableRet, SchemaType.Source);
                    sqlDBA.Fill(tableRet);
                }
            }
            catch (Exception ex)
            {
                 // Unlike the other helpers, this one shows the exception message to the user
                 // before returning the empty table.
                 MessageBox.Show(ex.Message);
                tableRet = new DataTable(nomeTabella);
            }
            
            return tableRet;
        }
        public DataTable GetValues(string nomeTabella, string column_name, string field_name, string value)
        {
            DataTable tableRet = new DataTable(nomeTabella);
            try
            {
                // Returns only column_name for rows where field_name equals value; DLL_Download
                // reads the first row's Scaricabile this way.
                using (SqlDataAdapter sqlDBA = new SqlDataAdapter("SELECT " + column_name + " FROM " + nomeTabella + " WHERE " + field_name + " = @value", myConnectionString))
                {
                    sqlDBA.SelectCommand.Parameters.AddWithValue("@value", value ?? string.Empty);
                    sqlDBA.FillSchema(tableRet, SchemaType.Source);
                    sqlDBA.Fill(tableRet);
                }
            }
            catch
            {
                tableRet = new DataTable(nomeTabella);
            }

            return tableRet;
        }

        public DataTable ExStoreProcedure(string proced_name, string name_param1, string value_param1)
        {
            DataTable dataTableRet = new DataTable();
            // Fill opens the closed connection itself and closes it again. Because the catch
            // swallows the error, the Close below is reached on success and on failure alike.
            SqlConnection conn = new SqlConnection(myConnectionString);
            try
            {
                SqlCommand sqlCMD = new SqlCommand(proced_name, conn);
                sqlCMD.CommandType = CommandType.StoredProcedure;
                sqlCMD.Parameters.Add(new SqlParameter(name_param1, value_param1));
                SqlDataAdapter sqlDA = new SqlDataAdapter(sqlCMD);
                sqlDA.Fill(dataTableRet);
            }
            catch 
            {
                dataTableRet = new DataTable();
            }
            conn.Close();
            return dataTableRet;
        }
        /// <summary>
        /// Same flow with a second string parameter; parameters are added in call order.
        /// </summary>
        public DataTable ExStoreProcedure(string proced_name, string name_param1, string value_param1, string name_param2, string value_param2)
        {
            DataTable dataTableRet = new DataTable();
            SqlConnection conn = new SqlConnection(myConnectionString);
            try
            {
                SqlCommand sqlCMD = new SqlCommand(proced_name, conn);
                sqlCMD.CommandType = CommandType.StoredProcedure;
                sqlCMD.Parameters.Add(new SqlParameter(name_param1, value_param1));
                sqlCMD.Parameters.Add(new SqlParameter(name_param2, value_param2));
                SqlDataAdapter sqlDA = new SqlDataAdapter(sqlCMD);
                sqlDA.Fill(dataTableRet);
            }
            catch 
            {
                dataTableRet = new DataTable();
            }
            conn.Close();
            return dataTableRet;
        }
        //uguale sopra ma value_param2 non e' una stringa
        public DataTable ExStoreProcedure(string proced_name, string name_param1, string value_param1, string name_param2, int value_param2)
        {
            DataTable dataTableRet = new DataTable();
            SqlConnection conn = new SqlConnection(myConnectionString);
            try
            {
                SqlCommand sqlCMD = new SqlCommand(proced_name, conn);
                sqlCMD.CommandType = CommandType.StoredProcedure;
                sqlCMD.Parameters.Add(new SqlParameter(name_param1, value_param1));
                // The int goes through the SqlParameter(string, object) overload, so the parameter
                // type is inferred from the boxed integer.
                sqlCMD.Parameters.Add(new SqlParameter(name_param2, value_param2));
                SqlDataAdapter sqlDA = new SqlDataAdapter(sqlCMD);
                sqlDA.Fill(dataTableRet);
            }
            catch 
            {
                dataTableRet = new DataTable();
            }
            conn.Close();
            return dataTableRet;
        }
    }

    #endregion

    #region DataBase Class
    #region DataNodeCatalog
    /// <summary>
    /// Plain data holder with public fields and shared separator values; nothing here builds or
    /// splits paths, and a new node starts as non-leaf.
    /// </summary>
    internal class DataNodeCatalog
    {
        public static char path_separator = ',';
        public static string path_text_separator = " | ";

        public int ID;
        public string path;
        public string path_text;
        public bool isLeaf;
        public string original;

        public DataNodeCatalog()
        {
            this.isLeaf = false;
        }
    }
    #endregion
    #endregion
}
