/*
 * Runs the license service as a background Mono process in a private folder and talks to it over
 * TCP. Service copies the files, writes the chosen port to btwdata.ini and starts the service
 * through mono-service, with a lock file holding its process id. It also points Mono's event log
 * at files in that folder, and Stop, Log and EventLog read back what the service did. The checks
 * wait with Until because the service acts after each request on its own time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// Each test starts the real service with mono-service in a folder of its own. The test run is
// inside a network namespace (see the README), where the host name resolves to 127.0.0.1.
public class ServiceTests
{
    sealed class Service : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "dravenex-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        string LockFile { get { return Path.Combine(Folder, "service.lock"); } }

        public Service()
        {
            Directory.CreateDirectory(Folder);
            foreach (string name in new[] { "DravenexProtection.exe", "TkxCnxBT.dll", "libkernel32.so" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(Folder, name));
            // Binding to port 0 lets the system pick a free port, which is released again so the
            // service can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            File.WriteAllText(Path.Combine(Folder, "btwdata.ini"), "[License Server]\nPort=" + Port + "\n");

            ProcessStartInfo start = new ProcessStartInfo("mono-service",
                string.Format("-l:{0} -d:{1} DravenexProtection.exe", LockFile, Folder));
            start.UseShellExecute = false;
            // Mono's local event log type writes entries as files under this folder, which
            // EventLog reads.
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(Folder, "events");
            // mono-service returns once the service is launched, so the service may not be
            // listening yet; Connect retries for that reason.
            Process.Start(start).WaitForExit();
        }

        public Socket Connect()
        {
            // Makes up to 301 attempts 100 ms apart, about 30 s, then rethrows the last
            // SocketException.
            for (int i = 0; ; i++)
            {
                try
                {
                    Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    socket.Connect(IPAddress.Loopback, Port);
                    return socket;
                }
                catch (SocketException)
                {
                    if (i == 300) throw;
                    Thread.Sleep(100);
                }
            }
        }

        public string EventLog()
        {
            string folder = Path.Combine(Folder, "events");
            StringBuilder text = new StringBuilder();
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, "*.log", SearchOption.AllDirectories))
                    text.Append(File.ReadAllText(file));
            return text.ToString();
        }

        public string Log()
        {
            // FileShare.ReadWrite lets the log be read while the service still has it open for
            // writing.
            using (FileStream f = new FileStream(Path.Combine(Folder, "btw.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(f).ReadToEnd();
        }

        public void Stop()
        {
            // SIGTERM goes to the process id in the lock file. The stop counts as finished once
            // the lock file vanishes, and with no lock file the wait passes at once.
            if (File.Exists(LockFile))
                Process.Start("kill", "-TERM " + File.ReadAllText(LockFile).Trim()).WaitForExit();
            Until(() => !File.Exists(LockFile));
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
        }
    }

    static void Until(Func<bool> condition)
    {
        // Polls for about 30 s, then asserts once more so a condition met during the last sleep
        // still passes.
        for (int i = 0; i < 300 && !condition(); i++)
            Thread.Sleep(100);
        Assert.True(condition());
    }

    static void Send(Socket socket, string request)
    {
        // Requests go as bare ASCII with no terminator. The tests wait for each request's effect
        // before sending the next on the same socket.
        socket.Send(Encoding.ASCII.GetBytes(request));
    }

    [Fact]
    public void AppendLogAddsLinesOnOneConnectionAndClearLogEmptiesTheLog()
    {
        using (Service service = new Service())
        using (Socket socket = service.Connect())
        {
            Send(socket, "/appendlog:first line");
            // Each appended line shows up in btw.log after a tab, and two appends give exactly two
            // lines.
            Until(() => service.Log().Contains("\tfirst line"));
            Send(socket, "/appendlog:second line");
            Until(() => service.Log().Contains("\tsecond line"));
            Assert.Equal(2, service.Log().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);

            // clearlog empties the file, and a later append starts over with no earlier lines.
            Send(socket, "/clearlog:");
            Until(() => service.Log() == string.Empty);
            Send(socket, "/appendlog:after clear");
            Until(() => service.Log().Contains("\tafter clear"));
            Assert.DoesNotContain("first line", service.Log());
        }
    }

    [Fact]
    public void LicenceRequestAnswersNoKeyDataAndTheStopIsLogged()
    {
        using (Service service = new Service())
        {
            using (Socket socket = service.Connect())
            {
                // The protection key cannot be initialized, so the dataset reports KeyStatus 0 and
                // OEM -1 while still listing MaxUsers and Addon.
                Send(socket, "data");
                byte[] buffer = new byte[8192];
                socket.ReceiveTimeout = 30000;
                string reply = Encoding.ASCII.GetString(buffer, 0, socket.Receive(buffer));
                Assert.StartsWith("<NewDataSet>", reply);
                Assert.Matches(@"<Name>KeyStatus</Name>\s*<Value>0</Value>", reply);
                Assert.Matches(@"<Name>OEM</Name>\s*<Value>-1</Value>", reply);
                Assert.Contains("<Name>MaxUsers</Name>", reply);
                Assert.Contains("<Name>Addon</Name>", reply);
            }
            // The socket is closed before these waits. The event log must hold both the running
            // state and the failed key start.
            Until(() => service.EventLog().Contains("Cannot initialize the protection key."));
            Assert.Contains("entered the running state", service.EventLog());

            service.Stop();
            Until(() => service.EventLog().Contains("The Dravenex License Service entered the stopped state."));
        }
    }

    [Fact]
    public void InstallUtilRunsTheProjectInstaller()
    {
        // installutil runs in a scratch folder that is deleted before the asserts, so a failure
        // leaves nothing behind. Its output must show that both installer hooks ran.
        string folder = Path.Combine(Path.GetTempPath(), "dravenex-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DravenexProtection.exe"), Path.Combine(folder, "DravenexProtection.exe"));
        ProcessStartInfo start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe DravenexProtection.exe");
        start.WorkingDirectory = folder;
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        Process installUtil = Process.Start(start);
        string output = installUtil.StandardOutput.ReadToEnd();
        installUtil.WaitForExit();
        Directory.Delete(folder, true);

        Assert.Equal(0, installUtil.ExitCode);
        Assert.Contains("OnAfterInstall", output);
        Assert.Contains("OnCommitted", output);
    }
}
