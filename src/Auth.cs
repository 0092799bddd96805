using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace trayBlueADL2WEB
{
    /// <summary>
    /// The client ID and the sync interval kept in the local database.
    /// </summary>
    public class Auth
    {
        /// <summary>
        /// The portal client this computer uploads for, or 0 while none is set.
        /// </summary>
        public static int GetClientID()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "spGetClientID";
            DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
            object clientID = db.ExecuteScalar(dbCommandWrapper);
            if (clientID == null || clientID == DBNull.Value)
            {
                return 0;
            }
            return Convert.ToInt32(clientID);
        }

        public static void SetClientID(int ClientID)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "spSetClientID";
            DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
            dbCommandWrapper.AddInParameter("@ClientID", DbType.Int32, ClientID);
            db.ExecuteNonQuery(dbCommandWrapper);
        }

        /// <summary>
        /// The sync interval in minutes, or -1 when the database can't be reached.
        /// </summary>
        public static int GetSyncInterval()
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "spGetSyncInterval";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                return Convert.ToInt32(db.ExecuteScalar(dbCommandWrapper));
            }
            catch
            {
                return -1;
            }
        }

        public static void SetSyncInterval(int SyncInterval)
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "spSetSyncInterval";
            DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
            dbCommandWrapper.AddInParameter("@SyncInterval", DbType.Int32, SyncInterval);
            db.ExecuteNonQuery(dbCommandWrapper);
        }
    }
}
