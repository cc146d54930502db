// Does the part of the callers that are not here: a project editor for 001 ("build") and the
// desktop program that drives BTBuilder for 002 ("obrenex").
using System;
using System.IO;
using System.Threading;
using MIRAFEN;
using MIRAFEN.Interfaces;

static class Example
{
    static int Main(string[] args)
    {
        // Trailing separators are trimmed because the builder joins its folders to file names with
        // a separator of its own, as the expected "\\Demo.obrenex.result" path in the builder
        // tests shows.
        string here = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        if (args.Length == 1 && args[0] == "build")
        {
            IIDEAMDoc doc = MIRAFENDocFactory.CreateObject();
            doc.CreateItem(MIRAFENItemTypes.IT_PROJECT, "Example");
            IIDEAMItem screen = doc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sMain");
            IIDEAMItem label = doc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cHello", screen);
            label["Data"] = "Hello";

            IIDEAMDocBuilder builder = MIRAFENDocBuilderFactory.CreateObject();
            builder.BuilderPath = here;
            builder.Doc = doc;
            builder.ProjectName = "Example";
            // Build returns before the generator finishes. The handler stores the result name and
            // sets the event, and the wait keeps result from being read while it is still null.
            ManualResetEvent closed = new ManualResetEvent(false);
            string result = null;
            builder.BuilderClosedEvent += (sender, e) => { result = e.ResultFileName; closed.Set(); };
            builder.Build();
            closed.WaitOne();
            Console.WriteLine(result);
            Console.Write(File.ReadAllText(result));
            return 0;
        }
        if (args.Length == 3 && args[0] == "obrenex")
        {
            MIRAFEN.OBRENEX.IBTBuilder bt = new MIRAFEN.OBRENEX.BTBuilder();
            bt.SysPath = args[1];
            bt.ObrenexFolder = args[2];
            bt.MirafenPath = here;
            bt.BTFormWidth = 240;
            bt.BTFormHeight = 320;
            bt.DemoMode = true;
            // Each database is a SQLite file in the data folder, filled in for {dbname}. "01,02"
            // picks the applications, and device code 3 comes back as the import project's
            // Platform.
            bt.CreateOBRENEX("Driver=SQLite3;Database=" + args[1] + "/{dbname}.db;", "01,02", 3, "Warehouse");
            // Prints where the two projects were written, using the names the builder reports.
            foreach (string name in new string[] { bt.ImportFileName, bt.AppFileName })
                Console.WriteLine(Path.Combine(args[2], name + ".obrenex"));
            return 0;
        }
        Console.Error.WriteLine("usage: Example.exe build | obrenex <data folder> <output folder>");
        return 1;
    }
}
