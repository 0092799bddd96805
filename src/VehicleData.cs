/*
 * Runs database commands through the Enterprise Library data block, each method creating the
 * default database, building a stored procedure or SQL text command, and executing it. The class
 * derives from Component only so the designer can host it; no method uses the components
 * container. GetLocalTimeFromUTC reads a vehicle's hour offset and daylight-saving flag, shifts
 * the UTC time by that offset, and asks isDST whether to add one more hour. The other methods
 * fetch new vehicles and trip history, update or delete records, and read single values. All of
 * them except GetNewVehicles turn any exception into false, null or an empty string rather than
 * letting it reach the caller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace trayBlueADL2WEB
{
    /// <summary>
    /// Summary description for VehicleData.
    /// </summary>
    public class VehicleData : System.ComponentModel.Component
    {
        /// <summary>
        /// Designer container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registering with the supplied container makes the container dispose this component along
        /// with its other members.
        /// </summary>
        public VehicleData(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        public VehicleData()
        {
            ///
            /// This call is required by the Windows.Forms Designer.
            ///
            InitializeComponent();
        }

        /// 
        /// Clean up any resources being used.
        /// 
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose call, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// 
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Shifts the UTC time by the vehicle's whole-hour offset, then adds one hour if the
        /// vehicle observes daylight saving and isDST accepts the shifted time. For example,
        /// 2008-07-01 15:00 UTC with offset -5 gives 10:00 standard time, and then 11:00 because
        /// July is inside the 2008 window. Because the offset is applied before the check, isDST
        /// sees local standard time and chooses its year from the local date.
        /// </summary>
        public static DateTime GetLocalTimeFromUTC(int vehicleID, DateTime utcTime)
        {
            // Return the localtime by determining the VEHICLES localtime UTC offset
            //and if the date is during the current DST (rough)

            //clone the sent time to work with
            DateTime localTime = new DateTime(utcTime.Ticks);

            // Get the adjustment offset.
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "spGetVehicleTimeZone";
            DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
			
            dbCommandWrapper.AddInParameter("@VehicleID", DbType.Int32, vehicleID);

            // The reader is opened outside the try block, so a failure while executing the
            // procedure reaches the caller instead of using the fallback values.
            IDataReader reader = db.ExecuteReader(dbCommandWrapper);
            int nOffset;
            bool usesDaylightSavings;
            try
            {
                if (reader.Read())
                {
                    // The first column must read as a 16-bit integer and the second as a boolean.
                    // Any exception while reading falls to the catch block below.
                    nOffset = reader.GetInt16(0);
                    usesDaylightSavings = reader.GetBoolean(1);
                }
                else
                {
                    // Both fallbacks use offset -5. A missing row keeps daylight saving on, but a
                    // read failure turns it off, so the two cases can differ by an hour in summer.
                    nOffset = -5;                        // Eastern time.
                    usesDaylightSavings = true;
                }
            }
            catch (Exception)
            {
                nOffset = -5;                        // Eastern time.
                usesDaylightSavings = false;
            }
            reader.Close();

            //set LocalTime offset (current or possible future issue)
            localTime = localTime.AddHours(nOffset); 
            //Adjust the offsetted LocalTime if during DST if causes issue for arrivals but usually not an issue
            if (usesDaylightSavings)                // Vehicles only!
            {
                // Runs only for vehicles flagged for daylight saving, so a fixed-offset vehicle
                // never triggers the year check or its exception.
                if (isDST(localTime))
                {
                    localTime = localTime.AddHours(1.0);
                }
            }
            return localTime;
        }

        protected static bool isDST(DateTime localStandardTime)
        {

            bool blnDST = false;
            DateTime dteDSTStart;
            DateTime dteDSTEnd;

            // Each year sets 2:00 start and end boundaries. The inclusive comparison is then
            // narrowed after the switch so that the final standard-time hour is excluded.
            switch (localStandardTime.Year)
            {
                case 2005:
                    dteDSTStart = new DateTime(2005, 4, 3, 2, 0, 0);
                    dteDSTEnd = new DateTime(2005, 10, 30, 2, 0, 0);
                    // Each boundary is 2:00 local time on the change date. The start is inclusive;
                    // the end is taken as standard time after the switch.
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                case 5:
                    //duplicated case as first. at some point Date fields were showing a year of 5
                    dteDSTStart = new DateTime(2005, 4, 3, 2, 0, 0);
                    dteDSTEnd = new DateTime(2005, 10, 30, 2, 0, 0);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                case 2006:
                    dteDSTStart = new DateTime(2006, 4, 2, 2, 0, 0);
                    dteDSTEnd = new DateTime(2006, 10, 29, 2, 0, 0);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                case 2007:
                    dteDSTStart = new DateTime(2007, 3, 11, 2, 0, 0);
                    dteDSTEnd = new DateTime(2007, 11, 4, 2, 0, 0);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                case 2008:
                    dteDSTStart = new DateTime(2008, 3, 9, 2, 0, 0);
                    dteDSTEnd = new DateTime(2008, 11, 2, 2, 0, 0);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                case 2009:
                    dteDSTStart = new DateTime(2009, 3, 8, 2, 0, 0);
                    dteDSTEnd = new DateTime(2009, 11, 1, 2, 0, 0);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                case 2010:
                    dteDSTStart = new DateTime(2010, 3, 14, 2, 0, 0);
                    dteDSTEnd = new DateTime(2010, 11, 7, 2, 0, 0);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
                default:
                    // Other years before 2011 are not known. They throw here, and GetLocalTimeFromUTC
                    // does not catch it, so the exception reaches its caller.
                    if (localStandardTime.Year < 2011)
                    {
                        throw new Exception("Year not found when checking DST. Code modifications may be required " + localStandardTime.ToLongDateString());
                    }
                    // After 2010, the second Sunday in March to the first Sunday in November.
                    dteDSTStart = new DateTime(localStandardTime.Year, 3, 8, 2, 0, 0);
                    // DayOfWeek counts from Sunday as zero, so this moves the 8th forward to the
                    // next Sunday, or leaves it if it already is one. In 2012, March 8 is a
                    // Thursday (4), so (7-4)%7 = 3 gives March 11, the second Sunday. The same
                    // step moves November 1, 2012 to November 4.
                    dteDSTStart = dteDSTStart.AddDays((7 - (int)dteDSTStart.DayOfWeek) % 7);
                    dteDSTEnd = new DateTime(localStandardTime.Year, 11, 1, 2, 0, 0);
                    dteDSTEnd = dteDSTEnd.AddDays((7 - (int)dteDSTEnd.DayOfWeek) % 7);
                    blnDST = (localStandardTime >= dteDSTStart && localStandardTime <= dteDSTEnd);
                    break;
            }
            // Daylight saving ends at 2:00 daylight time, which is 1:00 standard time.
            blnDST = blnDST && localStandardTime < dteDSTEnd.AddHours(-1.0);
            // The result is true for times from the start boundary up to, but not including, one
            // hour before the end boundary. In 2008, 01:30 standard time on November 2 falls after
            // 01:00 and returns false.
            return blnDST;
        }


        /// <summary>
        /// Has no catch block, so a database failure reaches the caller instead of returning null.
        /// </summary>
        public static DataSet GetNewVehicles()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = "pass_GetNewVehicles";
            DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
            
            DataSet ds = db.ExecuteDataSet(dbCommandWrapper);
            return ds;
        }

        /// <summary>
        /// Returns true whenever the procedure runs without throwing, whatever number of rows it
        /// affects, and returns false on any exception.
        /// </summary>
        public static bool UpdateVehicleOnWeb(string MAN)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "pass_UpdateVehicleOnWeb";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                dbCommandWrapper.AddInParameter("@BTSerial", DbType.String, MAN);

                db.ExecuteNonQuery(dbCommandWrapper);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool UpdateLocalVehicleName(string MAN, string Name)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "pass_UpdateLocalVehicleName";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                dbCommandWrapper.AddInParameter("@Name", DbType.String, Name);
                dbCommandWrapper.AddInParameter("@BTSerial", DbType.String, MAN);
                dbCommandWrapper.AddOutParameter("@Result", DbType.Boolean, 2);

                db.ExecuteNonQuery(dbCommandWrapper);
                
                // The output value is turned into text and parsed, so only "True" or "False" text
                // succeeds. A DBNull value becomes an empty string, Parse throws FormatException,
                // and the catch block returns false.
                if (System.Boolean.Parse(dbCommandWrapper.GetParameterValue("@Result").ToString()))
                {
                    return true;
                }
                else
                { 
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null if an exception is thrown before the data set is assigned.
        /// </summary>
        public static DataSet GetTripData()
        {
            DataSet ds = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "pass_GetTripData";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                ds = db.ExecuteDataSet(dbCommandWrapper);
                return ds;
            }
            catch
            {
                return ds;
            }
        }

        public static DataSet GetTripDataBatch()
        {
            DataSet ds = null;
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                // Selects at most 50 History rows that belong to vehicles with OnWeb = 1, started
                // less than 45 days ago, have CanUploadFlag = 1 and are not of event type 'M'.
                // Rows are ordered by serial number descending, then chronologically within each
                // serial, with HistoryID breaking ties.
                string sqlCommand = "SELECT top 50   History.*  FROM        History inner join BTVehicles on History.SerialNumber = BTVehicles.BTSerialNumber WHERE BTVehicles.OnWeb = 1  AND DATEDIFF(day,StartDate,GETDATE()) < 45 AND History.CanUploadFlag = 1 AND History.EventType <> 'M' ORDER BY History.SerialNumber DESC, History.StartDate ASC, History.StartTime ASC, History.HistoryID ASC";
                DBCommandWrapper dbCommandWrapper = db.GetSqlStringCommandWrapper(sqlCommand);
                ds = db.ExecuteDataSet(dbCommandWrapper);
                return ds;
            }
            catch
            {
                return ds;
            }
        }

        public static bool DeleteTripRecord(int HistoryID)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "pass_DeleteTripRecordByHistoryID";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                dbCommandWrapper.AddInParameter("@HistoryID", DbType.Int32, HistoryID);
                dbCommandWrapper.AddOutParameter("@Result", DbType.Boolean, 2);

                db.ExecuteNonQuery(dbCommandWrapper);

                if (System.Boolean.Parse(dbCommandWrapper.GetParameterValue("@Result").ToString()))
                {
                    return true;
                }
                else
                { 
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// If the procedure returns no rows, ExecuteScalar gives null and ToString throws. The
        /// catch block then returns an empty string, as it does for any other failure.
        /// </summary>
        public static string GetAppVersionAsString(string AppName)
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "spGetAppVersionAsString";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                dbCommandWrapper.AddInParameter("@AppName", DbType.String, AppName);
                object Version = db.ExecuteScalar(dbCommandWrapper);
                return Version.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Takes no parameters and returns the first column of the first row as text, or an empty
        /// string on any exception, including an empty result.
        /// </summary>
        public static string GetPinCode()
        {
            try
            {
                Database db = DatabaseFactory.CreateDatabase();
                string sqlCommand = "spGetPinCode";
                DBCommandWrapper dbCommandWrapper = db.GetStoredProcCommandWrapper(sqlCommand);
                object pinCode = db.ExecuteScalar(dbCommandWrapper);
                return pinCode.ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
