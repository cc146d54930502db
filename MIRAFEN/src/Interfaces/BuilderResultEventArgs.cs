/*
 * Event data that carries one result file name, fixed at construction and readable but never
 * settable afterwards.
 */
using System;

namespace MIRAFEN.Interfaces
{
    public class BuilderResultEventArgs : EventArgs
    {
        string _resultFileName;

        public string ResultFileName
        {
            get { return _resultFileName; }
        }

        public BuilderResultEventArgs(string resultFileName)
        {
            this._resultFileName = resultFileName;
        }
    }
}
