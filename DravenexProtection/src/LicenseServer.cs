using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.ServiceProcess;
using System.Text;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;

namespace Dravenex.Protection
{
	// Summary description for LicenseServer
	public class LicenseServer : ServiceBase
	{
		// Constants
		const string LANLEVEX_RUNNING = "The Dravenex License Service entered the running state.";
		const string LANLEVEX_STOPPED = "The Dravenex License Service entered the stopped state.";
		const string LANLEVEX_START_ERR = "Unable to start Dravenex License Service.";
		const string LANLEVEX_LISTENING_ERR = "Unable to start listening {0} : {1}. {2}";
		const string LANLEVEX_ACCEPT_CLIENT_ERR = "Unable to accept TCP client.";
		const string LANLEVEX_GET_STREAM_ERR = "Unable to get network stream.";
		const string LANLEVEX_READ_PORT_ERR = "Unable to read data from {0} : {1}. {2}";
		const string LANLEVEX_GET_PORT_NUM_ERR = "Unable to get port number from INI file.";
		const string LANLEVEX_CRYPT_KEY_ERR = "Cryptographic key is invalid.";
		const string LANLEVEX_PARAM_ERR = "Required parameters weren't passed.";
		const string LANLEVEX_SEND_BACK_ERR = "Unable to send protection data back. {0}";

		// dimensions of our byte array
		const int DefaultSize = 1024;
		const string DefaultProgID = "TkxCnxBT.CnxBT";
		const int DefaultCryptKey = 37408;
		const string AppendLogKey = "/appendlog:";
		const string ClearLogKey = "/clearlog:";
		const string PathLogKey = "/logfilepath:";

		// specifies the EventLog
		EventLog eventLog;

		// holds bytes
		byte[] inputBuffer = new byte[DefaultSize];

		// signals that a client connection was accepted
		ManualResetEvent acceptDone;

		// specifies the main working thread
		Thread listenThread;

		// holds licence data
		LicenseData licenseData;

		// specifies Log
		static StreamWriter logWriter;

		// lock target when creating/clearing log file
		object logLock = new object();

		// Required designer variable
		private IContainer components = null;

		public LicenseServer()
		{
			// This call is required by the Component Designer.
			InitializeComponent();

			// Create the source, if it does not already exist
			if (!EventLog.SourceExists("DravenexLicenseServerLog"))
				EventLog.CreateEventSource("DravenexLicenseServerLog", "DravenexLicenseServerLog");

			eventLog = new EventLog();
			eventLog.Source = "DravenexLicenseServerLog";
			acceptDone = new ManualResetEvent(false);
			CreateLogFile(FileMode.Append);
		}

		protected override void OnStart(string[] args)
		{
			// instantiate our license data object
			licenseData = new LicenseData();

			// create our main listening thread
			listenThread = new Thread(new ThreadStart(ListenThread));
			listenThread.IsBackground = true;
			listenThread.Start();

			// record that our thread started
			eventLog.WriteEntry(LANLEVEX_RUNNING, EventLogEntryType.Information);
		}

		protected override void OnStop()
		{
			if (listenThread != null && listenThread.IsAlive)
				listenThread.Abort();

			// record the event in the event log
			eventLog.WriteEntry(LANLEVEX_STOPPED, EventLogEntryType.Information);
		}

		// the main running thread
		void ListenThread()
		{
			// get our Host address info
			IPHostEntry hostEntry = Dns.GetHostEntry(string.Empty);
			IPAddress ipAddress = null;

			// find IPv4 address
			foreach (IPAddress ip in hostEntry.AddressList)
				if (ip.AddressFamily == AddressFamily.InterNetwork)
					ipAddress = ip;

			// if there are no IPV4 addressses, throw an exception
			if (ipAddress == null)
				throw new SocketException((int) SocketError.AddressFamilyNotSupported);

			// Locate .ini file, it should be located in the same location
			// where executable file is located.
			string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string iniFilePath = Path.Combine(currentDirectory, "btwdata.ini");
			
			if (! File.Exists(iniFilePath))
				throw new FileNotFoundException(iniFilePath);

			// Read license server TCP port number from .ini file.
			StringBuilder retVal = new StringBuilder();
			NativeMethods.GetPrivateProfileString("License Server", "Port", string.Empty, retVal, 255, iniFilePath);

			// Convert port number from string to int. If it's invalid an exception will be thrown.
			int portNum = 0;

			if ((retVal.Length == 0) || (!Int32.TryParse(retVal.ToString(), out portNum)) || ((portNum < 0) || (portNum > 65535)))
				throw new ArgumentOutOfRangeException("TCP port number");

			// Create a server endpoint
			IPEndPoint serverEP = new IPEndPoint(ipAddress, portNum);

			// Create TCP listener socket
			Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

			// Bind listener socket to the server endpoint and make it passive.
			listener.Bind(serverEP);
			listener.Listen(1000);

			while (true)
			{
				// reset our signalling primitive
				acceptDone.Reset();

				// wait for a client connection
				listener.BeginAccept(new AsyncCallback(OnAccept), listener);

				// wait for the signalling primitive to be reset
				acceptDone.WaitOne();
			}
		}

		protected void OnAccept(IAsyncResult ar)
		{
			if (ar == null)
				return;

			Socket listener = (Socket) ar.AsyncState;

			Socket socket = listener.EndAccept(ar);
			socket.BeginReceive(inputBuffer, 0, inputBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), socket);

			// notify the main thread that a client was connected
			acceptDone.Set();
		}

		// called when we receive a request from the client.
		void OnReceive(IAsyncResult ar)
		{
			// get the socket state object
			Socket socket = ar.AsyncState as Socket;

			// Call EndReceive to return the number of return bytes.
			int receivedBytes;

			try
			{
				receivedBytes = socket.EndReceive(ar);
			}
			catch (SocketException)
			{
				receivedBytes = 0;
			}

			// If we were able to read something. Otherwise close down the connection.
			if (receivedBytes == 0)
			{
				socket.Close();
				return;
			}

			// Create string from inputBuffer.
			string request = Encoding.ASCII.GetString(inputBuffer, 0, receivedBytes);

			if (request.StartsWith(AppendLogKey))
			{
				// Format the line and append it to Log file.
				lock (logLock)
				{
					if (logWriter != null)
					{
						string formattedRec = String.Format("{0}\t{1}", DateTime.Now, request.Substring(AppendLogKey.Length));
						logWriter.WriteLine(formattedRec);
					}
				}

				// Read next request.
				socket.BeginReceive(inputBuffer, 0, inputBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), socket);
				return;
			}

			if (request.StartsWith(ClearLogKey))
			{
				// Close the logfile and open it again with FileMode.Create.
				lock (logLock)
				{
					if (logWriter != null)
						logWriter.Close();
					CreateLogFile(FileMode.Create);
				}

				// Read next request.
				socket.BeginReceive(inputBuffer, 0, inputBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), socket);
				return;
			}

			// Extract protection data from license server module and send it back to the client.
			byte[] outputBuffer;

			// Make sure only one thread at the time can access licenseData
			lock (licenseData)
			{
				if (!licenseData.IsInitialized)
				{
					try
					{
						licenseData.Initialize(DefaultProgID, DefaultCryptKey);
					}
					catch (Exception ex)
					{
						eventLog.WriteEntry(ex.Message, EventLogEntryType.Error);
					}
				}

				outputBuffer = Encoding.ASCII.GetBytes(licenseData.GetXmlLicenseData());
			}

			// Start sending protection data in asynchronous manner.
			socket.BeginSend(outputBuffer, 0, outputBuffer.Length, SocketFlags.None, new AsyncCallback(OnSend), socket);
		}

		// Called when we send some reply back to the client.
		void OnSend(IAsyncResult ar)
		{
			// get the socket state object and the reply string
			Socket socket = ar.AsyncState as Socket;

			// Call EndSend to return the number of bytes sent or -1 in case of error.
			socket.EndSend(ar);

			// We processed one request, read next from client.
			socket.BeginReceive(inputBuffer, 0, inputBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), socket);
		}

		void CreateLogFile(FileMode fileMode)
		{
			try
			{
				// Open the file that we want to write to
				string currentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string fullPath = Path.Combine(currentDirectory, "btw.log");
				FileStream logFile = File.Open(fullPath, fileMode, FileAccess.Write, FileShare.Read);

				// Wrap FileStream with StreamWriter
				logWriter = new StreamWriter(logFile, Encoding.ASCII);

				// Auto flush after each WriteLine
				logWriter.AutoFlush = true;
			}
			catch (Exception ex)
			{
				if (eventLog != null)
					eventLog.WriteEntry(ex.Message, EventLogEntryType.Error);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			if (disposing && logWriter != null)
			{
				logWriter.Close();
				logWriter = null;
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.ServiceName = "Dravenex License Service";
		}
	}
}
