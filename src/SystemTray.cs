/*
 * Runs a hidden tray form that regularly pushes locally stored vehicle and trip data to a web
 * service through the Service1 proxy. Main uses a named mutex to stop a second instance, builds
 * the form, and then either exits or runs the message loop, depending on whether the constructor
 * could read the sync interval. A sync starts from the timer's Tick or from the tray menu. It
 * stops the timer, rereads the interval and login, then adds new vehicles, uploads the pin, checks
 * versions, pulls name changes and sends queued trip events before restarting the timer. The
 * client ID, the interval and the proxy are fields shared by these steps, and each web step
 * replaces the proxy before using it. Most failures go to the log file; some are also shown in
 * blocking message boxes.
 */
namespace trayBlueADL2WEB
{
    using System;
    using System.Configuration;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.ServiceProcess;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using trayBlueADL2WEB.WS;

    /// <summary>
    /// The form itself is never seen: InitializeComponent makes it disabled, borderless, fully
    /// transparent and absent from the taskbar. The user reaches the program only through the tray
    /// icon and its context menu.
    /// </summary>
    public class SystemTray : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies the WebServiceURL and dLogFullRecord settings at the point of use.
        /// AppSettingsReader.GetValue throws when a key is missing, and the surrounding try blocks
        /// turn that into a logged failure.
        /// </summary>
        AppSettingsReader asr = new AppSettingsReader();
        /// <summary>
        /// Set again at the start of every SendTripData pass. It is true only when the setting's
        /// text is exactly "enabled".
        /// </summary>
        bool dLogFullRecord;
        /// <summary>
        /// Stays null until the first SetNewWSObject call. Each web step then replaces it with a
        /// fresh proxy, so a timeout set by one step does not carry into the next.
        /// </summary>
        Service1 ws = null;
        /// <summary>
        /// A constructor cannot return a status, so this flag tells Main that startup failed and
        /// the message loop must not run.
        /// </summary>
        bool flagAbortProgramStartup = false;
        private string ProgramName = "BRAVIBEX Passive Uploader";        
        /// <summary>
        /// StopTimer swaps this icon for icoSync while a sync runs, and StartTimer swaps it back.
        /// </summary>
        private Icon icoNormal = new Icon(typeof(SystemTray).Assembly.GetManifestResourceStream("trayBlueADL2WEB.app_icon.ico") );
        private Icon icoSync = new Icon(typeof(SystemTray).Assembly.GetManifestResourceStream("trayBlueADL2WEB.Sync.ico")) ;
        /// <summary>
        /// One instance is created up front, so every About menu click shows this same form object.
        /// </summary>
        About aboutForm = new About();//2.5
        /// <summary>
        /// Held in a static field so the mutex object stays referenced, and therefore owned, for as
        /// long as the process runs.
        /// </summary>
        private static Mutex s_Mutex;//2.2
        /// <summary>
        /// Zero means no login. AddNewVehicles, NameChanged and SendTripData each refuse to run
        /// while this is zero or below.
        /// </summary>
        int intClientID = 0;//1.0
        /// <summary>
        /// Minutes. The timer interval is this value times 60000 ms, so the default of 15 gives
        /// 900000 ms.
        /// </summary>
        int intSyncInterval = 15;//1.0
        /// <summary>
        /// Seconds. It is multiplied by 1000 for the proxy's millisecond Timeout, so 60 gives 60000
        /// ms. Only NameChanged and SendTripData apply it.
        /// </summary>
        int intWStimeout = 60;//2.1
        string NEWLINE = Environment.NewLine;//1.0
        private NotifyIcon WSNotifyIcon;
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceController sc;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread. A sync therefore runs synchronously
        /// on that thread and blocks the tray menu until it finishes.
        /// </summary>
        private System.Windows.Forms.Timer timerPush;
        LogFile log = new LogFile();

        /// <summary>
        /// Startup order matters. The interval must be read before the tray icon and timer are set
        /// up. On failure the constructor returns early, with no icon built and no timer started,
        /// and Main then exits. No sync runs at startup; the first one fires one full interval
        /// after the timer starts.
        /// </summary>
        public SystemTray()
        {
            InitializeComponent();

            #region timer config
            // Keeps the form hidden before Application.Run takes it over.
            Hide();

            // GetSyncInterval returns false only when Auth reports -1. Other errors while reading
            // fall back to a default and still return true.
            bool doUpdates = GetSyncInterval();//3.0
            if (!doUpdates)//3.0
            {
                AlertUser("Database Connection Error" + NEWLINE + "Exiting Program...");
                WriteToLog("Database Connection Error" + NEWLINE + "Exiting Program...");
                flagAbortProgramStartup = true;
                return;
            }
            // Replaces the NotifyIcon created in InitializeComponent with one that carries the
            // context menu. The designer's MouseMove and Click handlers stay on the first object
            // and are not attached to the new one.
            InitializeNotifyIcon();
            // Overrides the designer's 300000 ms. For example, an interval of 15 minutes gives 15
            // * 60000 = 900000 ms.
            timerPush.Interval = (intSyncInterval * 60000);
            #endregion

            // May open the Login form without blocking. The client ID read here stays 0 until
            // CheckLogin runs again at the next sync.
            CheckLogin();//1.0
            // Started only after the login check, so the first Tick cannot arrive while the
            // startup prompt is still being shown.
            timerPush.Start();
        }


        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for the dialogs and the
        /// tray icon.
        /// </summary>
        [STAThread]
        static void Main() 
        {

            //2.2
            s_Mutex = new Mutex(true, "BRAVIBEX Passive Uploader");
            // The constructor asks for initial ownership. In the first process that request
            // succeeds, and this zero-timeout wait succeeds again because a thread can re-acquire
            // a mutex it already holds. In a second process the mutex is held elsewhere, so the
            // wait returns false at once.
            if (s_Mutex.WaitOne(0, false))
            {                
                SystemTray stApp = new SystemTray();

                // Set by the constructor when the sync interval could not be read from the
                // database.
                if (stApp.flagAbortProgramStartup == true)
                {
                    // Ends the process with a non-zero code without ever entering the message
                    // loop.
                    Environment.Exit(-1);//3.0
                }
                else
                {
                    // Application.Run shows the form, but its designer settings keep it invisible.
                    // The loop ends when ExitControlForm closes the form.
                    Application.Run(stApp);
                }
            }
            else
            {
                // The second process informs the user and exits with -1. It never builds a form.
                MessageBox.Show("Another instance running", "BRAVIBEX Passive Uploader");
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Disposes the designer container, which holds the designer NotifyIcon and the timer, and
        /// then lets the base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region notifyicon
        //build the notify icon and its context menu, set the event handlers for the menu items
        private void InitializeNotifyIcon()
        {
            //build the Notify Icon
            WSNotifyIcon = new NotifyIcon();
            // The tooltip set here lasts until the first StopTimer or StartTimer call replaces it.
            WSNotifyIcon.Icon = icoNormal;
            WSNotifyIcon.Text = "BRAVIBEX Passive Uploader" + NEWLINE + "Right-Click to Configure";
            WSNotifyIcon.Visible = true;
            // Six entries. The entry whose text is "-" is drawn by Windows Forms as a separator
            // line between About and Exit.
            MenuItem[] menuItems = new MenuItem[6];

            menuItems[0] = new MenuItem("Login", new EventHandler(ShowLoginForm));//1.2
            menuItems[0].DefaultItem = true; // this affects display only, not behavior
            // The menu Sync goes through the Sync handler, which wraps SyncRoutine in a catch. The
            // timer path calls SyncRoutine directly.
            menuItems[1] = new MenuItem("Sync", new EventHandler(Sync));
            menuItems[2] = new MenuItem("Set Sync Interval", new EventHandler(ShowIntervalForm));//1.2
            menuItems[3] = new MenuItem("About", new EventHandler(ShowAboutForm));//2.5
            menuItems[4] = new MenuItem("-");
            // Exit asks for confirmation before closing.
            menuItems[5] = new MenuItem("Exit", new EventHandler(ExitControlForm));

            ContextMenu icContextMenu = new ContextMenu(menuItems);

            WSNotifyIcon.ContextMenu = icContextMenu;

        }

        /// <summary>
        /// Only a Yes answer closes. Closing the form ends Application.Run, and then Main returns.
        /// </summary>
        public void ExitControlForm(Object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show("If you close this tray application then you will no longer be uploading your data to tracker-portal.example." + NEWLINE + "Are you sure you want to close?", this.ProgramName, MessageBoxButtons.YesNo))
            {
                // Hidden first, so the tray icon does not stay behind after the process ends.
                WSNotifyIcon.Visible = false;
                // Mono ignores a close request to a disabled form, and this one is disabled in
                // InitializeComponent.
                Enabled = true;
                Close();
            }
        }
        #endregion

        //1.0
        private void CheckLogin()
        {
            // An exception from Auth is shown in full in a message box, and the client is then
            // treated as not logged in.
            try
            {
                intClientID = Auth.GetClientID();
            }
            catch (Exception e)
            {
                AlertUser(e.ToString());
                intClientID = 0;
            }

            // Zero covers both "no settings stored" and a failed read. Answering Yes only opens
            // the Login form. Nothing is uploaded for this client until a later CheckLogin picks
            // up the new ID.
            if (intClientID == 0)
            {                
                if (DialogResult.Yes == MessageBox.Show("Client settings are not set.  You will not be able to upload data until you set your tracker-portal.example login details." + NEWLINE + "Would you like to setup your login details now?", ProgramName, MessageBoxButtons.YesNo))
                {
                    Login loginForm = new Login();
                    loginForm.Show();   
                }
            }
            else
            {
                // Only a non-zero ID reaches this branch.
                WriteToLog("Client is logged in as ID " + intClientID);
            }
        }


        //3.0
        private bool GetSyncInterval()
        {
            // Auth returning -1 is the database-failure signal. It makes both the constructor and
            // SyncRoutine give up.
            try
            {
                intSyncInterval = Auth.GetSyncInterval();

                if (intSyncInterval == -1)
                {               
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any other read failure is shown to the user, and the default of 15 minutes is
                // used for this run.
                AlertUser(e.ToString());
                intSyncInterval = 15;                
            }


            // Values below 1, such as 0, are raised to 1 and written back through Auth. One minute
            // gives a 60000 ms timer. This call sits outside the try, so an exception from
            // SetSyncInterval reaches the caller.
            if (intSyncInterval < 1)
            {
                intSyncInterval = 1;
                Auth.SetSyncInterval(1);
                AlertUser("SyncInterval is set to default of " + intSyncInterval + " minutes.");
            }
            else
            {
                WriteToLog("SyncInterval is set to " + intSyncInterval + " minutes.");
            }

            return true;
        }   
    

        /// <summary>
        /// Builds a new proxy and points it at the configured URL. Its Timeout stays the proxy
        /// default unless the caller sets one afterward.
        /// </summary>
        private void SetNewWSObject()
        {
            ws = new trayBlueADL2WEB.WS.Service1();

            //2.1
            ws.Url = asr.GetValue("WebServiceURL", typeof(System.String)).ToString();
        }

        //2.5
        private bool CheckVersion()
        {
            // Reports uploader and downloader versions to the server and alerts the user for each
            // one the server flags. The local version string must have at least three
            // dot-separated integer parts; for example, "2.5.1" gives Major 2, Minor 5 and
            // Revision 1. Fewer parts or non-numeric text throw, the error is logged and false is
            // returned. SyncRoutine ignores that result.
            string localVersion;

            try
            {
                this.WriteToLog("***Check Versions***");

                CheckVersion2 checkVersion = new CheckVersion2();
                checkVersion.AppName = "Passive Uploader";
                localVersion = VehicleData.GetAppVersionAsString(checkVersion.AppName);
                // Only the first three parts are read. Any part after the third is ignored.
                string[] sVer = localVersion.Split('.');
                checkVersion.Major = int.Parse(sVer[0]);
                checkVersion.Minor = int.Parse(sVer[1]);
                checkVersion.Revision = int.Parse(sVer[2]);
                checkVersion.ClientID = this.intClientID;

                //build the webservice delegate
                this.SetNewWSObject();


                // An errorCode of 1 means the server reports this app as out of date. Its
                // errorMessage is placed into the alert text.
                GPSResponse resp = this.ws.CheckVersion2(checkVersion);
                if (resp.errorCode == 1)
                {
                    this.AlertUser(checkVersion.AppName + " is " + resp.errorMessage + ". Please download the new version from http://updates.example");
                }


                //CHECK DOWNLOADER


                checkVersion = new CheckVersion2();
                // The same proxy is reused for the second check. A failure here happens after the
                // uploader check has already been sent.
                checkVersion.AppName = "Passive Downloader";
                localVersion = VehicleData.GetAppVersionAsString(checkVersion.AppName);
                string[] sVer1 = localVersion.Split('.');
                checkVersion.Major = int.Parse(sVer1[0]);
                checkVersion.Minor = int.Parse(sVer1[1]);
                checkVersion.Revision = int.Parse(sVer1[2]);
                checkVersion.ClientID = this.intClientID;


                resp = this.ws.CheckVersion2(checkVersion);
                if (resp.errorCode == 1)
                {
                    this.AlertUser(checkVersion.AppName + " is " + resp.errorMessage + ". Please download the new version from http://updates.example");
                }

                return true;
            }
            catch (Exception e)
            {
                this.WriteToLog(e.ToString());                
                return false;
            }
        }

        //2.8
        private bool PinCode()
        {
           
            // The server's response is not examined, so true only means that reading the pin and
            // making the call raised no exception. SyncRoutine ignores the result.
            try
            {
                this.WriteToLog("***Upload PinCode***");
                PinCode upload = new PinCode();
                upload.Pin = VehicleData.GetPinCode();
                upload.ClientID = this.intClientID;    
            
                //build the webservice delegate
                this.SetNewWSObject();

                this.ws.PinCode(upload);
                return true;
            }
            catch (Exception e)
            {
                this.WriteToLog(e.ToString());                
                return false;
            }
        }

        //2.8
        private bool AddNewVehicles()
        {
            // Returns true, not false, so SyncRoutine treats a missing client ID as no reason to
            // abort. It carries on to the later steps, which each make the same check.
            if (this.intClientID <= 0)
            {
                AlertUser("Error: Can not add vehicles until ClientID is set");
                return true;
            }

            this.WriteToLog("***Adding New Vehicles***");

            // A null dataset or a missing "Table" table throws inside this try. The method then
            // returns false, and SyncRoutine calls NoInternet and skips all the remaining steps.
            try
            {
                GPSResponse response;
                int count = 0;
                string msg = "";


                //2.9
                DataSet dsNewVeh = VehicleData.GetNewVehicles();

                string MAN;
                string name;

                // Expects a table named "Table" with MAN and Name columns, one row per vehicle
                // waiting to be added.
                for (int i = 0; i < dsNewVeh.Tables["Table"].Rows.Count; i++)
                {
                    MAN = dsNewVeh.Tables["Table"].Rows[i]["MAN"].ToString();
                    name = dsNewVeh.Tables["Table"].Rows[i]["Name"].ToString();

                    // A throw while building or sending one vehicle ends the whole method with
                    // false. Vehicles processed before it stay marked as uploaded, and those after
                    // it wait for the next sync.
                    try
                    {
                        AddVehicle addVehicle = new AddVehicle();
                        addVehicle.ClientID = this.intClientID;
                        addVehicle.BTSerial = MAN; //MAN                                        

                        // An empty name falls back to the MAN value, so the web record always has
                        // a name.
                        if (name == "")
                        {
                            addVehicle.Name = addVehicle.BTSerial;
                        }
                        else
                        {
                            addVehicle.Name = name;//2.9				
                        }     

                        //build the webservice delegate
                        this.SetNewWSObject();

                        response = this.ws.AddVehicle(addVehicle);
                    }
                    catch (Exception e)
                    {
                        WriteToLog(e.ToString());                        
                        return false;
                    }

                    // A success or an errorCode of 2 both mark the vehicle locally through
                    // UpdateVehicleOnWeb. Any other outcome leaves it unmarked, logs a failure and
                    // lets the loop continue.
                    if (response.success == true)
                    {
                        count = count + 1;
                        //log
                        msg = "Added Vehicle Successfully: " + MAN;

                        //update LOCAL webupload = true and webstatus = error code
                        VehicleData.UpdateVehicleOnWeb(MAN);
                    }
                    else
                    {
                        //2.1 errorcode == 2 means vehicle already exists, so this was a re-attempted push
                        if (response.errorCode == 2)//exists already
                        {
                            msg = "Vehicle already on WEB: " + MAN;
                            //update LOCAL webupload = true and webstatus = error code
                            VehicleData.UpdateVehicleOnWeb(MAN);
                        }
                        else if (response.errorCode == 3)
                        {
                            //log
                            msg = "Failed to Add Vehicle: " + MAN;
                        }
                        else
                        {
                            //log
                            msg = "Failed to Add Vehicle: " + MAN;
                        }

                        
                    }

                    //2.1
                    this.WriteToLog(msg);
                }

                //2.9
                this.WriteToLog(count + " vehicles added to WEB");
                // True is returned even when some vehicles failed. Only a thrown exception returns
                // false.
                return true;
            }
            catch (Exception ex)
            {
                WriteToLog(ex.ToString());
                return false;
            }

        }

        //2.8
        private bool NameChanged() 
        {
            // Returns true for the same reason as in AddNewVehicles, although SyncRoutine does not
            // look at this result.
            if (this.intClientID <= 0)
            {
                AlertUser("Error: Can not check for name changes until ClientID is set");
                return true;
            }

            this.WriteToLog("***Check for Name Changes***");

            try
            {
                VehiclesNameChanged nameChanged = new VehiclesNameChanged();
                nameChanged.ClientID = this.intClientID;
                DataSet ds;

                //build the webservice delegate
                this.SetNewWSObject();
                // Applies the configured timeout; 60 seconds gives 60000 ms.
                ws.Timeout = intWStimeout * 1000;//2.4

                // The server returns the vehicles whose names changed, as MAN and Name pairs in a
                // table named "Table".
                ds = ws.VehiclesNameChanged(nameChanged);
                string MAN;
                string name;
                int count = 0;


                for (int i = 0; i < ds.Tables["Table"].Rows.Count; i++)
                {
                    MAN = ds.Tables["Table"].Rows[i]["MAN"].ToString();
                    name = ds.Tables["Table"].Rows[i]["Name"].ToString();

                    // The server is sent a confirmation only after the local update succeeds. A
                    // failed local update is logged and left unconfirmed.
                    if (VehicleData.UpdateLocalVehicleName(MAN, name) == true)
                    {
                        count = count + 1;
                        WriteToLog("Updated name for: " + MAN);
                        ConfirmVehicleNameChange confirm = new ConfirmVehicleNameChange();
                        confirm.MAN = MAN;
                        confirm.Name = name;

                        // The response is not checked. A throw here skips the remaining rows
                        // through the outer catch.
                        ws.ConfirmVehicleNameChange(confirm);


                    }
                    else
                    {
                        WriteToLog("Failed to update name for: " + MAN);
                    }
                }

                WriteToLog(count + " names updated");
                return true;
            }

            catch (Exception ex)
            {
                WriteToLog(ex.ToString());
                return false;
            }
        }

        //5.0
        private void SendTripData()
        {
            // Returns without any upload. SyncRoutine still goes on to log the end of the push and
            // restart the timer.
            if (this.intClientID <= 0)
            {
                AlertUser("Error: Can not send trip data until ClientID is set");
                return;
            }

            try
            {
                // Read on every pass, so the setting applies to the next sync without restarting
                // the program.
                if (this.asr.GetValue("dLogFullRecord", typeof(System.String)).ToString() == "enabled")
                {
                    this.dLogFullRecord = true;
                }
                else
                {
                    this.dLogFullRecord = false;
                }

                // A null dataset skips the whole send, including the begin and end log markers.
                DataSet ds = VehicleData.GetTripData();


                if (ds != null)
                {
                    DataTable Table = ds.Tables["Table"];
                    string SerialNumber;
                    string EventType;

                    // Declared outside the loop and set only in the custom-event branch, so each
                    // custom row assigns its own code before using it.
                    int EventCode = 0;
                    int historyID;

                    //2.1 trip variables
                    int MaximumSpeed;
                    Boolean eventState;

                    double dblDistance;
                    double dblLatitude;
                    double dblLongitude;
                    int InvalidIgnitionFlag = 0;
                    int FixFailureFlag = 0;
                    int SignalStrengthWarningFlag = 0;

                    //build the webservice delegate
                    this.SetNewWSObject();
                    // One proxy, with the configured timeout, serves every row in the pass.
                    ws.Timeout = intWStimeout * 1000;//2.4
                    this.WriteToLog("**Begin Trip Data***");

                    // Rows are sent in the order the dataset holds them. A successfully sent row
                    // is deleted locally by its HistoryID.
                    for (int i = 0; i < Table.Rows.Count; i++)
                    {
                        // The handler below catches only FormatException, such as bad number or
                        // date text, or bool text other than True or False. Every other exception
                        // leaves the loop.
                        try
                        {
                            GPSResponse resp;

                            // HistoryID, latitude and longitude are parsed for every row before the
                            // event type is looked at. A row of any type with an unparseable value
                            // is logged and left queued, and the pass goes on.
                            historyID = int.Parse(Table.Rows[i]["HistoryID"].ToString());

                            // Selects the branch below. T is a trip, P a power-up, R a breadcrumb,
                            // L a GPS loss, F a GPS fix, X an antenna fault, and A to E are custom
                            // events.
                            EventType = Table.Rows[i]["EventType"].ToString();

                            SerialNumber = Table.Rows[i]["SerialNumber"].ToString();
                            dblLatitude = double.Parse(Table.Rows[i]["Latitude"].ToString());
                            dblLongitude = double.Parse(Table.Rows[i]["Longitude"].ToString());


                            //Trip
                            switch (EventType)
                            {
                                case "T":
                                    // A key-on-start row is deleted whether the server accepts it
                                    // or not, so a rejected key-on-start is never sent again.
                                    if (bool.Parse(Table.Rows[i]["KeyOnStartFlag"].ToString()) == true)
                                    {
                                        //add trip
                                        KeyOnStartRecord kos = new KeyOnStartRecord();
                                        kos.deviceID = SerialNumber;
                                        // Converts minutes to seconds with rounding. For example,
                                        // 1.5 minutes becomes 90. Convert.ToInt32 rounds a half to
                                        // the nearest even number.
                                        kos.StopIdle = System.Convert.ToInt32((double.Parse(Table.Rows[i]["StopIdle"].ToString()) * 60));//2.7 fix, convert from minutes to seconds

                                        resp = ws.KeyOnStart(kos);
                                        if (resp.success == true)
                                        {
                                            WriteToLog("Added KOS for: " + SerialNumber);

                                            //2.7 need to mark is transferred somehow, this delete solves having to do that
                                            VehicleData.DeleteTripRecord(historyID);
                                        }
                                        else
                                        {
                                            WriteToLog("Failed to add KOS for: " + SerialNumber);

                                            //2.7 need to mark is transferred somehow, this delete solves having to do that
                                            VehicleData.DeleteTripRecord(historyID);
                                        }
                                    }
                                    else
                                    {

                                        //add trip
                                        DateTime d1 = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                        DateTime t1 = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                        // Joins the date part of StartDate with the time part of
                                        // StartTime. It formats and then reparses in the current
                                        // culture, so the result depends on that culture's formats
                                        // round-tripping.
                                        DateTime StartTime = DateTime.Parse(d1.ToShortDateString() + " " + t1.ToLongTimeString());//combine

                                        DateTime d2;

                                        // An empty or unparseable StopDate falls back to the start
                                        // date, and the bare catch swallows any error from that
                                        // parse.
                                        try
                                        {
                                            d2 = DateTime.Parse(Table.Rows[i]["StopDate"].ToString());
                                        }
                                        catch
                                        {
                                            d2 = d1;
                                        }

                                        DateTime t2 = DateTime.Parse(Table.Rows[i]["StopTime"].ToString());
                                        DateTime StopTime = DateTime.Parse(d2.ToShortDateString() + " " + t2.ToLongTimeString());//combine                                  
                                    

                                        //2.3 FIX from int to double back to int.
                                        MaximumSpeed = System.Convert.ToInt32(double.Parse(Table.Rows[i]["MaximumSpeed"].ToString()));

                                        dblDistance = double.Parse(Table.Rows[i]["Distance"].ToString());

                                        int intDistance = System.Convert.ToInt32(dblDistance);

                                        //3.0
                                        InvalidIgnitionFlag = System.Convert.ToInt32(bool.Parse(Table.Rows[i]["InvalidIgnitionFlag"].ToString()));
                                        FixFailureFlag = System.Convert.ToInt32(bool.Parse(Table.Rows[i]["FixFailureFlag"].ToString()));
                                        SignalStrengthWarningFlag = System.Convert.ToInt32(bool.Parse(Table.Rows[i]["SignalStrengthWarningFlag"].ToString()));

                                        TripRecord tr = new TripRecord();
                                        tr.deviceID = SerialNumber;
                                        tr.StartTime = StartTime;
                                        // Distance is sent as the unrounded double.
                                        tr.Distance = dblDistance;
                                        tr.latitude = dblLatitude;
                                        tr.longitude = dblLongitude;
                                        tr.maxSpeed = MaximumSpeed;
                                        tr.StopTime = StopTime;
                                        // A cast truncates rather than rounds. For example, 1.01
                                        // minutes gives 60.6 seconds, which becomes 60 here,
                                        // whereas the Convert.ToInt32 in the key-on-start branch
                                        // would give 61.
                                        tr.StopIdle = (int)(double.Parse(Table.Rows[i]["StopIdle"].ToString()) * 60);//2.7 convert to seconds instead of minutes
                                        tr.InvalidIgnitionFlag = InvalidIgnitionFlag;
                                        tr.SignalStrengthWarningFlag = SignalStrengthWarningFlag;
                                        tr.FixFailureFlag = FixFailureFlag;
                                    


                                        // When enabled, every trip row is logged field by field
                                        // before it is sent.
                                        if (dLogFullRecord == true)//2.2
                                        {
                                            this.WriteToLog("Serial: " + tr.deviceID.ToString() + Environment.NewLine +
                                                "Start: " + tr.StartTime.ToString() + Environment.NewLine +
                                                "Distance: " + tr.Distance.ToString() + Environment.NewLine +
                                                "Lat: " + tr.latitude.ToString() + Environment.NewLine +
                                                "Lon: " + tr.longitude.ToString() + Environment.NewLine +
                                                "Speed: " + tr.maxSpeed.ToString() + Environment.NewLine +
                                                "Stop: " + tr.StopTime.ToString() + Environment.NewLine +
                                                "Idle: " + tr.StopIdle.ToString() + Environment.NewLine +
                                                "InvalidIgnitionFlag: " + tr.InvalidIgnitionFlag.ToString() + Environment.NewLine +
                                                "SignalStrengthWarningFlag: " + tr.SignalStrengthWarningFlag.ToString() + Environment.NewLine +
                                                "FixFailureFlag: " + tr.FixFailureFlag.ToString() + Environment.NewLine




                                                );
                                        }


                                        // A success or an errorCode of 2 (duplicate) deletes the
                                        // row. Any other failure returns at once, leaving this row
                                        // and all later rows queued and skipping the end marker.
                                        // SyncRoutine then restarts the timer as usual.
                                        resp = ws.Trip(tr);
                                        if (resp.success == true)
                                        {
                                            //2.1 log stuff
                                            WriteToLog("Added trip for: " + SerialNumber + " >> " + StartTime.ToString());
                                            VehicleData.DeleteTripRecord(historyID);
                                        }
                                        else
                                        {
                                            if (resp.errorCode == 2) //duplicate
                                            {
                                                //2.1 log stuff
                                                WriteToLog("Duplicate trip record for: " + SerialNumber + " >> " + StartTime.ToString());
                                                VehicleData.DeleteTripRecord(historyID);
                                            }
                                            else
                                            {
                                                WriteToLog("Failed to add trip for: " + SerialNumber + " >> " + StartTime.ToString());
                                                return;//stop sending data
                                            }
                                        }
                                    }
                                    break;

                                //Power Up
                                case "P":
                                    // Power-up and the branches after it log a rejection and keep
                                    // the row for a later pass. Unlike a rejected trip, the loop
                                    // then moves on to the next row.
                                    DateTime dPower = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                    DateTime tPower = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                    DateTime dtPower = DateTime.Parse(dPower.ToShortDateString() + " " + tPower.ToLongTimeString());

                                    PowerUpRecord pwr = new PowerUpRecord();
                                    pwr.deviceID = SerialNumber;
                                    pwr.timeStamp = dtPower;
                                    pwr.latitude = dblLatitude;
                                    pwr.longitude = dblLongitude;

                                    resp = ws.PowerUp(pwr);
                                    if (resp.success == true)
                                    {
                                        WriteToLog("Added PowerUp for: " + SerialNumber + " >> " + dtPower.ToString());
                                        VehicleData.DeleteTripRecord(historyID);

                                    }
                                    else
                                    {
                                        WriteToLog("Failed to add PowerUp for: " + SerialNumber + " >> " + dtPower.ToString());
                                    }

                                    break;

                                //Breadcrumb
                                case "R":
                                    DateTime dBreadCrumb = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                    DateTime tBreadCrumb = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                    DateTime dtBreadCrumb = DateTime.Parse(dBreadCrumb.ToShortDateString() + " " + tBreadCrumb.ToLongTimeString());

                                    BreadCrumbRecord bc = new BreadCrumbRecord();
                                    bc.deviceID = SerialNumber;
                                    bc.timeStamp = dtBreadCrumb;
                                    bc.latitude = dblLatitude;
                                    bc.longitude = dblLongitude;
                                    // Heading must be integer text. A decimal value throws
                                    // FormatException, and the row stays queued.
                                    bc.heading = int.Parse(Table.Rows[i]["Heading"].ToString());
                                    // The breadcrumb's current speed is taken from the
                                    // MaximumSpeed column and rounded to the nearest integer.
                                    bc.currentSpeed = System.Convert.ToInt32(double.Parse(Table.Rows[i]["MaximumSpeed"].ToString()));


                                    resp = ws.BreadCrumb(bc);
                                    if (resp.success == true)
                                    {
                                        WriteToLog("Added Breadcrumb for: " + SerialNumber + " >> " + dtBreadCrumb.ToString());
                                        VehicleData.DeleteTripRecord(historyID);

                                    }
                                    else
                                    {
                                        WriteToLog("Failed to add Breadcrumb for: " + SerialNumber + " >> " + dtBreadCrumb.ToString());
                                    }

                                    break;

                                //GPS Lost
                                case "L"://update
                                    DateTime dGPSLost = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                    DateTime tGPSLost = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                    DateTime dtGPSLost = DateTime.Parse(dGPSLost.ToShortDateString() + " " + tGPSLost.ToLongTimeString());

                                    GPSLostRecord gp = new GPSLostRecord();
                                    gp.deviceID = SerialNumber;
                                    gp.timeStamp = dtGPSLost;
                                    gp.latitude = dblLatitude;
                                    gp.longitude = dblLongitude;

                                    // A rejected GPS-loss row is kept and retried on the next
                                    // pass.
                                    resp = ws.GPSLost(gp);
                                    if (resp.success == true)
                                    {
                                        WriteToLog("Added GPS Loss for: " + SerialNumber + " >> " + dtGPSLost.ToString());
                                        VehicleData.DeleteTripRecord(historyID);

                                    }
                                    else
                                    {
                                        WriteToLog("Failed to add GPS Loss for: " + SerialNumber + " >> " + dtGPSLost.ToString());
                                    }


                                    break;

                                //GPS Established
                                case "F":
                                    DateTime dGPSFound = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                    DateTime tGPSFound = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                    DateTime dtGPSFound = DateTime.Parse(dGPSFound.ToShortDateString() + " " + tGPSFound.ToLongTimeString());

                                    GPSFoundRecord gpsf = new GPSFoundRecord();
                                    gpsf.deviceID = SerialNumber;
                                    gpsf.timeStamp = dtGPSFound;
                                    gpsf.latitude = dblLatitude;
                                    gpsf.longitude = dblLongitude;

                                    // Handled in the same way as GPS loss, through the GPSFound
                                    // call.
                                    resp = ws.GPSFound(gpsf);
                                    if (resp.success == true)
                                    {
                                        WriteToLog("Added GPS Established for: " + SerialNumber + " >> " + dtGPSFound.ToString());
                                        VehicleData.DeleteTripRecord(historyID);

                                    }
                                    else
                                    {
                                        WriteToLog("Failed to add GPS Established for: " + SerialNumber + " >> " + dtGPSFound.ToString());
                                    }
                                    break;

                                //Antenna Fault
                                case "X":
                                    DateTime dAntenna = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                    DateTime tAntenna = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                    DateTime dtAntenna = DateTime.Parse(dAntenna.ToShortDateString() + " " + tAntenna.ToLongTimeString());

                                    AntennaFaultRecord af = new AntennaFaultRecord();
                                    af.deviceID = SerialNumber;
                                    af.timeStamp = dtAntenna;
                                    af.latitude = dblLatitude;
                                    af.longitude = dblLongitude;
                                    // EventValue holds bool text and becomes a flag of 0 or 1.
                                    af.Flag = System.Convert.ToInt32(bool.Parse(Table.Rows[i]["EventValue"].ToString()));


                                    resp = ws.AntennaFault(af);
                                    if (resp.success == true)
                                    {
                                        WriteToLog("Added Antenna Fault for: " + SerialNumber);
                                        VehicleData.DeleteTripRecord(historyID);

                                    }
                                    else
                                    {
                                        WriteToLog("Failed to add Antenna Fault for: " + SerialNumber);

                                    }
                                    break;

                                //CustomEvents begin here
                                case "A":
                                // The five custom event letters share one branch and differ only
                                // in the code sent.
                                case "B":
                                case "C":
                                case "D":
                                case "E":
                                
                                    // Maps the letters to server codes A 7, B 8, C 9, D 10 and E
                                    // 11. For example, a row of type "C" is sent with eventType 9.
                                    // This inner switch covers exactly the outer labels, so the
                                    // code is always set.
                                    switch (EventType)
                                    {
                                        case "A":
                                            EventCode = 7;
                                            break;
                                        case "B":
                                            EventCode = 8;
                                            break;

                                        case "C":
                                            EventCode = 9;
                                            break;

                                        case "D":
                                            EventCode = 10;
                                            break;

                                        case "E":
                                            EventCode = 11;
                                            break;

                                    }


                                    DateTime dCustomEvent = DateTime.Parse(Table.Rows[i]["StartDate"].ToString());
                                    DateTime tCustomEvent = DateTime.Parse(Table.Rows[i]["StartTime"].ToString());
                                    DateTime dtCustomEvent = DateTime.Parse(dCustomEvent.ToShortDateString() + " " + tCustomEvent.ToLongTimeString());

                                    // EventValue must read as true or false. Anything else throws
                                    // FormatException, and the row is kept.
                                    eventState = bool.Parse(Table.Rows[i]["EventValue"].ToString());

                                    CustomEventRecord cust = new CustomEventRecord();
                                    cust.deviceID = SerialNumber;
                                    cust.eventType = EventCode;
                                    cust.latitude = dblLatitude;
                                    cust.longitude = dblLongitude;
                                    cust.state = eventState;
                                    cust.timeStamp = dtCustomEvent;


                                    resp = ws.CustomEvent(cust);
                                    if (resp.success == true)
                                    {
                                        WriteToLog("Added Event for: " + SerialNumber + " >> " + dtCustomEvent.ToString());
                                        VehicleData.DeleteTripRecord(historyID);

                                    }
                                    else
                                    {
                                        WriteToLog("Failed to add Event for: " + SerialNumber + " >> " + dtCustomEvent.ToString());
                                    }

                                    break;

                                // Rows of any other type are neither sent nor deleted, so they
                                // stay in the local store.
                                default:
                                    {
                                    }
                                    break;
                            }
                        }
                        catch (FormatException e)
                        {
                            // A row with a value that can't be read stays queued, and the rows
                            // after it are still sent.
                            WriteToLog("Failed to read trip record " + Table.Rows[i]["HistoryID"].ToString() + ": " + e.ToString());
                        }
                    }// end for

                    // Logged only when the loop runs to the end without an early return or an
                    // exception.
                    this.WriteToLog("***End Trip Data***");

                } //end if ds null

              

            }//end try
            catch (Exception e)
            {
                // Any other exception in the pass, including failed web calls and missing config
                // keys, is logged and reported as a connection failure. Rows deleted before it
                // stay deleted.
                WriteToLog(e.ToString());
                // Restarts the timer and resets the icon. SyncRoutine then continues with its own
                // end log and timer start.
                NoInternet();
            }
        }

        //3.0
        private void SyncRoutine()
        {
            // Stopping the timer first matters because the message boxes below run a modal loop
            // that still dispatches timer ticks. Without it, a second sync could start inside the
            // first.
            StopTimer();

            // Rereads the interval at every sync. On a database error the timer restarts with the
            // previous interval and nothing is sent.
            bool doUpdates = GetSyncInterval();//3.0
            if (!doUpdates)
            {
                AlertUser("Database Connection Error");
                WriteToLog("Database Connection Error");
                StartTimer();
                return;
            }
            
            // The interval is set while the timer is stopped, and takes effect when StartTimer
            // runs it again. For example, 5 minutes gives 300000 ms.
            timerPush.Interval = (intSyncInterval * 60000);//3.1

            // Picks up an ID saved since the last sync. If it is still 0, the user is prompted
            // again.
            CheckLogin();//1.0

            WriteToLog("Start Push to Web");

            // Only this step's result can abort the sync. NoInternet restarts the timer before the
            // early return.
            if (!AddNewVehicles())//2.8
            {
                NoInternet();
                return;
            }

            // The results of these four steps are ignored, so each one runs whatever the step
            // before it returned.
            this.PinCode();//2.8
            this.CheckVersion();//2.5
            this.NameChanged();//2.8
            this.SendTripData();//5.0

            WriteToLog("End Push to Web");
            // Restarts the timer and stamps the tooltip with the time the sync finished.
            StartTimer();
        }

        //7.2
        private void NoInternet()
        {
            // Writes straight to the log file without a message box, so an unattended failed sync
            // does not wait on the user.
            this.log.WriteToFile("Connection Failure. Sync aborted. Check your internet connection. This may be a temporary timeout.  Will re-attempt on next scheduled sync.");

            //1.3
            StartTimer();

        }

        /// <summary>
        /// Paired with StartTimer. The sync icon and "in progress" tooltip show for as long as the
        /// timer is stopped.
        /// </summary>
        private void StopTimer()
        {
            timerPush.Stop();
            //1.1
            WSNotifyIcon.Text = this.ProgramName + this.NEWLINE + "Sync in progress.";
            WSNotifyIcon.Icon= icoSync;
        }
        private void StartTimer()
        {
            // Also runs after failed syncs, so "last sync" is the time the attempt ended, not the
            // time of the last success.
            timerPush.Start();
            //1.1
            WSNotifyIcon.Text = this.ProgramName + this.NEWLINE + "last sync: " + DateTime.Now.ToString();
            WSNotifyIcon.Icon = icoNormal;
        }

        //3.0
        private void AlertUser(string message)
        {
            // Blocks the UI thread until dismissed. A sync that raises an alert waits at this
            // point, with its timer stopped.
            MessageBox.Show(message, ProgramName);
        }

        //8.0
        private void WriteToLog(string message)
        {
            this.log.WriteToFile(message);
        }

        /// <summary>
        /// Raised by timerPush.Tick, with no exception handler here, unlike the Sync menu handler.
        /// </summary>
        void timerPush_Elapsed(System.Object sender, System.EventArgs e)
        {
            SyncRoutine();
        }

        //0.2 New Forms - 1.2
        public void Sync(Object sender, EventArgs e)
        {
            // An exception escaping SyncRoutine would leave the timer stopped. This catch reports
            // it and restarts the timer.
            try
            {
                SyncRoutine();
            }
            catch (Exception ex)
            {
                MessageBox.Show("sync terminated early, connection issues");
                WriteToLog("Push to Web ended with error:");
                WriteToLog(ex.ToString());
                StartTimer();
                
            }
        }

        //1.2
        public void ShowLoginForm(Object sender, EventArgs e)
        {
            // Each click opens a new, modeless Login form. Any ID it saves is read at the next
            // CheckLogin.
            Login loginForm = new Login();
            loginForm.Show();
        }

        //1.2
        public void ShowIntervalForm(Object sender, EventArgs e)
        {
            // timerPush.Interval changes only at the start of a sync, when GetSyncInterval is read
            // again, so a new value does not affect the countdown already running.
            SyncInterval intervalForm = new SyncInterval();
            intervalForm.Show();
        }

        //2.4
        public void ShowAboutForm(Object sender, EventArgs e)
        {
            // Shows the single form created with this object.
            this.aboutForm.Show();
        }

        #region Windows Designer
        /// <summary>
        /// Sets up the designer container, tray icon, service controller and timer, and applies the
        /// invisible-form settings. The 300000 ms interval set here is overridden in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WSNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.sc = new System.ServiceProcess.ServiceController();
            this.timerPush = new System.Windows.Forms.Timer(this.components);
            // 
            // WSNotifyIcon
            // 
            this.WSNotifyIcon.Text = "";
            this.WSNotifyIcon.Visible = true;
            this.WSNotifyIcon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseMove);
            this.WSNotifyIcon.Click += new System.EventHandler(this.NotifyIcon_MouseClick);
            // 
            // sc
            // 
            this.sc.ServiceName = "BlueADL2WEB";
            // 
            // timerPush
            // 
            this.timerPush.Interval = 300000;
            this.timerPush.Tick += new System.EventHandler(this.timerPush_Elapsed);
            // 
            // SystemTray
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(8, 8);
            this.ControlBox = false;
            this.Enabled = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemTray";
            this.Opacity = 0;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        }
        #endregion      

        /// <summary>
        /// Attached in InitializeComponent to the designer's NotifyIcon. It rewrites that icon's
        /// tooltip on every hover.
        /// </summary>
        private void NotifyIcon_MouseMove(object sender, MouseEventArgs e)
        {
            WSNotifyIcon.Text = this.timerPush.ToString() + " minutes until next sync.";
        }

        /// <summary>
        /// Does the same on a click, replacing the tooltip that StartTimer or StopTimer set.
        /// </summary>
        private void NotifyIcon_MouseClick(object sender, EventArgs e)
        {
            WSNotifyIcon.Text = this.timerPush.ToString() + " minutes until next sync.";
        }

    }
}
