using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace trayBlueADL2WEB.Tests
{
	/// <summary>One test for each job in JOBS.md, through the program's own code.</summary>
	public class JobTests
	{
		[Fact]
		public void StartPutsTheProgramUpWithTheStoredInterval()
		{
			Data.Reset();
			// ClientID 1001 and SyncInterval 7 give each of the two startup log lines a distinct
			// value to match.
			Data.Local("UPDATE Settings SET ClientID = 1001, SyncInterval = 7");
			long before = Data.LogLength();
			ProcessStartInfo info = new ProcessStartInfo("mono", "trayBlueADL2WEB.exe");
			info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			info.UseShellExecute = false;
			using (Process tray = Process.Start(info))
			{
				string log = "";
				// Polls every 100 ms for at most 300 rounds, about 30 seconds, and stops early
				// once the login line appears; on timeout the asserts below run on whatever log
				// was read so far.
				for (int i = 0; i < 300 && !log.Contains("Client is logged in as ID 1001"); i++)
				{
					Thread.Sleep(100);
					log = Data.LogSince(before);
				}
				// Whether the process is still up is read before Kill, so an early exit fails the
				// test, and Kill keeps the tray program from outliving it.
				bool running = !tray.HasExited;
				if (running)
					tray.Kill();
				Assert.Contains("SyncInterval is set to 7 minutes.", log);
				Assert.Contains("Client is logged in as ID 1001", log);
				Assert.True(running);
			}
		}

		[Fact]
		public void LoginStoresTheClientIDAndRefusesAWrongPassword()
		{
			Data.Reset();
			// Only YesNo boxes take the given answer; the login failure box is answered with OK
			// either way.
			using (Dialogs dialogs = new Dialogs(DialogResult.OK))
			{
				Login form = new Login();
				form.Show();
				form.Controls["txtUser"].Text = "demo";
				form.Controls["txtPass"].Text = "wrong";
				((Button)form.Controls["btnOK"]).PerformClick();
				// A wrong password leaves GetClientID at 0 and keeps the form open after exactly
				// one message.
				Assert.Equal(0, Auth.GetClientID());
				Assert.Equal(new[] { "Login failed. Check your user name and password." }, dialogs.Texts);

				form.Controls["txtPass"].Text = "demo";
				((Button)form.Controls["btnOK"]).PerformClick();
				Assert.Equal(1001, Auth.GetClientID());
				// A successful login closes the form, and closing a form opened with Show disposes
				// it.
				Assert.True(form.IsDisposed);
			}
		}

		[Fact]
		public void SyncSendsTheSeedToTheWebService()
		{
			Data.Reset();
			// A trip with no stop time can't be read: it stays, and the rows after it are still sent.
			Data.Local("UPDATE Settings SET ClientID = 1001; INSERT INTO History (HistoryID, SerialNumber, EventType, StartDate, StartTime) VALUES (15, 'BT-1002', 'T', CURDATE() - INTERVAL 1 DAY, '09:00')");
			long before = Data.LogLength();
			using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
			using (SystemTray tray = new SystemTray())
			{
				// Sync is called directly, so the test does not wait on the tray's timer.
				tray.Sync(null, EventArgs.Empty);
				string log = Data.LogSince(before);
				Assert.Contains("Failed to read trip record 15: System.FormatException", log);
				Assert.Contains("Added Vehicle Successfully: BT-1002", log);
				Assert.Contains("Vehicle already on WEB: BT-1003", log);
				Assert.Equal(new[] { "Passive Downloader is out of date (version 1.1.0 is available). Please download the new version from http://updates.example" }, dialogs.Texts);
				Assert.StartsWith("BRAVIBEX Passive Uploader" + Environment.NewLine + "last sync: ", ((NotifyIcon)Data.Field(tray, "WSNotifyIcon")).Text);
			}
			// History keeps row 13 and the unreadable trip 15; the other seeded rows are expected
			// to be gone after the sync.
			Assert.Equal(new[] { "13|M", "15|T" }, Data.Local("SELECT HistoryID, EventType FROM History ORDER BY 1"));
			Assert.Equal(new[] { "BT-1001|Truck One|1", "BT-1002||1", "BT-1003|Van 3|1" }, Data.Local("SELECT BTSerialNumber, Name, OnWeb FROM BTVehicles ORDER BY 1"));
			// BT-1002, whose local Name is empty, is expected on the portal under its serial, and
			// every NameChanged flag ends at 0.
			Assert.Equal(new[] { "BT-1001|Truck One|0", "BT-1002|BT-1002|0", "BT-1003|Van 3|0" }, Data.Portal("SELECT BTSerial, Name, NameChanged FROM Vehicles ORDER BY 1"));
			Assert.Equal(new[] { "1001|4321" }, Data.Portal("SELECT ClientID, Pin FROM PinCodes"));
			// Records come back in insert order, so this also fixes the order in which Sync sends
			// trips and events.
			Assert.Equal(new[] {
				"Trip|BT-1002", "Trip|BT-1001", "KeyOnStart|BT-1001", "PowerUp|BT-1001", "BreadCrumb|BT-1001", "GPSLost|BT-1001", "GPSFound|BT-1001",
				"AntennaFault|BT-1001", "CustomEvent|BT-1001", "CustomEvent|BT-1001", "CustomEvent|BT-1001", "CustomEvent|BT-1001", "CustomEvent|BT-1001" },
				Data.Portal("SELECT Operation, DeviceID FROM Records ORDER BY RecordID"));
		}

		[Fact]
		public void SyncIntervalFormStoresWhatTheNextSyncUses()
		{
			Data.Reset();
			Data.Local("UPDATE Settings SET ClientID = 1001");
			using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
			using (SystemTray tray = new SystemTray())
			{
				SyncInterval form = new SyncInterval();
				form.Show();
				// 15 is the interval the seed leaves after Reset.
				Assert.Equal("15", form.Controls["txtMinutes"].Text);
				form.Controls["txtMinutes"].Text = "5";
				((Button)form.Controls["btnSave"]).PerformClick();
				Assert.Equal(5, Auth.GetSyncInterval());

				tray.Sync(null, EventArgs.Empty);
				// The next sync sets timerPush from the stored minutes: 5 × 60000 = 300000 ms.
				Assert.Equal(5 * 60000, ((System.Windows.Forms.Timer)Data.Field(tray, "timerPush")).Interval);
			}
		}

		[Fact]
		public void AboutShowsItsVersionAndIconAndCloseHidesIt()
		{
			using (About about = new About())
			{
				about.Show();
				Assert.Equal("1.2.2", about.Controls["lblAppVersion"].Text);
				Assert.Equal(Color.FromArgb(0x20, 0x60, 0xB0).ToArgb(), about.Icon.ToBitmap().GetPixel(8, 8).ToArgb());
				((Button)about.Controls["btnClose"]).PerformClick();
				// The Close button hides the form without disposing it.
				Assert.False(about.Visible);
				Assert.False(about.IsDisposed);
			}
		}

		[Fact]
		public void ExitAsksThenHidesTheIconAndClosesTheProgram()
		{
			Data.Reset();
			Data.Local("UPDATE Settings SET ClientID = 1001");
			using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
			using (SystemTray tray = new SystemTray())
			{
				tray.Show();
				// Dialogs answers Yes to the exit question, after which the icon must be hidden
				// and the form disposed.
				tray.ExitControlForm(null, EventArgs.Empty);
				Assert.StartsWith("If you close this tray application", dialogs.Texts[0]);
				Assert.False(((NotifyIcon)Data.Field(tray, "WSNotifyIcon")).Visible);
				Assert.True(tray.IsDisposed);
			}
		}

		[Fact]
		public void LogFileAppendsEachMessageWithItsTime()
		{
			// The GUID makes the line unique, so the file's last line can be tied to this call.
			string message = "log test " + Guid.NewGuid();
			new LogFile().WriteToFile(message);
			string[] lines = File.ReadAllLines(LogFile.FileName);
			string last = lines[lines.Length - 1];
			Assert.EndsWith(" " + message, last);
			// The prefix is the line minus the message and its separating space; DateTime.Parse
			// throwing on it is the failure.
			DateTime.Parse(last.Substring(0, last.Length - message.Length - 1));
		}

		[Fact]
		public void LocalTimeFromUTCUsesTheVehiclesOffsetAndDaylightSaving()
		{
			Data.Reset();
			DateTime utc = new DateTime(2008, 7, 1, 12, 0, 0);
			// The same 12:00 UTC gives 08:00 for vehicle 1 and 06:00 for vehicle 2, so the two
			// vehicles carry different offsets.
			Assert.Equal(new DateTime(2008, 7, 1, 8, 0, 0), VehicleData.GetLocalTimeFromUTC(1, utc));
			Assert.Equal(new DateTime(2008, 7, 1, 6, 0, 0), VehicleData.GetLocalTimeFromUTC(2, utc));
			// A later year gives the same four-hour difference for vehicle 1.
			Assert.Equal(new DateTime(2026, 7, 1, 8, 0, 0), VehicleData.GetLocalTimeFromUTC(1, new DateTime(2026, 7, 1, 12, 0, 0)));
		}

		[Fact]
		public void TripDataBatchReturnsNullOnMariaDB()
		{
			Data.Reset();
			Assert.Null(VehicleData.GetTripDataBatch());
		}
	}
}
