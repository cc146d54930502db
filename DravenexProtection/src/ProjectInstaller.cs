/*
 * Registers the license service with the installer. The service runs under the LocalSystem
 * account, starts automatically, and uses the same service name the service sets for itself.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Dravenex.Protection
{
	// Summary description for ProjectInstaller.

	[RunInstaller(true)]
	public class ProjectInstaller : Installer
	{
		private IContainer components;

		private ServiceProcessInstaller serviceProcessInstaller1;
		private ServiceInstaller serviceInstaller1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (null != components))
				components.Dispose();

			base.Dispose(disposing);
		}

		// Required method for Designer support - do not modify
		// the contents of this method with the code editor
		private void InitializeComponent()
		{
			this.serviceProcessInstaller1 = new ServiceProcessInstaller();
			this.serviceInstaller1 = new ServiceInstaller();

			// serviceProcessInstaller1
			this.serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
			this.serviceProcessInstaller1.Password = null;
			this.serviceProcessInstaller1.Username = null;

			// serviceInstaller1
			this.serviceInstaller1.ServiceName = "Dravenex License Service";
			this.serviceInstaller1.StartType = ServiceStartMode.Automatic;

			// ProjectInstaller
			this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller1, this.serviceInstaller1});
		}

		/// <summary>
		/// Builds the two installers before the installation tools read Installers.
		/// </summary>
		public ProjectInstaller()
		{
			InitializeComponent();
		}
	}
}
