/*
 * Makes sure the event log source exists, then runs a LicenseServer as a Windows service. Any
 * exception from constructing or running the service is written to that event log as an error
 * instead of propagating.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace Dravenex.Protection
{
	static class LicenseServerMain
	{
		static void Main(string[] args)
		{
			// Create the event source if it doesn't exist
			if (! EventLog.SourceExists("DravenexLicenseServerLog"))
				EventLog.CreateEventSource("DravenexLicenseServerLog", "DravenexLicenseServerLog");

			EventLog eventLog = new EventLog();
			eventLog.Source = "DravenexLicenseServerLog";

			try
			{
				LicenseServer service = new LicenseServer();

				ServiceBase[] servicesToRun;

				servicesToRun = new ServiceBase[] { service };

				ServiceBase.Run(servicesToRun);
			}
			catch (Exception ex)
			{
				eventLog.WriteEntry(ex.Message, EventLogEntryType.Error);
			}
		}
	}
}
