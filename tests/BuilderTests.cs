/*
 * Runs the document builder against a copied CodeGenerator.exe. GeneratorFolder gives each builder
 * a private folder holding it, and SmallProject supplies a three-item document. The tests start
 * Build, Download or Emulation and wait on BuilderClosedEvent for the result file name. The
 * builder saves the document as <project>.obrenex in BuilderPath, and the generator writes
 * <project>.obrenex.result beside it.
 */
using System;
using System.IO;
using System.Threading;
using MIRAFEN;
using MIRAFEN.Interfaces;
using MIRAFEN.OBRENEX;
using Xunit;

public class BuilderTests
{
    // A folder of its own holding the CodeGenerator.exe stand-in, as BuilderPath wants it.
    internal static string GeneratorFolder()
    {
        // A unique folder per call keeps concurrent builds' project and result files apart.
        string folder = Path.Combine(Path.GetTempPath(), "mirafen-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CodeGenerator.exe"), Path.Combine(folder, "CodeGenerator.exe"));
        return folder;
    }

    static IIDEAMDoc SmallProject()
    {
        IIDEAMDoc doc = MIRAFENDocFactory.CreateObject();
        // The project, the screen and the button are the three items the generator counts, hence
        // Items=3.
        doc.CreateItem(MIRAFENItemTypes.IT_PROJECT, "Demo");
        IIDEAMItem screen = doc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sMain");
        doc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bOK", screen);
        return doc;
    }

    [Theory]
    [InlineData("build")]
    [InlineData("download")]
    [InlineData("emulation")]
    public void GeneratorRunsOnTheSavedProjectAndReportsItsResult(string mode)
    {
        IIDEAMDocBuilder builder = MIRAFENDocBuilderFactory.CreateObject();
        builder.BuilderPath = GeneratorFolder();
        builder.Doc = SmallProject();
        builder.ProjectName = "Demo";
        string result = null;
        ManualResetEvent closed = new ManualResetEvent(false);
        builder.BuilderClosedEvent += (sender, e) => { result = e.ResultFileName; closed.Set(); };

        if (mode == "build") builder.Build();
        else if (mode == "download") builder.Download();
        else builder.Emulation();

        // The builder runs in the background. The 60 s bound turns a missing event into a failure
        // rather than a hang.
        Assert.True(closed.WaitOne(60000));
        Assert.Equal(builder.BuilderPath + "\\Demo.obrenex.result", result);
        Assert.Equal("Mode=" + mode + "\r\nItems=3\r\n", File.ReadAllText(result));
        Assert.Equal(builder.Doc.ToString(), File.ReadAllText(builder.BuilderPath + "\\Demo.obrenex"));
    }

    [Fact]
    public void ASecondRunStartedBeforeTheFirstEndsReportsItsOwnResult()
    {
        IIDEAMDocBuilder builder = MIRAFENDocBuilderFactory.CreateObject();
        builder.BuilderPath = GeneratorFolder();
        builder.Doc = SmallProject();
        System.Collections.Generic.List<string> results = new System.Collections.Generic.List<string>();
        CountdownEvent closed = new CountdownEvent(2);
        // Events may arrive on other threads, so the list is locked and a countdown waits for
        // both.
        builder.BuilderClosedEvent += (sender, e) => { lock (results) results.Add(e.ResultFileName); closed.Signal(); };

        builder.ProjectName = "First";
        builder.Build();
        // ProjectName changes while the first run may still be going, yet each event names its own
        // result file.
        builder.ProjectName = "Second";
        builder.Emulation();

        Assert.True(closed.Wait(60000));
        // Sorting removes any dependence on which run ends first.
        results.Sort();
        Assert.Equal(new[] { builder.BuilderPath + "\\First.obrenex.result", builder.BuilderPath + "\\Second.obrenex.result" }, results);
        Assert.Equal("Mode=build\r\nItems=3\r\n", File.ReadAllText(results[0]));
    }

    [Fact]
    public void SaveAndLoadRefuseMissingDocumentPathOrGenerator()
    {
        IIDEAMDocBuilder builder = MIRAFENDocBuilderFactory.CreateObject();
        string folder = GeneratorFolder();
        string file = Path.Combine(folder, "x.obrenex");

        builder.BuilderPath = folder;
        // Save with no Doc, Load with an empty BuilderPath, and Save or Build with a folder that
        // does not exist all throw, and none of them writes the file.
        Assert.Throws<OBRENEXException>(() => builder.Save(file));
        builder.Doc = SmallProject();
        builder.BuilderPath = string.Empty;
        Assert.Throws<OBRENEXException>(() => builder.Load(file));
        builder.BuilderPath = Path.Combine(folder, "missing");
        Assert.Throws<OBRENEXException>(() => builder.Save(file));
        Assert.Throws<OBRENEXException>(() => builder.Build());
        Assert.False(File.Exists(file));

        builder.BuilderPath = folder;
        builder.Load(file);
        builder.Save(file);
        Assert.Equal(builder.Doc.ToString(), File.ReadAllText(file));
    }
}
