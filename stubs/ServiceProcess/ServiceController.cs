// STAND-IN for System.ServiceProcess.ServiceController, which talks to the Windows service
// control manager. Mono's own throws NotImplementedException as soon as ServiceName is set, in
// SystemTray's InitializeComponent. SystemTray only names the service, so this keeps the name
// and does nothing else. It is compiled into the program in place of System.ServiceProcess.
namespace System.ServiceProcess
{
	public class ServiceController : System.ComponentModel.Component
	{
		private string serviceName = "";

		public string ServiceName
		{
			get { return serviceName; }
			set { serviceName = value; }
		}
	}
}
