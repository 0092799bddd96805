/*
 * Checks the uploader's sync, startup and data-access rules against a local database and a portal
 * database, each test first calling Data.Reset. Each test seeds rows with raw SQL, drives a
 * SystemTray through its constructor or Sync while Dialogs answers every message box with a fixed
 * result, then checks rows, dialog texts, log text or private fields read through Data.Field.
 * Tests that rename tables rename them back in finally, so later tests find the schema whole.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace trayBlueADL2WEB.Tests
{
	/// <summary>The rules and error paths that the jobs rest on.</summary>
	public class RuleTests
	{
		/// <summary>
		/// Shared prefix for seeding History: each appended value tuple must follow this column
		/// order, ending with StopIdle and EventValue.
		/// </summary>
		const string Columns = "INSERT INTO History (HistoryID, SerialNumber, EventType, StartDate, StartTime, StopDate, StopTime, StopIdle, EventValue) VALUES ";

		/// <summary>
		/// Runs one sync pass on a fresh tray that answers Yes, then disposes both, so repeated
		/// calls start from the same tray state.
		/// </summary>
		static void Sync()
		{
			using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
			using (SystemTray tray = new SystemTray())
			{
				tray.Sync(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void TripPassKeepsRefusedRowsAndDropsDuplicatesAndKeyOnStarts()
		{
			Data.Reset();
			// Client 1001 is set, rows 1 to 3 belong to BT-9 and 4 to 6 to BT-1001, and row 1 is
			// marked key-on-start only after the insert.
			Data.Local("UPDATE Settings SET ClientID = 1001; DELETE FROM History; INSERT INTO BTVehicles (BTSerialNumber, Name, OnWeb) VALUES ('BT-9', 'Unknown to the portal', 1);"
				+ Columns + "(1, 'BT-9', 'T', CURDATE(), '08:00', NULL, NULL, 1, 0), (2, 'BT-9', 'P', CURDATE(), '08:10', NULL, NULL, 0, 0),"
				+ " (3, 'BT-9', 'T', CURDATE(), '08:20', CURDATE(), '08:30', 0, 0), (4, 'BT-1001', 'T', CURDATE(), '09:00', CURDATE(), '09:30', 0, 0),"
				+ " (5, 'BT-1001', 'M', CURDATE(), '09:40', NULL, NULL, 0, 0), (6, 'BT-1001', 'C', CURDATE(), '09:50', NULL, NULL, 0, 1);"
				+ "UPDATE History SET KeyOnStartFlag = 1 WHERE HistoryID = 1");
			// This portal Trip matches row 4's device and start of today at 09:00, which makes row
			// 4 a duplicate.
			Data.Portal("INSERT INTO Records (Operation, DeviceID, EventTime, Record) VALUES ('Trip', 'BT-1001', CONCAT(CURDATE(), 'T09:00:00'), '')");

			// BT-9's refused key-on-start goes, its refused power-up stays, and its refused trip
			// stops the pass, so BT-1001's rows wait.
			Sync();
			// Only row 1 is deleted; every other row is left in place.
			Assert.Equal(new[] { "2", "3", "4", "5", "6" }, Data.Local("SELECT HistoryID FROM History ORDER BY 1"));
			// The count stays at the one seeded record, so nothing reached the portal.
			Assert.Equal(new[] { "1" }, Data.Portal("SELECT COUNT(*) FROM Records"));

			// Without the refused trip, BT-1001's duplicate trip is dropped and its event sent as 9;
			// the M row is never sent.
			Data.Local("UPDATE History SET CanUploadFlag = 0 WHERE HistoryID = 3");
			// Row 3 no longer has CanUploadFlag set, so this pass runs past it.
			Sync();
			// Rows 4 and 6 are gone once handled; row 3 is kept with its flag cleared and row 5 is
			// kept unsent.
			Assert.Equal(new[] { "2", "3", "5" }, Data.Local("SELECT HistoryID FROM History ORDER BY 1"));
			// The pattern pulls the number after eventType= from each record; the seeded Trip has
			// an empty record, so its second column is empty.
			Assert.Equal(new[] { "Trip|", "CustomEvent|9" }, Data.Portal("SELECT Operation, REGEXP_SUBSTR(Record, '(?<=eventType=)[0-9]+') FROM Records ORDER BY RecordID"));
		}

		[Fact]
		public void StartClampsTheIntervalAndAsksForALogin()
		{
			Data.Reset();
			// An interval of 0 is out of range, and startup raises it to 1 and writes it back.
			Data.Local("UPDATE Settings SET SyncInterval = 0");
			using (Dialogs dialogs = new Dialogs(DialogResult.No))
			using (SystemTray tray = new SystemTray())
			{
				Assert.Equal(new[] { "1" }, Data.Local("SELECT SyncInterval FROM Settings"));
				// One minute becomes 60000 milliseconds on the private timer.
				Assert.Equal(60000, ((Timer)Data.Field(tray, "timerPush")).Interval);
				Assert.Equal("SyncInterval is set to default of 1 minutes.", dialogs.Texts[0]);
				// With No as the answer, the login prompt is the second and last dialog.
				Assert.StartsWith("Client settings are not set.", dialogs.Texts[1]);
				Assert.Equal(2, dialogs.Texts.Count);
			}
		}

		[Fact]
		public void ADatabaseFailureStopsStartAndEachDataMethodReportsIt()
		{
			Data.Reset();
			// Renaming four tables makes every local query fail while the server still answers.
			Data.Local("RENAME TABLE Settings TO Settings_off, History TO History_off, BTVehicles TO BTVehicles_off, AppVersions TO AppVersions_off");
			try
			{
				using (Dialogs dialogs = new Dialogs(DialogResult.No))
				using (SystemTray tray = new SystemTray())
				{
					Assert.True((bool)Data.Field(tray, "flagAbortProgramStartup"));
					Assert.Equal(new[] { "Database Connection Error" + Environment.NewLine + "Exiting Program..." }, dialogs.Texts);
				}
				// With the tables missing, each method reports failure in its own way: -1, false,
				// null or an empty string, and GetNewVehicles throws.
				Assert.Equal(-1, Auth.GetSyncInterval());
				Assert.False(VehicleData.UpdateVehicleOnWeb("BT-1002"));
				Assert.False(VehicleData.UpdateLocalVehicleName("BT-1001", "x"));
				Assert.False(VehicleData.DeleteTripRecord(1));
				Assert.Null(VehicleData.GetTripData());
				Assert.Equal("", VehicleData.GetAppVersionAsString("Passive Uploader"));
				Assert.Equal("", VehicleData.GetPinCode());
				Assert.ThrowsAny<Exception>(() => VehicleData.GetNewVehicles());
			}
			finally
			{
				Data.Local("RENAME TABLE Settings_off TO Settings, History_off TO History, BTVehicles_off TO BTVehicles, AppVersions_off TO AppVersions");
			}
		}

		[Fact]
		public void AFailedSyncIsLoggedAndTheTimerRestarts()
		{
			Data.Reset();
			// Without BTVehicles, the sync fails after it has started.
			Data.Local("UPDATE Settings SET ClientID = 1001; RENAME TABLE BTVehicles TO BTVehicles_off");
			long before = Data.LogLength();
			try
			{
				using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
				using (SystemTray tray = new SystemTray())
				{
					tray.Sync(null, EventArgs.Empty);
					// The timer is enabled again after the failed pass.
					Assert.True(((Timer)Data.Field(tray, "timerPush")).Enabled);
				}
				Assert.Contains("Connection Failure. Sync aborted.", Data.LogSince(before));
				// All 14 rows that Reset seeds are still in History.
				Assert.Equal(14, Data.Local("SELECT HistoryID FROM History").Count);

				// A web call that fails during the trip pass is logged with its cause.
				Data.Local("RENAME TABLE BTVehicles_off TO BTVehicles");
				// Renaming Records makes the portal call fail during the trip pass.
				Data.Portal("RENAME TABLE Records TO Records_off");
				before = Data.LogLength();
				Sync();
				string log = Data.LogSince(before);
				Assert.Contains("Table 'Portal.Records' doesn't exist", log);
				Assert.Contains("Connection Failure. Sync aborted.", log);
			}
			finally
			{
				// IF EXISTS lets cleanup run whether or not the test reached its own rename back.
				Data.Local("RENAME TABLE IF EXISTS BTVehicles_off TO BTVehicles");
				Data.Portal("RENAME TABLE IF EXISTS Records_off TO Records");
			}
		}

		[Fact]
		public void VehicleDataAnswersFromTheDatabase()
		{
			Data.Reset();
			// Reset seeds BT-1002 and BT-1003 as the new vehicles.
			Assert.Equal(new[] { "BT-1002", "BT-1003" }, Array.ConvertAll(VehicleData.GetNewVehicles().Tables["Table"].Select(), r => (string)r["MAN"]));
			Assert.True(VehicleData.UpdateVehicleOnWeb("BT-1002"));
			// BT-1002 is now on the web, so only BT-1003 is returned.
			Assert.Equal(1, VehicleData.GetNewVehicles().Tables["Table"].Rows.Count);
			Assert.True(VehicleData.UpdateLocalVehicleName("BT-1001", "Renamed"));
			// No row has this serial, so the update reports false.
			Assert.False(VehicleData.UpdateLocalVehicleName("BT-404", "Renamed"));
			Assert.True(VehicleData.DeleteTripRecord(13));
			// Row 13 is already gone, so the second delete returns false.
			Assert.False(VehicleData.DeleteTripRecord(13));
			Assert.Equal("1.0.0", VehicleData.GetAppVersionAsString("Passive Downloader"));
			Assert.Equal("4321", VehicleData.GetPinCode());
		}

		[Fact]
		public void DaylightSavingStartsAndEndsWithTheClockChangeOfEachYear()
		{
			Data.Reset();
			// Vehicle 1 is UTC-5 with daylight saving: 07:00 UTC is 02:00 standard time, and the
			// change back comes at 06:00 UTC, 01:00 standard time.
			Assert.Equal(new DateTime(2008, 3, 9, 1, 59, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2008, 3, 9, 6, 59, 0)));
			// At 07:00 UTC local time jumps from 01:59 to 03:00.
			Assert.Equal(new DateTime(2008, 3, 9, 3, 0, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2008, 3, 9, 7, 0, 0)));
			Assert.Equal(new DateTime(2008, 11, 2, 1, 59, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2008, 11, 2, 5, 59, 0)));
			// At 06:00 UTC the clock falls back to 01:00, so the 01:00 hour occurs twice.
			Assert.Equal(new DateTime(2008, 11, 2, 1, 0, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2008, 11, 2, 6, 0, 0)));
			// After 2010, the second Sunday in March to the first Sunday in November.
			Assert.Equal(new DateTime(2026, 3, 8, 1, 59, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2026, 3, 8, 6, 59, 0)));
			// 8 March 2026 is the second Sunday of March and 1 November 2026 is the first Sunday
			// of November.
			Assert.Equal(new DateTime(2026, 3, 8, 3, 0, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2026, 3, 8, 7, 0, 0)));
			Assert.Equal(new DateTime(2026, 11, 1, 1, 59, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2026, 11, 1, 5, 59, 0)));
			Assert.Equal(new DateTime(2026, 11, 1, 1, 0, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2026, 11, 1, 6, 0, 0)));
			// A vehicle with no row is taken as UTC-5 with daylight saving.
			Assert.Equal(new DateTime(2007, 7, 1, 8, 0, 0), VehicleData.GetLocalTimeFromUTC(99, new DateTime(2007, 7, 1, 12, 0, 0)));
			// In year 5 the default vehicle gets plain UTC-5 with no shift and no exception.
			Assert.Equal(new DateTime(5, 7, 1, 7, 0, 0), VehicleData.GetLocalTimeFromUTC(99, new DateTime(5, 7, 1, 12, 0, 0)));
			// Vehicle 1 has no daylight-saving entry for 2004, so the lookup throws with this
			// message.
			Exception unknownYear = Assert.ThrowsAny<Exception>(() => VehicleData.GetLocalTimeFromUTC(1, new DateTime(2004, 7, 1, 12, 0, 0)));
			Assert.StartsWith("Year not found when checking DST.", unknownYear.Message);
		}
	}
}
