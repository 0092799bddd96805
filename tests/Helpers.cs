using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace trayBlueADL2WEB.Tests
{
	/// <summary>The local database and the web-service stand-in's, read and reset through the mysql client.</summary>
	static class Data
	{
		/// <summary>
		/// Under Mono, the first web-service proxy swaps in System.Web's configuration, which in
		/// the test AppDomain (it has no entry assembly) finds none of the settings. Swapping it in
		/// now and back keeps the test assembly's App.config in force, as in the program.
		/// </summary>
		static Data()
		{
			FieldInfo system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
			object original = system.GetValue(null);
			new trayBlueADL2WEB.WS.Service1().Dispose();
			system.SetValue(null, original);
		}

		public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

		/// <summary>Puts both databases back as the seed files leave them.</summary>
		public static void Reset()
		{
			Query("BlueADL", "source " + Path.Combine(Root, "src/seed.sql"));
			Query("Portal", "source " + Path.Combine(Root, "stubs/PortalService/portal.sql"));
		}

		public static List<string> Local(string sql) { return Query("BlueADL", sql); }

		public static List<string> Portal(string sql) { return Query("Portal", sql); }

		static List<string> Query(string database, string sql)
		{
			ProcessStartInfo info = new ProcessStartInfo("mysql", database + " -N -B");
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			using (Process mysql = Process.Start(info))
			{
				mysql.StandardInput.WriteLine(sql);
				mysql.StandardInput.Close();
				List<string> rows = new List<string>();
				string line;
				while ((line = mysql.StandardOutput.ReadLine()) != null)
					rows.Add(line.Replace('\t', '|'));
				string error = mysql.StandardError.ReadToEnd();
				mysql.WaitForExit();
				if (mysql.ExitCode != 0)
					throw new InvalidOperationException(error);
				return rows;
			}
		}

		/// <summary>The log file's length now, so that LogSince reads only what comes after.</summary>
		public static long LogLength()
		{
			return File.Exists(LogFile.FileName) ? new FileInfo(LogFile.FileName).Length : 0;
		}

		public static string LogSince(long length)
		{
			return File.Exists(LogFile.FileName) ? File.ReadAllText(LogFile.FileName).Substring((int)length) : "";
		}

		public static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}
	}

	/// <summary>
	/// Answers every message box that opens on this thread while it lives, and keeps their texts.
	/// </summary>
	sealed class Dialogs : IDisposable
	{
		public readonly List<string> Texts = new List<string>();
		readonly Timer timer = new Timer();

		public Dialogs(DialogResult answer)
		{
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form[] forms = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
				foreach (Form form in forms)
				{
					if (form.GetType().Name != "MessageBoxForm" || form.DialogResult != DialogResult.None)
						continue;
					Texts.Add((string)Data.Field(form, "msgbox_text"));
					MessageBoxButtons buttons = (MessageBoxButtons)Data.Field(form, "msgbox_buttons");
					form.DialogResult = buttons == MessageBoxButtons.YesNo ? answer : DialogResult.OK;
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
