/*
 * Builds a project document from the loaded tables and saves it as an .obrenex file. CreateOBRENEX
 * first loads data for the requested application list and reads the action passwords. It then
 * creates project settings, shared variables, two database items, a splash screen driven by a
 * timer, a list-selection screen, the main application-selection screen and two password screens.
 * Items refer to each other through GetItemLink, so an item must exist before anything links to
 * it, whether by reference or by name. Each selected application row adds an IF/GOTO/END_IF block
 * to the sSelectApplication action. The STARTUP and SETAPP password entries decide whether a
 * password screen comes before the main screen and before application dispatch.
 */
using System;
using System.Data;
using System.Data.OleDb;
using MIRAFEN;
using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
	public partial class BTBuilder : IBTBuilder
	{
        // Methods
        public bool CreateOBRENEX(
            string connTemplate,
            string appList,
            int deviceCode,
            string projectName)
        {

            // The template goes into the shared connectionString field before FillTables(appList)
            // runs, so anything in that call that reads the field sees this build's template.
            connectionString = connTemplate;
            FillTables(appList);

            CreateImportApp(deviceCode);

            // pdtPass is read by key. Only its STARTUP and SETAPP entries are used here, and each
            // one decides whether a password check is wired into the screen flow further down.
            pdtPass = GetActionPass();

            IIDEAMItem prjItm;
            IIDEAMItem oWorkPort;
            IIDEAMItem vTrue;
            IIDEAMItem vFalse;
            IIDEAMItem vRefCode;
            IIDEAMItem vRefResult;
            IIDEAMItem vDotCounter;
            IIDEAMItem vOperConst0;
            IIDEAMItem vOperDot;
            IIDEAMItem vOperCounter;
            IIDEAMItem vOperString;
            IIDEAMItem vEmptyString;
            IIDEAMItem vOperChar;
            IIDEAMItem vOperError;
            IIDEAMItem vMsgTitle;
            IIDEAMItem vInvalidDecimalMsg;
            IIDEAMItem vInvalidLogicalMsg;
            IIDEAMItem dUserTable;
            IIDEAMItem dLocationTable;
            IIDEAMItem vSerializeMode;

            //projectitem
            prjItm = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_PROJECT,
                projectName);
            // Platform holds the device code as text, so a deviceCode of 3 is stored as "3".
            prjItm["Active"] = 1;
            prjItm["Platform"] = deviceCode.ToString();
            prjItm["ConnectWith"] = "0";
            // The same DownloadPath also prefixes the .cdb provider paths of the two database
            // items created below.
            prjItm["Download"] = DownloadPath;
            prjItm["ConnectWith"] = "ActiveSync";
            prjItm["UseDefaultFont"] = 1;
            //workport
            oWorkPort = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_PORT,
                "oWorkPort");
            // The port configuration is a comma-separated triple pointing at the loopback address,
            // port 9100.
            oWorkPort["Configuration"] = "NET,127.0.0.1,9100";

            // The port is created first because GetItemLink needs an existing item to link the
            // project's Server Port to.
            prjItm["Server Port"] = mirafenDoc.GetItemLink(oWorkPort);
            //integer
            vTrue = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vTrue");
            // Throughout this method DataType 1 goes with the variables marked integer and 0 with
            // those marked string.
            vTrue["DataType"] = 1;
            vTrue["Data"] = 1;
            //integer
            vFalse = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vFalse");
            vFalse["DataType"] = 1;
            vFalse["Data"] = 0;
            //integer
            vRefCode = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vRefCode");
            vRefCode["DataType"] = 1;
            vRefCode["Data"] = 0;
            //string
            vRefResult = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vRefResult");
            vRefResult["DataType"] = 0;
            vRefResult["Data"] = string.Empty;
            // Creates ten string variables, vOperConst0 to vOperConst9, each holding its own digit
            // as text; for example, vOperConst7 holds "7". The single local is reused, so after
            // the loop it refers to vOperConst9.
            for (int i = 0; i < 10; i++ )
            {
                vOperConst0 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "vOperConst" + i.ToString());
                vOperConst0["DataType"] = 0;
                vOperConst0["Data"] = i.ToString();
            }
            //string
            vOperDot = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vOperDot");
            vOperDot["DataType"] = 0;
            vOperDot["Data"] = ".";
            //integer
            vOperCounter = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vOperCounter");
            vOperCounter["DataType"] = 1;
            vOperCounter["Data"] = "";
            //string
            vOperString = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vOperString");
            vOperString["DataType"] = 0;
            vOperString["Data"] = "";
            vEmptyString = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vEmptyString");
            vEmptyString["DataType"] = 0;
            vEmptyString["Data"] = "";
            //string
            vOperChar = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vOperChar");
            vOperChar["DataType"] = 0;
            vOperChar["Data"] = "";
            //integer
            vOperError = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vOperError");
            vOperError["DataType"] = 1;
            vOperError["Data"] = "0";
            //integer
            vDotCounter = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vDotCounter");
            vDotCounter["DataType"] = 1;
            vDotCounter["Data"] = "0";
            //string
            vInvalidDecimalMsg = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vInvalidDecimalMsg");
            vInvalidDecimalMsg["DataType"] = 0;
            vInvalidDecimalMsg["Data"] = "Invalid decimal value.";
            //string
            vInvalidLogicalMsg = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vInvalidLogicalMsg");
            vInvalidLogicalMsg["DataType"] = 0;
            vInvalidLogicalMsg["Data"] = "Invalid logical value.";

            //string
            vMsgTitle = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vMsgTitle");
            vMsgTitle["DataType"] = 0;
            // The message title is sysName, the same text the main screen's heading shows. The
            // password message boxes reach this variable by the name "vMsgTitle".
            vMsgTitle["Data"] = sysName;
            //integer
            vSerializeMode = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vSerializeMode");
            vSerializeMode["DataType"] = 1;
            vSerializeMode["Data"] = "0";

            // These links are kept in class fields rather than locals, so they outlive this
            // method. They are filled before AddLocalAppl is called in the application loop below.
            varSerializeModeLink = mirafenDoc.GetItemLink(vSerializeMode);
            // These two are looked up by name rather than through the vTrue and vFalse locals, so
            // the strings must match the names passed to CreateItem above.
            varTrueLink = mirafenDoc.GetItemLink("vTrue");
            varFalseLink = mirafenDoc.GetItemLink("vFalse");

            IIDEAMItem vTemp;
            // Only the first entry of the returned parameter list is used for each database item.
            string[] strParam = GetTableParamList("common", "userstru");
            dUserTable = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_DB,
                "dUserTable");
            dUserTable["Provider"] = string.Format("{0}{1}\\{2}.cdb", this.DownloadPath, "common", "user");
            dUserTable["Parameters"] = strParam[0];

            // strParam is reused for the location structure; its earlier first entry has already
            // been copied into dUserTable.
            strParam = GetTableParamList("common", "locstru");
            dLocationTable = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_DB,
                "dLocationTable");
            dLocationTable["Provider"] = string.Format("{0}{1}\\{2}.cdb", this.DownloadPath, "common", "location");
            dLocationTable["Parameters"] = strParam[0];

            //--screen
            IIDEAMItem sSplashScreen = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SCREEN,
                "sSplashScreen");
            // Every screen in this method takes both its maximum and its current size from the
            // form dimensions.
            sSplashScreen["MaxSizeX"] = this.BTFormWidth;
            sSplashScreen["MaxSizeY"] = this.BTFormHeight;
            sSplashScreen["SizeX"] = this.BTFormWidth;
            sSplashScreen["SizeY"] = this.BTFormHeight;
            //integer
            IIDEAMItem vSplashTimeout = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vSplashTimeout");
            vSplashTimeout["DataType"] = 1;
            // This value of 3 is linked below as the timer's "Timeout(sec)" property.
            vSplashTimeout["Data"] = 3;
            //label
            IIDEAMItem cDemoLabel;
            // The demo notice is added to the splash screen only in demo mode. It spans the full
            // form width at a fixed Y of 248.
            if (this.demoMode)
            {
                cDemoLabel = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_STATIC,
                    "cDemoLabel",
                    sSplashScreen);
                cDemoLabel["OriginX"] = 0;
                cDemoLabel["OriginY"] = 248;
                cDemoLabel["Width"] = this.btFormWidth;
                cDemoLabel["Height"] = LabelHeight;
                cDemoLabel["Data"] = "Designed in demo version.";
                cDemoLabel["BkColor"] = 1;
                cDemoLabel["Align"] = 2;
            }
            //timer
            IIDEAMItem tSplashTimer = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_TIMER,
                "tSplashTimer");
            //check operation
            IIDEAMItem oStopTimer = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "oStopTimer");
            // oStopTimer is what the timer runs when it fires. Its one sub-action applies
            // Operation 0 to the same timer, and its OnExit, set in the STARTUP branch, decides
            // where the flow goes after the splash.
            vTemp = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SUB_ACTION_START_STOP_TIMER,
                "",
                oStopTimer);
            vTemp["Operand"] = mirafenDoc.GetItemLink(tSplashTimer);
            vTemp["Operation"] = 0;
            // Run and Timeout(sec) hold links, so the timer refers to the action and to the
            // vSplashTimeout variable rather than to their values.
            tSplashTimer["Run"] = mirafenDoc.GetItemLink(oStopTimer);
            tSplashTimer["Timeout(sec)"] = mirafenDoc.GetItemLink(vSplashTimeout);
            //on times out operation
            IIDEAMItem oSplash = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "oSplash");
            // oSplash becomes the project's OnStart action at the end. Its sub-actions are
            // appended in creation order: Operation 1 on the splash timer, the opposite value to
            // oStopTimer's 0, then a GOTO to the splash screen.
            vTemp = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SUB_ACTION_START_STOP_TIMER,
                "",
                oSplash);
            vTemp["Operand"] = mirafenDoc.GetItemLink(tSplashTimer);
            vTemp["Operation"] = 1;
            vTemp = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SUB_ACTION_GOTO,
                "",
                oSplash);
            vTemp["GoTo"] = mirafenDoc.GetItemLink(sSplashScreen);
            //trial label
            IIDEAMItem cTrialLabel = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_STATIC,
                "cTrialLabel",
                sSplashScreen);
            // The trial label passes its coordinates as strings through RecalcX and RecalcY,
            // unlike the other labels here, which use fixed or form-derived numbers. Its text
            // starts empty.
            cTrialLabel["OriginX"] = RecalcX("26");
            cTrialLabel["OriginY"] = RecalcY("6");
            cTrialLabel["Width"] = RecalcX("170");
            cTrialLabel["Height"] = RecalcY("14");
            cTrialLabel["Data"] = string.Empty;
            cTrialLabel["BkColor"] = 1;

            // start sheet /////////////////////////////////////////////////////
            //refscreen
            IIDEAMItem sRefScreen = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SCREEN,
                "sRefScreen");
            sRefScreen["MaxSizeX"] = this.BTFormWidth;
            sRefScreen["MaxSizeY"] = this.BTFormHeight;
            sRefScreen["SizeX"] = this.BTFormWidth;
            sRefScreen["SizeY"] = this.BTFormHeight;
            //label
            IIDEAMItem cRefLabel = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_STATIC,
                "cRefLabel",
                sRefScreen);
            cRefLabel["OriginX"] = 10;
            cRefLabel["OriginY"] = 8;
            // The layout examples that follow use a 240x320 form, EditBoxHeight 20, ButtonWidth
            // 80, ButtonHeight 24 and LabelHeight 16. The label starts at X 10 and is 240 - 20 =
            // 220 wide.
            cRefLabel["Width"] = this.BTFormWidth - EditBoxHeight;
            cRefLabel["Height"] = LabelHeight;
            cRefLabel["Data"] = "Select from the list:";
            cRefLabel["BkColor"] = 1;
            cRefLabel["Align"] = 2;
            //refselect
            IIDEAMItem oRefSelect = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "oRefSelect");
            // Both reference-list actions, OK and Cancel alike, exit back to sRefScreen itself,
            // and neither gets sub-actions here.
            oRefSelect["OnExit"] = mirafenDoc.GetItemLink(sRefScreen);
            //refcancel
            IIDEAMItem oRefCancel = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "oRefCancel");
            oRefCancel["OnExit"] = mirafenDoc.GetItemLink(sRefScreen);
            //okbutton
            IIDEAMItem cRefOKButton = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "cRefOKButton",
                sRefScreen);
            cRefOKButton["OriginX"] = EditBoxHeight;
            // Bottom buttons sit 8 units above the form's lower edge: 320 - 24 - 8 gives OriginY
            // 288.
            cRefOKButton["OriginY"] = btFormHeight - ButtonHeight - 8;
            cRefOKButton["Width"] = ButtonWidth;
            cRefOKButton["Height"] = ButtonHeight;
            cRefOKButton["Button"] = "OK";
            cRefOKButton["OnPress"] = mirafenDoc.GetItemLink(oRefSelect);
            //cancelbutton
            IIDEAMItem cRefCancelButton = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "cRefCancelButton",
                sRefScreen);
            // The right button mirrors the left button's EditBoxHeight inset from the opposite
            // edge: 240 - 80 - 20 gives X 140, so the button ends at 220.
            cRefCancelButton["OriginX"] = btFormWidth - ButtonWidth - EditBoxHeight;
            cRefCancelButton["OriginY"] = btFormHeight - ButtonHeight - 8;
            cRefCancelButton["Width"] = ButtonWidth;
            cRefCancelButton["Height"] = ButtonHeight;
            // The cancel caption is read through GetCommonResource rather than given as a literal.
            cRefCancelButton["Button"] = GetCommonResource(2348);
            cRefCancelButton["OnPress"] = mirafenDoc.GetItemLink(oRefCancel);
            //bRefListBox
            IIDEAMItem bRefListBox = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_LIST_BOX,
                "bRefListBox",
                sRefScreen);
            bRefListBox["OriginX"] = 10;
            bRefListBox["OriginY"] = 30;
            bRefListBox["Width"] = btFormWidth - EditBoxHeight;
            // The list height leaves room for the label and the buttons: 320 - 32 - 16 - 24 - 2
            // gives 246. Starting at Y 30, the list ends at 276, above the buttons at 288.
            bRefListBox["Height"] = btFormHeight - 32 - LabelHeight - ButtonHeight - 2;


            // main sheet /////////////////////////////////////////////////////
            IIDEAMItem sSelectApplicationScreen = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SCREEN,
                "sSelectApplicationScreen");
            sSelectApplicationScreen["MaxSizeX"] = this.BTFormWidth;
            sSelectApplicationScreen["MaxSizeY"] = this.BTFormHeight;
            sSelectApplicationScreen["SizeX"] = this.BTFormWidth;
            sSelectApplicationScreen["SizeY"] = this.BTFormHeight;
            //label
            IIDEAMItem cBacktrackLabel = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_STATIC,
                "cBacktrackLabel",
                sSelectApplicationScreen);
            cBacktrackLabel["OriginX"] = 10;
            // The heading shows sysName, starts at Y ButtonHeight and is two label heights tall,
            // which is 32 in the example sizes.
            cBacktrackLabel["OriginY"] = ButtonHeight;
            cBacktrackLabel["Width"] = btFormWidth - EditBoxHeight;
            cBacktrackLabel["Height"] = 2 * LabelHeight;
            cBacktrackLabel["Data"] = sysName;
            cBacktrackLabel["BkColor"] = 1;
            cBacktrackLabel["Align"] = "2";
            //cSelectApplicationLabel
            IIDEAMItem cSelectLabel = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_STATIC,
                "cSelectLabel",
                sSelectApplicationScreen);
            cSelectLabel["OriginX"] = 10;
            cSelectLabel["OriginY"] = 76;
            cSelectLabel["Width"] = btFormWidth - EditBoxHeight;
            cSelectLabel["Height"] = LabelHeight;
            // The prompt above the application list is read through GetCommonResource.
            cSelectLabel["Data"] = GetCommonResource(1039);
            cSelectLabel["BkColor"] = 1;
            cSelectLabel["Align"] = 2;
            //cSelectButton
            IIDEAMItem cSelectButton = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "cSelectButton",
                sSelectApplicationScreen);
            cSelectButton["OriginX"] = EditBoxHeight;
            cSelectButton["OriginY"] = btFormHeight - ButtonHeight - 8;
            cSelectButton["Width"] = ButtonWidth;
            cSelectButton["Height"] = ButtonHeight;
            // cSelectButton gets no OnPress here; it is set after the loop, depending on whether
            // pdtPass has a SETAPP entry.
            cSelectButton["Button"] = "OK";
            //cExit
            IIDEAMItem cExit = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "cExit",
                sSelectApplicationScreen);
            cExit["OriginX"] = btFormWidth - ButtonWidth - EditBoxHeight;
            cExit["OriginY"] = btFormHeight - ButtonHeight - 8;
            cExit["Width"] = ButtonWidth;
            cExit["Height"] = ButtonHeight;
            cExit["Button"] = "Exit";
            // The Exit button's OnPress holds -1 instead of an item link, the same value the
            // start-up password screen's Cancel button uses.
            cExit["OnPress"] = -1;
            //bApplicationListBox
            IIDEAMItem bApplicationListBox = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_LIST_BOX,
                "bApplicationListBox",
                sSelectApplicationScreen);
            bApplicationListBox["OriginX"] = 10;
            bApplicationListBox["OriginY"] = 98;
            bApplicationListBox["Width"] = btFormWidth - EditBoxHeight;
            // The list runs from Y 98 toward the buttons: 320 - 96 - 48 - 24 gives a height of
            // 152, so it ends at Y 250.
            bApplicationListBox["Height"] = btFormHeight - 96 - 3 * LabelHeight - ButtonHeight;
            bApplicationListBox["Sorted"] = -1;

            // This builds the list box's Data: one entry per selected application, separated by
            // single spaces, with any entry that contains a space wrapped in double quotes.
            string sAppData = string.Empty;

            // sSelectApplication dispatches on the list box's selection. The loop appends one
            // block per selected application to it, and its OnExit returns to the selection
            // screen.
            IIDEAMItem sSelectApplication = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "sSelectApplication");
            sSelectApplication["OnExit"] = mirafenDoc.GetItemLink(sSelectApplicationScreen);

            // Rows are visited in table order, and only rows whose appl_no appears in appList
            // produce items.
            DataTable applications = btwSet["common"].Tables["applctns"];

            foreach (DataRow application in applications.Rows)
            {
                // appList is matched entry by entry, split on commas as FillTables splits it, so
                // an "appl_no" of "12" is not picked up by "112" or "123".
                if (Array.IndexOf(appList.Split(','), application["appl_no"].ToString()) >= 0)
                {
                    // appName becomes the escaped and possibly quoted form used only in the list's
                    // Data. The variable below keeps the plain trimmed text, which is what the IF
                    // compares with the list box.
                    string appName = application["appl_desc"].ToString().Trim();

                    // There is one variable per selected application, named ApplName followed by
                    // appl_id (for example ApplName12). Its text is the value the list box must
                    // equal for this application's GOTO to run.
                    IIDEAMItem varAppName = mirafenDoc.CreateItem(
                        MIRAFENItemTypes.IT_VARIABLE,
                        "ApplName" + application["appl_id"].ToString());
                    varAppName["DataType"] = 0;
                    varAppName["Data"] = application["appl_desc"].ToString().Trim();

                    // Sub-actions are appended to sSelectApplication in creation order, so this
                    // IF, the GOTO and the END_IF below form one block per application.
                    vTemp = mirafenDoc.CreateItem(
                        MIRAFENItemTypes.IT_SUB_ACTION_IF,
                        string.Empty,
                        sSelectApplication);
                    vTemp["Operand1"] = mirafenDoc.GetItemLink(varAppName);
                    vTemp["Operand2"] = mirafenDoc.GetItemLink(bApplicationListBox);
                    vTemp["Expression"] = "=";


                    // Double quotes are escaped with a backslash before any wrapping, so Stock "A"
                    // becomes Stock \"A\".
                    if (appName.Contains("\""))
                    {
                        appName = appName.Replace("\"", "\\\"");
                    }

                    // Wrapping keeps a name with a space as one entry in the space-separated Data;
                    // Stock "A" count ends as "Stock \"A\" count".
                    if (appName.Contains(" "))
                    {
                        appName = '"' + appName + '"';
                    }

                    // The first entry is taken as is and later ones follow a single space, so
                    // Receiving then Stock Take gives Receiving "Stock Take".
                    if (sAppData == string.Empty)
                    {
                        sAppData = appName;
                    }
                    else
                    {
                        sAppData = sAppData + ' ' + appName;
                    }

                    // Character 21 of appl_sets chooses the last argument passed to AddLocalAppl.
                    // appl_sets must have at least 22 characters, otherwise the index throws
                    // IndexOutOfRangeException. The two branches differ only in passing true or
                    // false.
                    if (application["appl_sets"].ToString()[21] == 'I')
                    {
                        vTemp = mirafenDoc.CreateItem(
                            MIRAFENItemTypes.IT_SUB_ACTION_GOTO,
                            string.Empty,
                            sSelectApplication);
                        // AddLocalAppl gets the name appl_no plus "-L" (for example "12-L"), the
                        // selection screen, the description, appl_id and both database items. The
                        // item it returns becomes the GOTO's target.
                        vTemp["GoTo"] = mirafenDoc.GetItemLink(AddLocalAppl(application["appl_no"].ToString() + "-L", sSelectApplicationScreen,
                                    application["appl_desc"].ToString(), application["appl_id"].ToString(), dUserTable, dLocationTable, true));
                    }
                    else
                    {
                        vTemp = mirafenDoc.CreateItem(
                            MIRAFENItemTypes.IT_SUB_ACTION_GOTO,
                            string.Empty,
                            sSelectApplication);
                        vTemp["GoTo"] = mirafenDoc.GetItemLink(AddLocalAppl(application["appl_no"].ToString() + "-L", sSelectApplicationScreen,
                                    application["appl_desc"].ToString(), application["appl_id"].ToString(), dUserTable, dLocationTable, false));
                    }

                    // Closes this application's IF, so the next row's block starts at the top
                    // level of the action.
                    vTemp = mirafenDoc.CreateItem(
                        MIRAFENItemTypes.IT_SUB_ACTION_END_IF,
                        string.Empty,
                        sSelectApplication);
                }
            }
            // Data is assigned once after the loop; if no row matched appList, the list gets an
            // empty string.
            bApplicationListBox["Data"] = sAppData;

            // Without a SETAPP password, OK on the main screen runs the dispatch action directly.
            if (!pdtPass.ContainsKey("SETAPP"))
            {
                cSelectButton["OnPress"] = mirafenDoc.GetItemLink(sSelectApplication);
            }

            oStopTimer["OnExit"] = mirafenDoc.GetItemLink(sSelectApplicationScreen);

            //ActionPassScreen 
            //action startup sheet
            IIDEAMItem sActionPassScreenSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SCREEN,
                "sActionPassScreenSU");
            sActionPassScreenSU["MaxSizeX"] = this.BTFormWidth;
            sActionPassScreenSU["MaxSizeY"] = this.BTFormHeight;
            sActionPassScreenSU["SizeX"] = this.BTFormWidth;
            sActionPassScreenSU["SizeY"] = this.BTFormHeight;
            //startup
            IIDEAMItem cPassActionLabelSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_STATIC,
                "cPassActionLabelSU",
                sActionPassScreenSU);
            // The password screens use fixed string coordinates and sizes that are not derived
            // from the form dimensions.
            cPassActionLabelSU["OriginX"] = "16";
            cPassActionLabelSU["OriginY"] = "32";
            cPassActionLabelSU["Width"] = "100";
            cPassActionLabelSU["Height"] = "14";
            cPassActionLabelSU["Data"] = "Enter Password:";
            cPassActionLabelSU["BkColor"] = 1;
            //password edit
            IIDEAMItem ePassActionEditSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_EDIT,
                "ePassActionEditSU",
                sActionPassScreenSU);
            ePassActionEditSU["OriginX"] = "128";
            ePassActionEditSU["OriginY"] = "24";
            ePassActionEditSU["Width"] = "80";
            ePassActionEditSU["Height"] = "24";
            ePassActionEditSU["Data"] = "";
            ePassActionEditSU["Password"] = 1;
            ePassActionEditSU["ClearOnEnter"] = 1;

            DataTable dt2 = btwSet["common"].Tables["userstru"];
            // The maximum password length comes from the USER_PASS row of the user structure
            // table. Select returns an empty array when there is no such row, and drow[0] then
            // throws. drow is reused for the second password screen.
            DataRow[] drow = dt2.Select("field_name = 'USER_PASS'");
            ePassActionEditSU["MaxLength"] = drow[0]["field_len"].ToString().Trim();

            //OkButton
            IIDEAMItem bActionPassOKSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "bActionPassOKSU",
                sActionPassScreenSU);
            bActionPassOKSU["OriginX"] = "24";
            bActionPassOKSU["OriginY"] = "64";
            bActionPassOKSU["Width"] = "87";
            bActionPassOKSU["Height"] = "24";
            bActionPassOKSU["Button"] = "OK";
            //CancelButton
            IIDEAMItem bActionPassCancelSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "bActionPassCancelSU",
                sActionPassScreenSU);
            bActionPassCancelSU["OriginX"] = "128";
            bActionPassCancelSU["OriginY"] = "64";
            bActionPassCancelSU["Width"] = "87";
            bActionPassCancelSU["Height"] = "24";
            bActionPassCancelSU["Button"] = "Cancel";
            bActionPassCancelSU["FastKey"] = 13;
            // Cancel on the start-up password screen uses -1, like the Exit button, whereas the CA
            // screen's Cancel returns to the selection screen.
            bActionPassCancelSU["OnPress"] = -1;

            //vInvPasswordSU
            IIDEAMItem vInvPasswordSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vInvPasswordSU");
            vInvPasswordSU["DataType"] = 0;
            vInvPasswordSU["Data"] = "Invalid password!!!";
            //Check Action Pass message
            IIDEAMItem mInvPassMessageSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_MSG_ACTION,
                "mInvPassMessageSU");
            // The invalid-password box shows vInvPasswordSU. Both its OK/Yes and No paths return
            // to the same password screen.
            mInvPassMessageSU["Message"] = mirafenDoc.GetItemLink(vInvPasswordSU);
            mInvPassMessageSU["BoxIcon"] = 3;
            mInvPassMessageSU["OnOK(Yes)"] = mirafenDoc.GetItemLink(sActionPassScreenSU);
            mInvPassMessageSU["OnNo"] = mirafenDoc.GetItemLink(sActionPassScreenSU);
            // The title is linked by name and resolves to vMsgTitle, created above with sysName.
            mInvPassMessageSU["BoxTitle"] = mirafenDoc.GetItemLink("vMsgTitle");
            //startup
            IIDEAMItem oCheckActionPassSU = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "oCheckActionPassSU");
            // The check action's OnExit links to the password edit box, and the OK button runs the
            // action. Its sub-actions are added only in the STARTUP branch below.
            oCheckActionPassSU["OnExit"] = mirafenDoc.GetItemLink(ePassActionEditSU);
            bActionPassOKSU["OnPress"] = mirafenDoc.GetItemLink(oCheckActionPassSU);

            //action refresh application sheet
            IIDEAMItem sActionPassScreenCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_SCREEN,
                "sActionPassScreenCA");
            sActionPassScreenCA["MaxSizeX"] = this.BTFormWidth;
            sActionPassScreenCA["MaxSizeY"] = this.BTFormHeight;
            sActionPassScreenCA["SizeX"] = this.BTFormWidth;
            sActionPassScreenCA["SizeY"] = this.BTFormHeight;

            //refresh application actions
            IIDEAMItem cPassActionLabelCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_STATIC,
                "cPassActionLabelCA",
                sActionPassScreenCA);
            cPassActionLabelCA["OriginX"] = "16";
            cPassActionLabelCA["OriginY"] = "32";
            cPassActionLabelCA["Width"] = "100";
            cPassActionLabelCA["Height"] = "14";
            cPassActionLabelCA["Data"] = "Enter Password:";
            cPassActionLabelCA["BkColor"] = 1;
            //password edit
            IIDEAMItem ePassActionEditCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_EDIT,
                "ePassActionEditCA",
                sActionPassScreenCA);
            ePassActionEditCA["OriginX"] = "128";
            ePassActionEditCA["OriginY"] = "24";
            ePassActionEditCA["Width"] = "80";
            ePassActionEditCA["Height"] = "24";
            ePassActionEditCA["Data"] = "";
            ePassActionEditCA["Password"] = 1;
            ePassActionEditCA["ClearOnEnter"] = 1;
            // This uses the same maximum length as the start-up edit box, taken from the USER_PASS
            // row read above.
            ePassActionEditCA["MaxLength"] = drow[0]["field_len"].ToString().Trim();
            //OkButton
            IIDEAMItem bActionPassOKCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "bActionPassOKCA",
                sActionPassScreenCA);
            bActionPassOKCA["OriginX"] = "24";
            bActionPassOKCA["OriginY"] = "64";
            bActionPassOKCA["Width"] = "87";
            bActionPassOKCA["Height"] = "24";
            bActionPassOKCA["Button"] = "OK";
            //CancelButton
            IIDEAMItem bActionPassCancelCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_BUTTON,
                "bActionPassCancelCA",
                sActionPassScreenCA);
            bActionPassCancelCA["OriginX"] = "128";
            bActionPassCancelCA["OriginY"] = "64";
            bActionPassCancelCA["Width"] = "87";
            bActionPassCancelCA["Height"] = "24";
            bActionPassCancelCA["Button"] = "Cancel";
            bActionPassCancelCA["FastKey"] = 13;
            // Unlike on the start-up screen, Cancel here goes back to the application selection
            // screen.
            bActionPassCancelCA["OnPress"] = mirafenDoc.GetItemLink(sSelectApplicationScreen);

            //vInvPasswordCA
            IIDEAMItem vInvPasswordCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_VARIABLE,
                "vInvPasswordCA");
            vInvPasswordCA["DataType"] = 0;
            vInvPasswordCA["Data"] = "Invalid password!!!";
            //Check Action Pass message
            IIDEAMItem mInvPassMessageCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_MSG_ACTION,
                "mInvPassMessageCA");
            mInvPassMessageCA["Message"] = mirafenDoc.GetItemLink(vInvPasswordCA);
            mInvPassMessageCA["BoxIcon"] = 3;
            mInvPassMessageCA["OnOK(Yes)"] = mirafenDoc.GetItemLink(sActionPassScreenCA);
            mInvPassMessageCA["OnNo"] = mirafenDoc.GetItemLink(sActionPassScreenCA);
            mInvPassMessageCA["BoxTitle"] = mirafenDoc.GetItemLink("vMsgTitle");
            //refresh application actions
            IIDEAMItem oCheckActionPassCA = mirafenDoc.CreateItem(
                MIRAFENItemTypes.IT_OPER_ACTION,
                "oCheckActionPassCA");
            oCheckActionPassCA["OnExit"] = mirafenDoc.GetItemLink(ePassActionEditCA);
            bActionPassOKCA["OnPress"] = mirafenDoc.GetItemLink(oCheckActionPassCA);

            //begin add check password to actions of app select screen
            if (pdtPass.ContainsKey("STARTUP"))
            {
                // With a STARTUP password, both the splash action and the timer's action exit to
                // the password edit box instead of the selection screen, so the password comes
                // before the main screen.
                bActionPassOKSU["OnPress"] = mirafenDoc.GetItemLink(oCheckActionPassSU);
                oSplash["OnExit"] = mirafenDoc.GetItemLink(ePassActionEditSU);
                oStopTimer["OnExit"] = mirafenDoc.GetItemLink(ePassActionEditSU);

                //start of p.actions ************************************
                IIDEAMItem vActionCode1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "vActionCode1");
                // vActionCode1 and vConst1 both hold "0", so the outer IF built from them is met
                // as created.
                vActionCode1["DataType"] = 0;
                vActionCode1["Data"] = "0";
                IIDEAMItem vConst1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "vConst1");
                vConst1["DataType"] = 0;
                vConst1["Data"] = "0";
                //VariableAction1 = 0
                IIDEAMItem pvParentEqual1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_IF,
                    string.Empty,
                    oCheckActionPassSU);
                pvParentEqual1["Expression"] = "=";
                pvParentEqual1["Operand1"] = mirafenDoc.GetItemLink(vActionCode1);
                pvParentEqual1["Operand2"] = mirafenDoc.GetItemLink(vConst1);
                //VariableStartupPasswordstrCOD
                IIDEAMItem vStartupPassstrCOD = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "STARTUPPass");
                // The expected start-up password is stored as a string variable named STARTUPPass,
                // holding pdtPass["STARTUP"].
                vStartupPassstrCOD["DataType"] = 0;
                vStartupPassstrCOD["Data"] = this.pdtPass["STARTUP"];
                //ePassActionEdit1 = varStartupPasswordstrCOD
                IIDEAMItem pvParentEqual2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_IF,
                    string.Empty,
                    oCheckActionPassSU);
                // The inner IF compares the edit box with STARTUPPass. A match runs the GOTO to
                // the selection screen; anything else falls to the ELSE and shows the
                // invalid-password box.
                pvParentEqual2["Expression"] = "=";
                pvParentEqual2["Operand1"] = mirafenDoc.GetItemLink(ePassActionEditSU);
                pvParentEqual2["Operand2"] = mirafenDoc.GetItemLink(vStartupPassstrCOD);
                //if pvParentEqual2 then
                IIDEAMItem pvParentActionGoTo1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_GOTO,
                    string.Empty,
                    oCheckActionPassSU);
                pvParentActionGoTo1["GoTo"] = mirafenDoc.GetItemLink(sSelectApplicationScreen);
                //else
                IIDEAMItem pvParentelse1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_ELSE,
                    string.Empty,
                    oCheckActionPassSU);
                //mInvPassMessageSU
                IIDEAMItem mPopUpPassMessage1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_ACTION,
                    string.Empty,
                    oCheckActionPassSU);
                // This sub-action links mInvPassMessageSU as its Action, and that message's
                // buttons lead back to the password screen.
                mPopUpPassMessage1["Action"] = mirafenDoc.GetItemLink(mInvPassMessageSU);
                //endif
                IIDEAMItem pendif1 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_END_IF,
                    string.Empty,
                    oCheckActionPassSU);
                //endif
                IIDEAMItem pendif2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_END_IF,
                    string.Empty,
                    oCheckActionPassSU);
                // The two END_IFs just created close the inner IF and then the outer one.
                // GoOnEnter links the edit box to the same check action the OK button runs.
                ePassActionEditSU["GoOnEnter"] = mirafenDoc.GetItemLink(oCheckActionPassSU);
                //end add actions
            }
            else
            {
                // Without a STARTUP password, both the splash action and the timer action go
                // straight to the selection screen.
                oSplash["OnExit"] = mirafenDoc.GetItemLink(sSelectApplicationScreen);
                oStopTimer["OnExit"] = mirafenDoc.GetItemLink(sSelectApplicationScreen);
            }

            //select application actions
            if (pdtPass.ContainsKey("SETAPP"))
            {
                // With a SETAPP password, OK on the main screen goes to the CA password edit box
                // instead of dispatching at once.
                cSelectButton["OnPress"] = mirafenDoc.GetItemLink(ePassActionEditCA);
                //start of p.actions ************************************
                IIDEAMItem vActionCode2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "vActionCode2");
                // This follows the same outer IF pattern as the start-up check; vActionCode2 and
                // vConst2 both hold "0".
                vActionCode2["DataType"] = 0;
                vActionCode2["Data"] = "0";
                IIDEAMItem vConst2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "vConst2");
                vConst2["DataType"] = 0;
                vConst2["Data"] = "0";
                //VariableAction2 = 0
                IIDEAMItem pvParentEqual3 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_IF,
                    string.Empty,
                    oCheckActionPassCA);
                pvParentEqual3["Expression"] = "=";
                pvParentEqual3["Operand1"] = mirafenDoc.GetItemLink(vActionCode2);
                pvParentEqual3["Operand2"] = mirafenDoc.GetItemLink(vConst2);
                //SetAppPassstrCOD
                IIDEAMItem vSetPassstrCOD = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_VARIABLE,
                    "SETAPPPass");
                vSetPassstrCOD["DataType"] = 0;
                // SETAPPPass holds pdtPass["SETAPP"], and the inner IF compares the CA edit box
                // with it.
                vSetPassstrCOD["Data"] = this.pdtPass["SETAPP"];
                //ePassActionEdit1 = varSetPasswordstrCOD
                IIDEAMItem pvParentEqual4 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_IF,
                    string.Empty,
                    oCheckActionPassCA);
                pvParentEqual4["Expression"] = "=";
                pvParentEqual4["Operand1"] = mirafenDoc.GetItemLink(ePassActionEditCA);
                pvParentEqual4["Operand2"] = mirafenDoc.GetItemLink(vSetPassstrCOD);
                //if pvParentEqual4 then
                IIDEAMItem pvParentActionGoTo2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_GOTO,
                    string.Empty,
                    oCheckActionPassCA);
                // A match goes to sSelectApplication, the dispatch action, so the application
                // chosen in the list opens only after the password check.
                pvParentActionGoTo2["GoTo"] = mirafenDoc.GetItemLink(sSelectApplication);
                //else
                IIDEAMItem pvParentelse2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_ELSE,
                    string.Empty,
                    oCheckActionPassCA);
                //mInvPassMessageCA
                IIDEAMItem mPopUpPassMessage2 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_ACTION,
                    string.Empty,
                    oCheckActionPassCA);
                mPopUpPassMessage2["Action"] = mirafenDoc.GetItemLink(mInvPassMessageCA);
                //endif
                IIDEAMItem pendif3 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_END_IF,
                    string.Empty,
                    oCheckActionPassCA);
                //endif
                IIDEAMItem pendif4 = mirafenDoc.CreateItem(
                    MIRAFENItemTypes.IT_SUB_ACTION_END_IF,
                    string.Empty,
                    oCheckActionPassCA);
                // Pressing Enter in the edit box and pressing the OK button both run
                // oCheckActionPassCA.
                ePassActionEditCA["GoOnEnter"] = mirafenDoc.GetItemLink(oCheckActionPassCA);
                //setoperation1
                bActionPassOKCA["OnPress"] = mirafenDoc.GetItemLink(oCheckActionPassCA);
                //end add actions
            }
            else
            {
                // Without SETAPP, OK dispatches directly; this is the same link already set right
                // after the loop.
                cSelectButton["OnPress"] = mirafenDoc.GetItemLink(sSelectApplication);
            }

            // The project starts with oSplash, which drives the splash timer and shows the splash
            // screen.
            prjItm["OnStart"] = mirafenDoc.GetItemLink(oSplash);
            // GetItemCount is read after every item of this method has been created, so moving
            // this line earlier changes the stored number.
            prjItm["Password"] = mirafenDoc.GetItemCount();

            // The document builder receives the filled document, the builder path and the project
            // name before Save is called.
            OBRENEXDocBuilder obrenexDocBuilder = new OBRENEXDocBuilder();
            obrenexDocBuilder.Doc = this.mirafenDoc;
            obrenexDocBuilder.BuilderPath = this.MirafenPath;
            obrenexDocBuilder.ProjectName = projectName;
            // The project is written to ObrenexFolder + AppFileName + ".obrenex". projectName only sets
            // the document's internal name, not the file name.
            obrenexDocBuilder.Save(ObrenexFolder + this.AppFileName +  ".obrenex");

            // true is returned on every path that reaches the end; the method has no false return
            // of its own.
            return true;
        }
	}
}
