// STAND-IN for the portal's SOAP web service, which is another program and can't be had here.
// A small HttpListener server on 127.0.0.1 that answers the operations trayBlueADL2WEB calls,
// in the XML shapes of its proxy (src/WS/Service1.cs). Its data lives in the MariaDB database
// "Portal" (stubs/PortalService/portal.sql seeds it; read it after a sync with mysql).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using MySqlConnector;

class PortalService
{
	const string Ns = "http://203.0.113.10/passivewebservices/";
	const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

	static void Main()
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(ConfigurationManager.AppSettings["Prefix"]);
		listener.Start();
		Console.WriteLine("Portal stand-in listening on " + ConfigurationManager.AppSettings["Prefix"]);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			byte[] body;
			context.Response.ContentType = "text/xml; charset=utf-8";
			try
			{
				XmlDocument request = new XmlDocument();
				request.Load(context.Request.InputStream);
				XmlElement call = (XmlElement)request.GetElementsByTagName("Body", SoapNs)[0].FirstChild;
				Dictionary<string, string> rec = new Dictionary<string, string>();
				foreach (XmlNode field in call.GetElementsByTagName("rec", Ns)[0].ChildNodes)
					if (field is XmlElement) rec[field.LocalName] = field.InnerText;
				Console.WriteLine(call.LocalName + " " + Describe(rec));
				body = Envelope(call.LocalName, Answer(call.LocalName, rec));
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				context.Response.StatusCode = 500;
				body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs + "\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>"
					+ System.Security.SecurityElement.Escape(e.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
			}
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static string Describe(Dictionary<string, string> rec)
	{
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> field in rec)
			text.Append(field.Key).Append('=').Append(field.Value).Append("; ");
		return text.ToString();
	}

	/// <summary>Does the operation's work and returns what goes inside its Result element.</summary>
	static Action<XmlWriter> Answer(string operation, Dictionary<string, string> rec)
	{
		switch (operation)
		{
			case "Login":
				object clientID = Scalar("SELECT ClientID FROM Accounts WHERE UserName = @user AND Password = @pass", "@user", rec["user"], "@pass", rec["pass"]);
				return Text(clientID == null ? "0" : clientID.ToString());
			case "AddVehicle":
				if (Scalar("SELECT 1 FROM Vehicles WHERE BTSerial = @serial", "@serial", rec["BTSerial"]) != null)
					return Response(false, 2, "Vehicle already exists");
				Execute("INSERT INTO Vehicles (BTSerial, ClientID, Name) VALUES (@serial, @client, @name)", "@serial", rec["BTSerial"], "@client", rec["ClientID"], "@name", rec["Name"]);
				return Response(true, 0, null);
			case "PinCode":
				Execute("REPLACE INTO PinCodes (ClientID, Pin) VALUES (@client, @pin)", "@client", rec["ClientID"], "@pin", rec.ContainsKey("Pin") ? rec["Pin"] : "");
				return Response(true, 0, null);
			case "CheckVersion2":
				object latest = Scalar("SELECT CONCAT(Major, '.', Minor, '.', Revision) FROM LatestVersions WHERE AppName = @app AND (Major, Minor, Revision) > (@major, @minor, @revision)",
					"@app", rec["AppName"], "@major", rec["Major"], "@minor", rec["Minor"], "@revision", rec["Revision"]);
				if (latest != null)
					return Response(false, 1, "out of date (version " + latest + " is available)");
				return Response(true, 0, null);
			case "VehiclesNameChanged":
				DataSet ds = new DataSet();
				using (MySqlConnection connection = new MySqlConnection(ConnectionString))
				{
					MySqlCommand command = new MySqlCommand("SELECT BTSerial AS MAN, Name FROM Vehicles WHERE ClientID = @client AND NameChanged = 1", connection);
					command.Parameters.AddWithValue("@client", rec["ClientID"]);
					new MySqlDataAdapter(command).Fill(ds);
				}
				return delegate(XmlWriter w) { ds.WriteXmlSchema(w); ds.WriteXml(w, XmlWriteMode.DiffGram); };
			case "ConfirmVehicleNameChange":
				Execute("UPDATE Vehicles SET NameChanged = 0 WHERE BTSerial = @serial AND Name = @name", "@serial", rec["MAN"], "@name", rec["Name"]);
				return Text("true");
			case "Trip":
			case "KeyOnStart":
			case "PowerUp":
			case "BreadCrumb":
			case "GPSLost":
			case "GPSFound":
			case "AntennaFault":
			case "CustomEvent":
				if (Scalar("SELECT 1 FROM Vehicles WHERE BTSerial = @serial", "@serial", rec["deviceID"]) == null)
					return Response(false, 3, "Unknown device");
				string eventTime = rec.ContainsKey("StartTime") ? rec["StartTime"] : rec.ContainsKey("timeStamp") ? rec["timeStamp"] : "";
				if (operation == "Trip" && Scalar("SELECT 1 FROM Records WHERE Operation = 'Trip' AND DeviceID = @serial AND EventTime = @time", "@serial", rec["deviceID"], "@time", eventTime) != null)
					return Response(false, 2, "Duplicate trip");
				Execute("INSERT INTO Records (Operation, DeviceID, EventTime, Record) VALUES (@op, @serial, @time, @record)",
					"@op", operation, "@serial", rec["deviceID"], "@time", eventTime, "@record", Describe(rec));
				return Response(true, 0, null);
			default:
				throw new InvalidOperationException("Operation not served: " + operation);
		}
	}

	static Action<XmlWriter> Text(string value)
	{
		return delegate(XmlWriter w) { w.WriteString(value); };
	}

	static Action<XmlWriter> Response(bool success, int errorCode, string errorMessage)
	{
		return delegate(XmlWriter w)
		{
			w.WriteElementString("success", Ns, success ? "true" : "false");
			if (errorMessage != null) w.WriteElementString("errorMessage", Ns, errorMessage);
			w.WriteElementString("errorCode", Ns, errorCode.ToString());
		};
	}

	static byte[] Envelope(string operation, Action<XmlWriter> result)
	{
		MemoryStream stream = new MemoryStream();
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Encoding = new UTF8Encoding(false);
		using (XmlWriter w = XmlWriter.Create(stream, settings))
		{
			w.WriteStartElement("soap", "Envelope", SoapNs);
			w.WriteStartElement("Body", SoapNs);
			w.WriteStartElement(operation + "Response", Ns);
			w.WriteStartElement(operation + "Result", Ns);
			result(w);
			w.WriteEndDocument();
		}
		return stream.ToArray();
	}

	static string ConnectionString
	{
		get { return ConfigurationManager.ConnectionStrings["Portal"].ConnectionString; }
	}

	static MySqlCommand Command(MySqlConnection connection, string sql, object[] parameters)
	{
		MySqlCommand command = new MySqlCommand(sql, connection);
		for (int i = 0; i < parameters.Length; i += 2)
			command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
		connection.Open();
		return command;
	}

	static object Scalar(string sql, params object[] parameters)
	{
		using (MySqlConnection connection = new MySqlConnection(ConnectionString))
			return Command(connection, sql, parameters).ExecuteScalar();
	}

	static void Execute(string sql, params object[] parameters)
	{
		using (MySqlConnection connection = new MySqlConnection(ConnectionString))
			Command(connection, sql, parameters).ExecuteNonQuery();
	}
}
