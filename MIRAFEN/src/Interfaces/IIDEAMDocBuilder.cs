/*
 * Declares the builder contract: give it a document, a builder folder and a project name, then
 * save, build, download or emulate; BuilderClosedEvent reports when a run ends.
 */
using System;

namespace MIRAFEN.Interfaces
{
    public delegate void MIRAFENBuilderClosedHandler(Object sender, BuilderResultEventArgs e);
    
    public interface IIDEAMDocBuilder
    {
        String BuilderPath { get; set; }
        IIDEAMDoc Doc { get; set; }
        String ProjectName { get; set; }
        void Save(String obrenexFileName);
        void Load(String obrenexFileName);
        void Build();
        void Download();
        void Emulation();        
        event MIRAFENBuilderClosedHandler BuilderClosedEvent;
    }
}
