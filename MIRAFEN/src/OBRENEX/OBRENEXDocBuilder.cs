using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
    /// <summary>
    /// Writes the project as a .obrenex text file and runs CodeGenerator.exe from BuilderPath on it, on
    /// a background thread.
    /// </summary>
    public class OBRENEXDocBuilder : IIDEAMDocBuilder
    {
        private const String BUILDER_NAME = "CodeGenerator.exe";
        private IIDEAMDoc _Doc;
        private String _BuilderPath;
        private String _BuilderFileName;
        private String _ProjectName;
        
        public event MIRAFENBuilderClosedHandler BuilderClosedEvent;

        public String ProjectName
        {
            get
            {
                return _ProjectName;
            }
            set
            {
                _ProjectName = value;
            }
        }
        public String BuilderPath 
        {
            get 
            {
                return _BuilderPath;
            }
            set
            {
                _BuilderPath = value;
                // Builds the executable path from the folder by adding a backslash, so BuilderPath
                // should not end with one.
                _BuilderFileName = String.Format("{0}\\{1}", value, BUILDER_NAME);    
            } 
        }
        public IIDEAMDoc Doc 
        { 
            get 
            {
                return _Doc;
            }
            set
            {
                _Doc = value;
            }
        }

        /// <summary>
        /// Throws OBRENEXException when no document is set, when no builder folder is set, or when the
        /// generator executable is missing.
        /// </summary>
        private void Check()
        {
            if (_Doc == null)
                throw new OBRENEXException("The source for builder not set!");
            if (String.IsNullOrEmpty(_BuilderPath))
                throw new OBRENEXException("The path for builder not set!");
            if (!File.Exists(_BuilderFileName))
                throw new OBRENEXException(String.Format("The builder {0} not found!", _BuilderFileName));
        }

        /// <summary>
        /// Overwrites the file with the document's text form.
        /// </summary>
        public void Save(String obrenexFileName)
        {
            try
            {
                Check();                
                using (TextWriter wr = new StreamWriter(obrenexFileName))
                {                    
                    wr.Write(_Doc.ToString());
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Only validates the builder settings; it reads nothing from the file.
        /// </summary>
        public void Load(String obrenexFileName)
        {
            try
            {
                Check();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Blocks until the generator exits, then raises BuilderClosedEvent with the result path.
        /// The event is raised on this worker thread, not on the caller's thread.
        /// </summary>
        private void WaitForExitBuilder(Process builderProcess, String resultFileName)
        {
            builderProcess.WaitForExit();
            if (BuilderClosedEvent != null)
                BuilderClosedEvent(this, new BuilderResultEventArgs(resultFileName));
            builderProcess.Dispose();
        }

        /// <summary>
        /// The project file goes next to the generator, for example "C:\Gen\Demo.obrenex", and the
        /// result goes to "C:\Gen\Demo.obrenex.result".
        /// </summary>
        private void RunBuilder(String paramName)
        {
            String obrenexFileName = String.Format("{0}\\{1}.obrenex", _BuilderPath, _ProjectName);
            Save(obrenexFileName);
            String resultFileName = String.Format("{0}.result", obrenexFileName);
            // An old result file is deleted before the run so that it cannot be taken for this
            // run's output.
            if (File.Exists(resultFileName))
                File.Delete(resultFileName);
            // The command line takes the form /mode "project file" /out "result file".
            Process builderProcess = Process.Start(_BuilderFileName, String.Format("/{0} \"{1}\" /out \"{2}\"", paramName, obrenexFileName, resultFileName));
            // Each run waits on its own process and result file, so a second run started before
            // the first has exited does not take over the first one's.
            Thread thr = new Thread(delegate() { WaitForExitBuilder(builderProcess, resultFileName); });
            thr.Start();
        }

        public void Build()
        {
            try
            {
                Check();
                RunBuilder("build");
            }
            catch 
            {
                throw;
            }
        }

        public void Download()
        {
            try
            {
                Check();
                RunBuilder("download");
            }
            catch
            {
                throw;
            }
        }

        public void Emulation()
        {
            try
            {
                Check();
                RunBuilder("emulation");
            }
            catch
            {
                throw;
            }
        }
    }
}
