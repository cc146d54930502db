/*
 * Holds the settings of a COM-visible builder and opens its document engine when constructed. A
 * creation error is stored rather than thrown. Properties expose the form size, file names,
 * folders, demo mode and system name and path. Only the DownloadPath and ObrenexFolder setters
 * change what they receive: each adds a trailing backslash. The remaining fields are collections,
 * counters and a connection string; some start empty and some start null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
    /// <summary>
    /// Creación automática de procesos
    /// </summary>
    /// <version>1.0</version>
    /// <date>24-abr-2007</date>
    [Guid("C6659361-1625-4746-931C-36014B146679")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MIRAFEN.BTBuilder")]
    public partial class BTBuilder : IBTBuilder
    {
        #region Definición de Constantes

        #region Parámetros posición controles Ventanas
        /// <summary>
        /// Fixed spacing and size values for placing window controls; because they are constants,
        /// only the form width and height can be changed at run time.
        /// </summary>
        private const int ScreenIndentX = 5, CaptionIndentX = 3, CaptionIndentY = 2;
        private const int ControlIndentY = 8, ButtonHeight = 24, ButtonWidth = 90;
        private const int EditBoxHeight = 20, LabelHeight = 14, LabelWidth = 80;
        private const int ListButtonWidth = 34;
        #endregion
        #endregion

        #region Definición de Variables

        #region Atributos del Módulo
        private IIDEAMDoc mirafenDoc;
        private Exception lastException;
        /// <summary>
        /// The default form is 240 by 268; the properties store any new value without a range
        /// check, so zero or negative sizes are kept as given.
        /// </summary>
        private int btFormWidth = 240, btFormHeight = 268;
        #endregion

        #region Atributos principales del documento MIRAFEN
        /// <summary>
        /// Both folders default to the application base directory, which in the .NET Framework
        /// normally already ends in a backslash. Unlike ObrenexFolder, the MirafenPath setter adds no
        /// trailing separator.
        /// </summary>
        private string mirafenPath = AppDomain.CurrentDomain.BaseDirectory;
        private string resTableName = "strengls";
        private string impFileName = "btwimport", dataFileName = "BTDATA";
        /// <summary>
        /// The default download path begins and ends with a backslash; the DownloadPath setter only
        /// guarantees the trailing one.
        /// </summary>
        private string appFileName = "btw", downloadPath = "\\Temp\\";
        private string obrenexFolder = AppDomain.CurrentDomain.BaseDirectory;
        private bool demoMode = false;
        #endregion

        //variables para el manejo de los paquetes BTW
        SortedList<string, DataSet> btwSet = new SortedList<string, DataSet>();
        /// <summary>
        /// These collections are created with the object, so entries can be added without a null
        /// check; SortedList.Add throws on a duplicate key.
        /// </summary>
        SortedList<string, string[]> tableParams = new SortedList<string, string[]>();
        //otras variables
        SortedList<string, string> pdtPass;
        /// <summary>
        /// Unlike addVars and addParams, pdtPass and the ref lists start null and must be assigned
        /// before they are used.
        /// </summary>
        SortedList<string, DataRow[]> refLinks;
        SortedList<string, DataTable> refTables;
        SortedList<string, DataTable> refSchemas;
        SortedList<string, IIDEAMItem> refMirafenTables;
        SortedList<string, IIDEAMItem> addVars = new SortedList<string, IIDEAMItem>();
        SortedList<string, string> addParams = new SortedList<string, string>();
        /// <summary>
        /// Both counters start at zero with the object.
        /// </summary>
        int refCounter;
        int checkCounter;
        string sysName = "BACKTRACK";
        string sysPath;
        int varSerializeModeLink;
        int varTrueLink;
        int varFalseLink;
        string connectionString;
        #endregion

        #region Construccion del Modulo
        /// <summary>
        /// Opens the document engine at creation. Any failure is caught rather than thrown, so a
        /// COM client still gets an instance; in that case mirafenDoc stays null and the error is
        /// kept in lastException.
        /// </summary>
        public BTBuilder()
        {
            // Construction never throws, so any caller that uses mirafenDoc must first check it
            // for null.
            try
            {
                mirafenDoc = MIRAFENDocFactory.CreateObject();
            }
            catch (Exception pError)
            {
                // The error is kept so it can be inspected later instead of being lost.
                lastException = pError;
                mirafenDoc = null;
            }
        }
        #endregion

        #region Propiedades del Módulo Generador de Aplicaciones

        #region Posición de los controles
        public int BTFormWidth
        {
            get { return (this.btFormWidth); }
            set { this.btFormWidth = value; }
        }
        public int BTFormHeight
        {
            get { return (this.btFormHeight); }
            set { this.btFormHeight = value; }
        }
        #endregion

        #region Ubicación¡Carga de Archivos
        public string MirafenPath
        {
            get { return (this.mirafenPath); }
            set { this.mirafenPath = value; }
        }
        public string ResourceTableName
        {
            get { return (this.resTableName); }
            set { this.resTableName = value; }
        }
        public string ImportFileName
        {
            // There is no setter, so the import file name stays "btwimport" unless the field
            // itself is changed.
            get { return (this.impFileName); }
        }
        public string DataFileName
        {
            get { return (this.dataFileName); }
            set { this.dataFileName = value; }
        }
        public string AppFileName
        {
            get { return (this.appFileName); }
            set { this.appFileName = value; }
        }
        public string DownloadPath
        {
            get { return (this.downloadPath); }
            set
            {
                this.downloadPath = value;
                // For example, "D:\Temp" becomes "D:\Temp\". A null value is stored first, and
                // then EndsWith throws NullReferenceException, which leaves the field null.
                if (!downloadPath.EndsWith("\\")) downloadPath += "\\";
            }
        }
        public string ObrenexFolder
        {
            get { return (this.obrenexFolder); }
            set
            {
                this.obrenexFolder = value;
                // This follows the same rule as DownloadPath: "C:\Obrenex" is stored as
                // "C:\Obrenex\", and a value that already ends in a backslash is kept unchanged.
                if (!obrenexFolder.EndsWith("\\")) obrenexFolder += "\\";
            }
        }

        #endregion

        #region Generar aplicaciones
        public bool DemoMode
        {
            get { return (this.demoMode); }
            set { this.demoMode = value; }
        }
        /// <summary>
        /// The name defaults to "BACKTRACK" and is stored exactly as given.
        /// </summary>
        public string SysName
        {
            get { return (this.sysName); }
            set { this.sysName = value; }
        }
        /// <summary>
        /// sysPath has no initializer, so this returns null until a value is set.
        /// </summary>
        public string SysPath
        {
            get { return (this.sysPath); }
            set { this.sysPath = value; }
        }
        #endregion

        #endregion
    }
}
