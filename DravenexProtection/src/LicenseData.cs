/*
 * Reads protection key data from a COM server and returns it as XML. Initialize creates the server
 * object by prog id on the local machine, gets an interface through its Key property and
 * GetInterface, and initializes that interface. GetXmlLicenseData then reads status, type and data
 * from the interface into a Name/Value table and serializes the data set. The interface is the
 * shared state: IsInitialized reports it, and it is dropped on any failure or after a read with
 * status 1, so Initialize must run again before the next real read.
 */
using System;
using System.Data;
using Microsoft.VisualBasic;

namespace Dravenex.Protection
{
	class LicenseData : IDisposable
	{
		const string CreateInstanceError = "Unable to create an instance of {0}. {1}";
		const string InvokeMemberError = "'{0}' member invocation error. {1}";
		const string InitializationError = "Cannot initialize the protection key.";
		
		object cnxSrv;
		object icnxSrv;
		DataSet cnxDataSet;
		bool disposed = false;

		public LicenseData()
		{
			DataTable cnxDataTable = new DataTable();
			cnxDataTable.Columns.Add("Name", typeof(string));
			cnxDataTable.Columns.Add("Value", typeof(string));
			cnxDataSet = new DataSet();
			cnxDataSet.Tables.Add(cnxDataTable);
		}

		public void Initialize(string progId, int cryptKey)
		{
			string errorMessage;

			// create instance of CnxBMS
			if (cnxSrv == null)
			{
				try
				{
					// Created only once; later calls to Initialize reuse it even after the
					// interface has been dropped.
					cnxSrv = Interaction.CreateObject(progId, "localhost");
				}
				catch (Exception ex)
				{
					errorMessage = string.Format(LicenseData.CreateInstanceError, progId, ex.Message);
					throw new Exception(errorMessage);
				}
			}

			// Updated before each call so the error message names the member that failed.
			string invokeMemberName = "Key";
			int result;

			// invoke members
			try
			{
				int key = (int) Interaction.CallByName(cnxSrv, invokeMemberName, CallType.Get);

				invokeMemberName = "GetInterface";
				// The second argument is the key masked by cryptKey, for example key 6 and
				// cryptKey 3 give 2.
				icnxSrv = Interaction.CallByName(cnxSrv, invokeMemberName, CallType.Method, key, key & cryptKey);

				invokeMemberName = "Initialize";
				Interaction.CallByName(icnxSrv, invokeMemberName, CallType.Method);
				result = (int) Interaction.CallByName(icnxSrv, invokeMemberName, CallType.Method);
			}
			catch (Exception ex)
			{
				icnxSrv = null;
				errorMessage = string.Format(LicenseData.InvokeMemberError, invokeMemberName, ex.Message);
				throw new Exception(errorMessage);
			}

			if (result != 1)
			{
				icnxSrv = null;
				throw new Exception(InitializationError);
			}
		}

		public string GetXmlLicenseData()
		{
			short keyType = 0;
			short keyStatus = 0;

			// Defaults used when no interface is held: -1 for numeric fields, an empty brand name,
			// and type and status 0.
			object[] keyData = new object[8] { -1, -1, string.Empty, -1, -1, -1, -1, -1};

			if (icnxSrv != null)
			{
				keyStatus = (short) Interaction.CallByName(icnxSrv, "keyStatus", CallType.Get);
				keyType = (short) Interaction.CallByName(icnxSrv, "keyType", CallType.Get);
				keyData = (object[]) Interaction.CallByName(icnxSrv, "keyData", CallType.Get);

				if (keyStatus == 1)
				{
					Interaction.CallByName(icnxSrv, "Close", CallType.Method);
					icnxSrv = null;
				}
			}

			DataRowCollection rows = cnxDataSet.Tables[0].Rows;
			rows.Clear();
			rows.Add("KeyType", keyType);
			rows.Add("KeyStatus", keyStatus);
			rows.Add("OEM", keyData[0]);
			rows.Add("Version", keyData[1]);
			rows.Add("BrandName", keyData[2]);
			rows.Add("Reference", keyData[3]);
			rows.Add("Language", keyData[4]);
			rows.Add("MaxDevices", keyData[5]);
			rows.Add("MaxUsers", keyData[6]);
			rows.Add("Addon", keyData[7]);

			return cnxDataSet.GetXml();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!disposed)
				disposed = true;
		}

		//Destructor
		~LicenseData()
		{
			if (icnxSrv != null)
			{
				try
				{
					Interaction.CallByName(icnxSrv, "Close", CallType.Method);
				}
				catch
				{
				}
			}

			this.Dispose(false);
		}

		public bool IsInitialized
		{
			get { return (icnxSrv != null); }
		}
	}
}
