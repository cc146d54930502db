using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using MIRAFEN.OBRENEX;
using Xunit;

// CreateOBRENEX on the example's sample data (example/data/*.sql), made into SQLite files and
// read over ODBC as the desktop caller would, then changed per test through ODBC.
public class BTBuilderTests : IDisposable
{
    // A written .obrenex project: each item's properties, by name and by number.
    class Project
    {
        public readonly List<Dictionary<string, string>> Items = new List<Dictionary<string, string>>();
        public readonly Dictionary<string, int> Numbers = new Dictionary<string, int>();

        public Project(string file)
        {
            // Splitting on the "[n]" header lines leaves the text before the first header in
            // sections[0], which is why the loop starts at 1.
            string[] sections = Regex.Split(File.ReadAllText(file), @"^\[\d+\]\r\n", RegexOptions.Multiline);
            for (int i = 1; i < sections.Length; i++)
            {
                Dictionary<string, string> item = new Dictionary<string, string>();
                // Only the first "=" separates name from value, so a value may itself contain "=".
                foreach (string line in sections[i].Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    item[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                // The item's position in Items is taken as its number, which holds while sections
                // come as 0, 1, 2 and so on in order. A repeated Name keeps the later position.
                Numbers[item["Name"]] = Items.Count;
                Items.Add(item);
            }
        }

        public Dictionary<string, string> this[string name] { get { return Items[Numbers[name]]; } }
        /// <summary>
        /// Returns the number as text, the form in which properties such as OnStart, OnPress and
        /// Parameters refer to other items.
        /// </summary>
        public string Link(string name) { return Numbers[name].ToString(); }
        public bool Has(string name) { return Numbers.ContainsKey(name); }
    }

    readonly string data = Path.Combine(Path.GetTempPath(), "btdata-" + Guid.NewGuid().ToString("N"));
    readonly string output = Path.Combine(Path.GetTempPath(), "btout-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Each instance gets its own copy of the generator, which Dispose deletes along with the data
    /// and output folders.
    /// </summary>
    readonly string generator = BuilderTests.GeneratorFolder();
    Project import, app;

    public BTBuilderTests()
    {
        Directory.CreateDirectory(data);
        Directory.CreateDirectory(output);
        foreach (string sql in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "*.sql"))
        {
            // sqlite3 creates <script name>.db and runs the script from standard input. Closing
            // the input ends the script so WaitForExit returns, and a non-zero exit fails the test
            // before any builder runs.
            ProcessStartInfo start = new ProcessStartInfo("sqlite3", Path.Combine(data, Path.GetFileNameWithoutExtension(sql) + ".db"));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            Process sqlite = Process.Start(start);
            sqlite.StandardInput.Write(File.ReadAllText(sql));
            sqlite.StandardInput.Close();
            sqlite.WaitForExit();
            Assert.Equal(0, sqlite.ExitCode);
        }
    }

    public void Dispose()
    {
        Directory.Delete(data, true);
        Directory.Delete(output, true);
        Directory.Delete(generator, true);
    }

    void Change(string db, string sql, params object[] values)
    {
        // A new connection per change means the edit is finished before the builder opens the same
        // file.
        using (OdbcConnection conn = new OdbcConnection("Driver=SQLite3;Database=" + Path.Combine(data, db + ".db") + ";"))
        {
            conn.Open();
            OdbcCommand cmd = new OdbcCommand(sql, conn);
            // ODBC binds "?" markers by position, so the values must come in the order the markers
            // appear.
            foreach (object value in values)
                cmd.Parameters.AddWithValue("?", value);
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// mirafenPath defaults to the generator folder. The failure test passes the data folder
    /// instead.
    /// </summary>
    void Create(string appList, string mirafenPath = null)
    {
        IBTBuilder builder = new BTBuilder();
        builder.SysPath = data;
        builder.ObrenexFolder = output;
        builder.MirafenPath = mirafenPath ?? generator;
        builder.BTFormHeight = 320;
        builder.DemoMode = true;
        // CreateOBRENEX must report true. The two files are then parsed, replacing any earlier
        // parse so a test can rebuild after Change.
        Assert.True(builder.CreateOBRENEX("Driver=SQLite3;Database=" + data + "/{dbname}.db;", appList, 3, "Warehouse"));
        import = new Project(Path.Combine(output, "btwimport.obrenex"));
        app = new Project(Path.Combine(output, "btw.obrenex"));
    }

    [Fact]
    public void CreateObrenexWritesTheImportAndTheTerminalApplication()
    {
        // This extra application is outside "01,02", so it must not reach the list box, which
        // keeps two names, and it must not add ApplName3 or ApplName4.
        Change("common", "INSERT INTO applctns VALUES (?, ?, ?, ?)", "1", "4", "Not Chosen Either", "NNNNNNNNNNNNNNNNNNNNNN");
        Create("01,02");

        Assert.Equal("3", import["btwimport"]["Platform"]);
        Assert.Equal(import.Link("oCallImport"), import["btwimport"]["OnStart"]);
        // The import start action runs four imports in this order: application 01's items,
        // application 02's items, then the common location and user tables.
        Assert.Equal(string.Format("80 {0} 80 {1} 80 {2} 80 {3}", import.Link("o01item"), import.Link("o02item"),
            import.Link("ocommonlocation"), import.Link("ocommonuser")), import["oCallImport"]["Parameters"]);
        Assert.Equal(import.Link("v01itemTable"), import["o01item"]["DBTable"]);
        Assert.Equal(import.Link("vitemName"), import["o02item"]["TextFileName"]);
        Assert.Equal("ITEM_NO,0,15,0,ITEM_DESC,0,30,0,ASSIGN_LOC,0,10,0,PRICE,1,0,0", import["v01itemTable"]["Parameters"]);
        Assert.Equal(@"\Temp\01\", import["o01item"]["TextFileDir"]);
        Assert.Equal("TXTFIELD1,1,TXTFIELD2,1,TXTFIELD3,1", import["ocommonuser"]["TextTable"]);

        Assert.Equal("6", app["Warehouse"]["Type"]);
        Assert.Equal(app.Link("oSplash"), app["Warehouse"]["OnStart"]);
        Assert.Equal("Designed in demo version.", app["cDemoLabel"]["Data"]);
        Assert.Equal("\"Tool Crib\" \"Stock Room\"", app["bApplicationListBox"]["Data"]);
        Assert.False(app.Has("ApplName3") || app.Has("ApplName4"));
        Assert.Equal("35", app["01-L"]["Type"]);
        Assert.Equal("35", app["02-L"]["Type"]);
        Assert.Equal(@"\Temp\01\item.cdb", app["dItemTable01"]["Provider"]);
        // There is one block per chosen application, in list order. Each block names that
        // application's ApplName item, the shared list box and its own action screen, and ends in
        // a space.
        Assert.Equal(string.Format("56 {0} 0 {1} 62 {2} 61  56 {3} 0 {1} 62 {4} 61 ", app.Link("ApplName1"), app.Link("bApplicationListBox"),
            app.Link("sSelectActionScreen01-L"), app.Link("ApplName2"), app.Link("sSelectActionScreen02-L")), app["sSelectApplication"]["Parameters"]);
        Assert.Equal("1 - Issue", app["cSelectActionButton201-L"]["Button"]);
        Assert.Equal("1 - Take out", app["cSelectActionButton202-L"]["Button"]);
        Assert.Equal("\\Temp\\BTDATA", app["vDataFilePath02-L"]["Data"]);
    }

    [Fact]
    public void PasswordsGuardStartupApplicationChoiceAndEachActionPerApplication()
    {
        // With the sample password rows, startup, changing the application and every action pass
        // through a password edit first.
        Create("01,02");
        Assert.Equal(app.Link("ePassActionEditSU"), app["oSplash"]["OnExit"]);
        Assert.Equal("2001", app["STARTUPPass"]["Data"]);
        Assert.Equal(app.Link("ePassActionEditCA"), app["cSelectButton"]["OnPress"]);
        Assert.Equal("2002", app["SETAPPPass"]["Data"]);
        foreach (string appl in new[] { "01-L", "02-L" })
        {
            Assert.Equal(app.Link("ePassActionEdit" + appl), app["oActionCheckIn" + appl]["OnExit"]);
            Assert.Equal("1001", app["INPass" + appl]["Data"]);
            Assert.Equal("1005", app["PHYSPass" + appl]["Data"]);
            Assert.Equal("2002", app["SETAPPPass" + appl]["Data"]);
            Assert.Equal(app.Link("oActionChooseApplication" + appl), app["cSelectChangeApplication" + appl]["OnPress"]);
            Assert.Contains(string.Format("56 {0} 0 {1} 62 {2} 60  80 {3} 61  61 ", app.Link("ePassActionEdit" + appl), app.Link("INPass" + appl),
                app.Link("cUserIDEdit" + appl), app.Link("mInvPassMessage" + appl)), app["oCheckActionPass" + appl]["Parameters"]);
        }

        // Without password rows, the same exits and buttons lead straight on, and no password
        // items are written.
        Change("common", "DELETE FROM pdtprog WHERE COMMAND = ?", "password");
        Create("01");
        Assert.Equal(app.Link("sSelectApplicationScreen"), app["oSplash"]["OnExit"]);
        Assert.Equal(app.Link("sSelectApplication"), app["cSelectButton"]["OnPress"]);
        Assert.Equal(app.Link("cUserIDEdit01-L"), app["oActionCheckIn01-L"]["OnExit"]);
        Assert.Equal(app.Link("sSelectApplicationScreen"), app["cSelectChangeApplication01-L"]["OnPress"]);
        Assert.False(app.Has("INPass01-L") || app.Has("STARTUPPass") || app.Has("SETAPPPass"));
    }

    [Fact]
    public void InventoryApplicationRestocksAndConsumesWithAQuantity()
    {
        // Application 02 is the inventory one: Restock and Consume replace check in and out, a
        // quantity field is added and action button 3 is left out. Its Add button is therefore
        // captioned 4, where application 01's is 5.
        Create("01,02");
        Assert.Equal("Restock", app["vTransCheckIn02-L"]["Data"]);
        Assert.Equal("Consume", app["vTransCheckOut02-L"]["Data"]);
        Assert.True(app.Has("eItemQuantity02-L"));
        Assert.False(app.Has("cSelectActionButton302-L"));
        Assert.Equal("4 - Add", app["cSelectActionButton502-L"]["Button"]);
        // A source location picked from the list leads on to the destination field.
        Assert.Contains(string.Format(" 62 {0} 60 ", app.Link("cLocationEdit02-L")), app["oSelectLocationFromList02-L"]["Parameters"]);

        Assert.Equal("Check In", app["vTransCheckIn01-L"]["Data"]);
        Assert.False(app.Has("eItemQuantity01-L"));
        Assert.Equal("5 - Add", app["cSelectActionButton501-L"]["Button"]);
    }

    [Fact]
    public void MoreThanFiveFieldsGoOnFurtherScreensAndTypedFieldsAreChecked()
    {
        Create("01");
        // Children lists item numbers. The first transaction screen holds 12, and child 9 is the
        // field whose Enter goes to the Next button, which moves on to DAMAGED.
        string[] firstScreen = app["TransScreenI01-L"]["Children"].Split(',');
        Assert.Equal(12, firstScreen.Length);
        Assert.Equal(app.Link("NextTransScreenButtonI01-L"), app.Items[int.Parse(firstScreen[9])]["GoOnEnter"]);
        Assert.Equal(app.Link("DAMAGEDEditI01-L"), app["NextTransScreenButtonI01-L"]["OnPress"]);
        Assert.Equal(app.Link("FinishTransScreenButtonI01-L"), app["DAMAGEDEditI01-L"]["GoOnEnter"]);
        Assert.Equal(app.Link("oCheckIn01-L"), app["FinishTransScreenButtonI01-L"]["OnPress"]);
        Assert.Equal("MM/DD/YYYY", app["DUEEditI01-L"]["Mask"]);
        Assert.False(app.Has("AdditionalTransScreen2O01-L"));

        // Add fields SERIAL, MAKER, PRICE (decimal), IN_USE (logical), MODEL | WEIGHT (decimal).
        Assert.Equal(app.Link("oEditCheckDec0"), app["PRICEEdit01-L"]["GoOnEnter"]);
        // Each typed field goes to its own check on Enter, and the check exits to the next field.
        // The suffixes count checks across kinds in field order: PRICE 0, IN_USE 1, WEIGHT 2.
        Assert.Equal(app.Link("IN_USEEdit01-L"), app["oEditCheckDec0"]["OnExit"]);
        Assert.Equal(app.Link("EditCheckLogic1"), app["IN_USEEdit01-L"]["GoOnEnter"]);
        Assert.Equal(app.Link("MODELEdit01-L"), app["EditCheckLogic1"]["OnExit"]);
        // The last field on the first add screen goes to its Next button, whose press runs
        // oScreenCheck0.
        Assert.Equal(app.Link("NextAddScreenButton01-L"), app["MODELEdit01-L"]["GoOnEnter"]);
        Assert.Equal(app.Link("oScreenCheck0"), app["NextAddScreenButton01-L"]["OnPress"]);
        // The third space-separated token of a check's Parameters is the field it leads to.
        Assert.Equal(app.Link("WEIGHTEdit01-L"), app["oEditCheckDec2"]["Parameters"].Split(' ')[2]);
        Assert.Equal(app.Link("oScreenCheck2"), app["FinishAddScreenButton01-L"]["OnPress"]);

        // A typed field that opens the add screen is checked itself, not the field after it.
        Change("01", "UPDATE itemstru SET FIELD_MODE = ? WHERE FIELD_NAME IN ('SERIAL', 'MAKER', 'PRICE', 'MODEL')", "");
        Create("01");
        // With those four fields blanked, IN_USE is the first typed field, so its check takes
        // suffix 0 and WEIGHT's takes 1. Finish now runs oScreenCheck0, which calls
        // oEditCheckDec1.
        Assert.Equal(app.Link("EditCheckLogic0"), app["IN_USEEdit01-L"]["GoOnEnter"]);
        Assert.Equal(app.Link("WEIGHTEdit01-L"), app["EditCheckLogic0"]["OnExit"]);
        Assert.Equal(app.Link("WEIGHTEdit01-L"), app["oEditCheckDec1"]["Parameters"].Split(' ')[2]);
        Assert.Equal(app.Link("oScreenCheck0"), app["FinishAddScreenButton01-L"]["OnPress"]);
        Assert.Contains("80 " + app.Link("oEditCheckDec1") + " ", app["oScreenCheck0"]["Parameters"]);

        // Eleven fields make a third screen, which the second one's Next button leads to.
        for (int n = 1; n <= 9; n++)
        {
            // These inserts build on the blanked fields above, adding nine item fields A1 to A9
            // and five transaction fields T1 to T5.
            Change("01", "INSERT INTO itemstru VALUES (?, ?, ?, ?, ?, ?, ?)", "A" + n, "C", 5, 0, "A", "", "Extra");
            if (n <= 5) Change("01", "INSERT INTO transtru VALUES (?, ?, ?, ?, ?, ?, ?)", "T" + n, "C", 5, 0, "U", "I", "Extra");
        }
        Create("01");
        // DAMAGED moves on to the third transaction screen, reached through the second screen's
        // Next button. A9 likewise opens the third add screen.
        Assert.Equal(app.Link("DAMAGEDEditI01-L"), app["NextTransScreenButton2I01-L"]["OnPress"]);
        Assert.Contains(app.Link("DAMAGEDEditI01-L"), app["AdditionalTransScreen3I01-L"]["Children"].Split(','));
        Assert.Equal(app.Link("oScreenCheck0"), app["NextAddScreenButton01-L"]["OnPress"]);
        Assert.Equal(app.Link("A9Edit01-L"), app["NextAddScreenButton201-L"]["OnPress"]);
        Assert.Contains(app.Link("A9Edit01-L"), app["AdditionalAddScreen301-L"]["Children"].Split(','));
    }

    [Fact]
    public void SwitchesChangeTheLookupsAndTheKeptUser()
    {
        Create("01");
        // These fragments are built from Link so they match whatever numbers the items get. The
        // sample data writes the first two and not the last two.
        string keepUser = string.Format("50 {0} {1}", app.Link("vKeepUser01-L"), app.Link("cUserIDEdit01-L"));
        string putBackUser = string.Format("50 {0} {1}", app.Link("cUserIDEdit01-L"), app.Link("vKeepUser01-L"));
        string userLength = string.Format("73 {0} {1}", app.Link("vCounter01-L"), app.Link("cUserIDEdit01-L"));
        string itemLength = string.Format("80 {0} 73 {1} {2}", app.Link("oGetRecItemDetails01-L"), app.Link("vCounter01-L"), app.Link("cItemIDEdit01-L"));
        Assert.Contains(keepUser, app["oGetUserDetails01-L"]["Parameters"]);
        Assert.Contains(putBackUser, app["oClearWorkScreen01-L"]["Parameters"]);
        Assert.DoesNotContain(userLength, app["oGetUserDetails01-L"]["Parameters"]);
        Assert.DoesNotContain(itemLength, app["oGetItemDetails01-L"]["Parameters"]);
        Assert.True(app.Has("oGetRecSLocationExist01-L"));

        // Setting Field1 to 0 on every non-password command and dropping the D-type calc rows
        // together swap that: the last two appear, the first two vanish, and the source location
        // lookup is gone.
        Change("common", "UPDATE pdtprog SET Field1 = ? WHERE COMMAND <> ?", "0", "password");
        Change("common", "DELETE FROM calc WHERE TYPE = ?", "D");
        Create("01");
        Assert.DoesNotContain(keepUser, app["oGetUserDetails01-L"]["Parameters"]);
        Assert.DoesNotContain(putBackUser, app["oClearWorkScreen01-L"]["Parameters"]);
        Assert.Contains(userLength, app["oGetUserDetails01-L"]["Parameters"]);
        Assert.Contains(itemLength, app["oGetItemDetails01-L"]["Parameters"]);
        Assert.False(app.Has("oGetRecSLocationExist01-L"));
    }

    [Fact]
    public void DataTheBuilderCannotUseStopsIt()
    {
        // With MirafenPath set to the data folder, which holds only databases, the build fails
        // with OBRENEXException before the import project is written.
        Assert.Throws<OBRENEXException>(() => Create("01", data));
        Assert.False(File.Exists(Path.Combine(output, "btwimport.obrenex")));

        // An extra password row makes CreateOBRENEX throw ArgumentException. Deleting it by its
        // 9999 value restores the sample data for the steps below.
        Change("common", "INSERT INTO pdtprog VALUES (?, ?, ?, ?)", "password", "", "IN", "9999");
        Assert.Throws<ArgumentException>(() => Create("01"));
        Change("common", "DELETE FROM pdtprog WHERE Field13 = ?", "9999");

        // Listing application 09 fails in the ODBC layer, and that exception reaches the caller as
        // it is.
        Assert.Throws<OdbcException>(() => Create("01,09"));

        // Removing USER_PASS fails with IndexOutOfRangeException. Putting the row back lets the
        // build pass again, which shows the row caused it.
        Change("common", "DELETE FROM userstru WHERE FIELD_NAME = ?", "USER_PASS");
        Assert.Throws<IndexOutOfRangeException>(() => Create("01"));
        Change("common", "INSERT INTO userstru VALUES (?, ?, ?, ?, ?, ?, ?)", "USER_PASS", "C", 8, 0, "R", "", "Password");
        Create("01");

        // Cutting every appl_sets to three characters fails the same way, which shows the builder
        // reads flags past the third position.
        Change("common", "UPDATE applctns SET appl_sets = ?", "NNN");
        Assert.Throws<IndexOutOfRangeException>(() => Create("01"));
    }
}
