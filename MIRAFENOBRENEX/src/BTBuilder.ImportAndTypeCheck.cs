/*
 * Turns database structure tables read over ODBC into an import document for a device project, and
 * adds script blocks to mirafenDoc that check edit fields by data type. FillTables must run first.
 * It loads each database's structure tables into btwSet. From calc rows of type R with VALIDATE 1,
 * it also loads the referenced lookup tables and their column schemas into refLinks, refTables and
 * refSchemas. CreateImportApp then walks those collections and uses GetMirafenColumn and
 * GetTableParamList to turn columns into parameter strings. It builds one import action per lookup
 * row or structure table, chains them under oCallImport and saves the document. EditTypeCheck
 * works on its own, appending each field's check block to a shared screen-check block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using MIRAFEN;
using MIRAFEN.Interfaces;


namespace MIRAFEN.OBRENEX
{

   public partial class BTBuilder : IBTBuilder
   {
      /// <summary>
      /// Rebuilds btwSet and the three reference lists from scratch, so a second call drops
      /// everything loaded before. appList is a comma list of application database names, and each
      /// name is put in place of {dbname} in connectionString.
      /// </summary>
      private void FillTables(string appList)
      {
         // sysPath gets a trailing separator so that relative Reldb folders can be appended to it
         // directly further down.
         string path = sysPath;
         if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            path += Path.DirectorySeparatorChar;

         btwSet.Clear();

         // common and strings are loaded ahead of the application databases. An empty appList
         // still leaves a trailing empty name after Split, and that name takes the default table
         // list.
         string[] dbNames = ("common,strings," + appList).Split(',');

         refLinks = new SortedList<string, DataRow[]>();
         refTables = new SortedList<string, DataTable>();
         refSchemas = new SortedList<string, DataTable>();

         foreach (string dbName in dbNames)
         {
            // Each database gets its own connection, which stays open while all of its tables are
            // filled and is closed after the table loop.
            string connStr = connectionString.Replace("{dbname}", dbName);
            OdbcConnection conn = new OdbcConnection(connStr);
            conn.Open();

            DataSet dSet = new DataSet(dbName);
            // The DataSet is registered under the database name before filling; CreateImportApp
            // later iterates these keys in the list's order.
            btwSet.Add(dbName, dSet);

            string[] tableList;
            // calc is read both from common and from every application database, so refLinks can
            // hold one entry for each of them.
            switch (dbName)
            {
               case "common":
                  tableList = new string[] { "applctns", "locstru", "userstru", "screen", "pdtprog", "calc" };
                  break;
               case "strings":
                  tableList = new string[] { ResourceTableName };
                  break;
               default:
                  tableList = new string[] { "itemstru", "transtru", "calc" };
                  break;
            }



            foreach (string tableName in tableList)
            {
               // connStr is overwritten with a fixed driver template whose {dbname} is later
               // filled with the Reldb folder. conn was already built from the earlier string, so
               // the open database connection is unaffected.
               connStr = "Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;SourceDB={dbname};Exclusive=No;Collate=Machine;";

               OdbcDataAdapter dAdapter = new OdbcDataAdapter("SELECT * FROM [" + tableName + "]", conn);

               // Fill puts the rows into a table named tableName inside this database's DataSet.
               dAdapter.Fill(dSet, tableName);

               if (tableName == "calc")
               {
                  // Only rows with TYPE 'R' and VALIDATE 1 describe lookups into another table;
                  // the other calc rows play no part in the import.
                  DataRow[] rows = dSet.Tables[tableName].Select("TYPE = 'R' AND VALIDATE = 1");

                  if (rows.Length > 0)
                  {
                     // Stored per database so that CreateImportApp can build one import action per
                     // row. A database with no matching rows gets no entry at all.
                     refLinks.Add(dbName, rows);
                     foreach (DataRow r in rows)
                     {
                        // Each Reldb is loaded only once, even when several rows or databases
                        // refer to it. The trimmed value is the key in both refTables and
                        // refSchemas.
                        if (!refTables.ContainsKey(r["Reldb"].ToString().Trim()))
                        {
                           DataTable refTable = null;
                           DataSet refSet = new DataSet();

                           string path2;
                           string path3;

                           // Reldb is split into folder and table: for data\parts.dbf, path3
                           // becomes parts.dbf, path2 becomes data\, and path3 is then cut to
                           // parts. Without a backslash, LastIndexOf gives -1, so path3 is the
                           // whole value and path2 is empty.
                           path2 = r["Reldb"].ToString().Trim();
                           path3 = path2.Substring(path2.LastIndexOf(@"\") + 1);
                           path2 = path2.Substring(0, path2.Length - path3.Length);
                           // The file part must contain a dot, or Substring receives -1 and
                           // throws; everything from the last dot onward is dropped.
                           path3 = path3.Substring(0, path3.LastIndexOf("."));

                           // An empty folder means sysPath itself. A folder starting with a
                           // backslash is rooted on the first two characters of sysPath; for
                           // C:\app\ that is C:. Any other folder is taken as relative to sysPath.
                           if (path2.Length == 0)
                              path2 = path + path2;
                           else if (path2[0] == '\\')
                              path2 = path[0].ToString() + path[1] + path2;
                           else
                              path2 = path + path2;

                           // SourceDB points at the folder; the table inside it is chosen by file
                           // name in the SELECT below.
                           string refConnStr = connStr.Replace("{dbname}", path2);

                           OdbcConnection refConn = new OdbcConnection(refConnStr);
                           refConn.Open();

                           OdbcDataAdapter refdAdapter = new OdbcDataAdapter("SELECT * FROM [" + path3 + "]", refConn);

                           refdAdapter.Fill(refSet, path3);

                           // The column schema is kept per Reldb so GetMirafenColumn can look up
                           // the declared length of string columns.
                           DataTable schema = refConn.GetSchema(OdbcMetaDataCollectionNames.Columns);

                           // The schema is fetched before Close because GetSchema needs the
                           // connection open.
                           refConn.Close();

                           // refSet was created just above and filled with a single table, so
                           // index 0 is the lookup table.
                           refTable = refSet.Tables[0];

                           refSchemas.Add(r["Reldb"].ToString().Trim(), schema);
                           refTables.Add(r["Reldb"].ToString().Trim(), refTable);
                        }
                     }
                  }
               }
            }

            conn.Close();
         }
      }

      /// <summary>
      /// Returns three comma-separated numbers that describe a lookup column inside an IT_DB
      /// Parameters string; the caller puts the column name in front. A null column, as when the
      /// named field is absent from the lookup table, gives an empty string.
      /// </summary>
      private string GetMirafenColumn(DataColumn column, string relDB)
      {
         if (column == null) return string.Empty;

         Type type = column.DataType;

         string result = string.Empty;

         // Only string columns consult the schema. int maps to 1,0,0, decimal to 0,10,0, and any
         // other type to 0,20,0.
         if (type == typeof(string))
         {
            // The width comes from the ODBC column schema that FillTables saved under the same
            // Reldb, filtered by the DataTable's name, which is the file name without extension. A
            // 30-wide column gives 0,30,0. At least one schema row must match, since results[0] is
            // read without a check.
            DataTable refSchema = refSchemas[relDB];

            DataRow[] results = refSchema.Select(string.Format("table_name = '{0}' AND column_name = '{1}'", column.Table.TableName, column.ColumnName));

            result += "0," + results[0]["length"] + ",0";
         }
         else if (type == typeof(int))
            result += "1,0,0";
         else if (type == typeof(decimal))
            result += "0,10,0";
         else
            result += "0,20,0";

         return result;
      }

      /// <summary>
      /// Builds a separate import document with one import-table action per lookup row and per
      /// location, user or item structure table, all run in order from the project's OnStart. It
      /// reads btwSet, refLinks and refTables, so FillTables must have run first.
      /// </summary>
      private void CreateImportApp(int deviceCode)
      {
         IIDEAMDoc importDoc = MIRAFENDocFactory.CreateObject();

         IIDEAMItem projectItem = importDoc.CreateItem(MIRAFENItemTypes.IT_PROJECT, ImportFileName);
         projectItem["Active"] = 1;
         // deviceCode is stored as its decimal text.
         projectItem["Platform"] = deviceCode.ToString();
         projectItem["Download"] = DownloadPath;
         projectItem["ConnectWith"] = "ActiveSync";

         // taskItems collects the import actions in creation order, and that order becomes their
         // run order under oCallImport.
         ArrayList taskItems = new ArrayList();

         // create and fill an array for OdbcAdapters elements - update the item
         refMirafenTables = new SortedList<string, IIDEAMItem>();

         // For each database, its lookup imports are created before its structure-table imports.
         foreach (string dbName in btwSet.Keys)
         {
            if (refLinks.ContainsKey(dbName))
            {
               foreach (DataRow r in refLinks[dbName])
               {
                  string tableName = r["Dbtype"].ToString().Trim() + r["Result_fld"].ToString().Trim();
                  string fieldName = r["Relfld"].ToString().Trim();
                  string descField = r["Reldescfld"].ToString().Trim();

                  // FillTables loaded this Reldb while reading this same row, so the key is
                  // present.
                  DataTable refTable = refTables[r["Reldb"].ToString().Trim()];

                  DataColumn relColumn = refTable.Columns[fieldName];
                  DataColumn relDescColumn = refTable.Columns[descField];

                  // parameters lists the key field and, when it differs, the description field,
                  // each followed by GetMirafenColumn's three numbers. CODE as a 10-wide string
                  // and DESCR as a 40-wide string give CODE,0,10,0,DESCR,0,40,0.
                  string parameters = string.Format("{0},{1}", fieldName, GetMirafenColumn(relColumn, r["Reldb"].ToString().Trim()));

                  if (descField != fieldName)
                     parameters += string.Format(",{0},{1}", descField, GetMirafenColumn(relDescColumn, r["Reldb"].ToString().Trim()));


                  // create a filename to import the referenced table
                  string lTableOptionName;
                  string option;

                  lTableOptionName = "v" + tableName + "Name";
                  // The file-name variable is keyed only by tableName, so databases that import
                  // the same lookup share one variable and one .txt name. A null from GetItem
                  // means the variable does not exist yet.
                  IIDEAMItem lTableOptionItem = importDoc.GetItem(lTableOptionName);

                  if (lTableOptionItem == null)
                  {
                     lTableOptionItem = importDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, lTableOptionName);
                     lTableOptionItem["DataType"] = "0";
                     lTableOptionItem["Data"] = tableName + ".txt";
                  }

                  // creating the import Odbc Table
                  lTableOptionName = "v" + dbName + tableName;
                  // The DB item name includes the database, so each database writes its own .cdb
                  // file under its own folder.
                  IIDEAMItem lTableOptionItem2 = importDoc.CreateItem(MIRAFENItemTypes.IT_DB, lTableOptionName);
                  lTableOptionItem2["Provider"] = DownloadPath + dbName + @"\" + tableName + ".cdb";
                  lTableOptionItem2["Parameters"] = parameters;

                  // The item is still created each time; only the first one per name is recorded
                  // in refMirafenTables.
                  if (!refMirafenTables.ContainsKey(lTableOptionName))
                     refMirafenTables.Add(lTableOptionName, lTableOptionItem2);

                  // creating the operation to update
                  option = "o" + dbName + tableName;
                  // The action clears the DB table, reads the ~-delimited text file named by the
                  // shared variable from the database's folder, and deletes the file on success.
                  IIDEAMItem lOption = importDoc.CreateItem(MIRAFENItemTypes.IT_IMPORT_TABLE_ACTION, option);
                  lOption["DBTable"] = importDoc.GetItemLink(lTableOptionItem2);
                  lOption["DelimiterChar"] = "~";
                  lOption["TextFileDir"] = DownloadPath + dbName + @"\";
                  lOption["TextFileName"] = importDoc.GetItemLink(lTableOptionItem);
                  lOption["DeleteTextFileOnOK"] = 1;

                  // When key and description are the same field, one text field maps to DB field
                  // 1. Otherwise two text fields map to fields 1 and 2, matching the one or two
                  // entries in parameters.
                  if (descField == fieldName)
                  {
                     lOption["TextTable"] = "TXTFIELD1,1";
                     lOption["TablesLink"] = "1";
                  }
                  else
                  {
                     lOption["TextTable"] = "TXTFIELD1,1,TXTFIELD2,1";
                     lOption["TablesLink"] = "1,2";
                  }

                  lOption["OnOK"] = -1;
                  lOption["OnError"] = -1;
                  lOption["ClearDBTable"] = 1;

                  taskItems.Add(lOption);
               }
            }

            // Add Tables and create script for importation

            foreach (DataTable table in btwSet[dbName].Tables)
            {
               string optionSuffix = string.Empty;

               // Only location, user and item structure tables are imported. For any other table,
               // the continue in the default branch moves on to the next table in the foreach.
               switch (table.TableName)
               {
                  case "locstru":
                     optionSuffix = "location";
                     break;
                  case "userstru":
                     optionSuffix = "user";
                     break;
                  case "itemstru":
                     optionSuffix = "item";
                     break;
                  default:
                     continue;
               }

               // parameterLists[0] is the DB field list, [1] the text-field list and [2] the link
               // list, all in the same field order. A database or table that was never loaded
               // gives empty strings.
               string[] parameterLists = GetTableParamList(dbName, table.TableName);

               // create a filename to import the referenced table
               string lTableOptionName;
               string option;

               // The variable is named by suffix only, so item.txt, for example, is shared by
               // every application database.
               lTableOptionName = "v" + optionSuffix + "Name";
               IIDEAMItem lTableOptionItem = importDoc.GetItem(lTableOptionName);

               if (lTableOptionItem == null)
               {
                  lTableOptionItem = importDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, lTableOptionName);
                  lTableOptionItem["DataType"] = "0";
                  lTableOptionItem["Data"] = optionSuffix + ".txt";
               }

               // creating the import Odbc Table
               lTableOptionName = "v" + dbName + optionSuffix + "Table";
               IIDEAMItem lTableOptionItem2 = importDoc.CreateItem(MIRAFENItemTypes.IT_DB, lTableOptionName);
               lTableOptionItem2["Provider"] = DownloadPath + dbName + @"\" + optionSuffix + ".cdb";
               lTableOptionItem2["Parameters"] = parameterLists[0];

               // creating the operation to update
               option = "o" + dbName + optionSuffix;
               IIDEAMItem lOption = importDoc.CreateItem(MIRAFENItemTypes.IT_IMPORT_TABLE_ACTION, option);
               lOption["DBTable"] = importDoc.GetItemLink(lTableOptionItem2);
               lOption["DelimiterChar"] = "~";
               lOption["TextFileDir"] = DownloadPath + dbName + @"\";
               lOption["TextFileName"] = importDoc.GetItemLink(lTableOptionItem);
               lOption["DeleteTextFileOnOK"] = 1;
               lOption["TextTable"] = parameterLists[1];
               lOption["TablesLink"] = parameterLists[2];

               lOption["OnOK"] = -1;
               lOption["OnError"] = -1;
               lOption["ClearDBTable"] = 1;

               taskItems.Add(lOption);
            }

         }

         // oCallImport gets one sub-action per collected import action, linked in the order
         // gathered above.
         IIDEAMItem lImpCall = importDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oCallImport");
         lImpCall["OnExit"] = -1;
         IIDEAMItem lImprAction = null;

         for (int arrPointer = 0; arrPointer < taskItems.Count; arrPointer++)
         {
            lImprAction = importDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, lImpCall);
            lImprAction["Action"] = importDoc.GetItemLink((IIDEAMItem)taskItems[arrPointer]);
         }

         // OnStart on the project starts the whole import chain.
         projectItem["OnStart"] = importDoc.GetItemLink(lImpCall);
         projectItem["Password"] = importDoc.GetItemCount();

         // Create script file
         OBRENEXDocBuilder importBuilder = new OBRENEXDocBuilder();
         // The output path is ObrenexFolder, ImportFileName and .obrenex joined with no separator
         // added.
         importBuilder.BuilderPath = MirafenPath;
         importBuilder.Doc = importDoc;
         importBuilder.ProjectName = ImportFileName;

         importBuilder.Save(this.ObrenexFolder + this.ImportFileName + ".obrenex");

         return;
      }

      /// <summary>
      /// Reads a structure table in which each row describes one field, and returns four parallel
      /// comma lists for the fields to import. Results are cached in tableParams under dbName plus
      /// tableName, so the ODBC read happens once per pair. The four-empty-string result for an
      /// unloaded database or table is returned without being cached.
      /// </summary>
      private string[] GetTableParamList(string dbName, string tableName)
      {
         if (tableParams.ContainsKey(dbName + tableName))
            return tableParams[dbName + tableName];

         string[] result = new string[] { "", "", "", "" };

         if (!btwSet.ContainsKey(dbName) || !btwSet[dbName].Tables.Contains(tableName))
            return result;

         // The rows are read again through a fresh connection; btwSet only served to confirm the
         // table was loaded.
         string connStr = connectionString.Replace("{dbname}", dbName);

         OdbcConnection conn = new OdbcConnection(connStr);

         conn.Open();

         OdbcCommand cmd = new OdbcCommand("SELECT * FROM [" + tableName + "]", conn);

         OdbcDataReader reader = cmd.ExecuteReader();

         // i numbers only the imported fields, starting at 1, and links text fields to DB fields
         // by position.
         int i = 1;
         string separator = "";

         while (reader.Read())
         {
            string fieldMode = reader["FIELD_MODE"].ToString();
            bool importField;
            string fieldName;
            string fieldType;
            int fieldDecimals;
            int fieldLen;

            switch (tableName)
            {
               case "itemstru":
                  // For itemstru, a field is imported when its mode has K, or has R together with
                  // A or 2, or when its trimmed upper-case name is ASSIGN_LOC, whatever its mode.
                  importField = fieldMode.IndexOf('K') > -1 ||
                     (fieldMode.IndexOf('R') > -1 && fieldMode.IndexOfAny(new char[] { 'A', '2' }) > -1) ||
                     reader["FIELD_NAME"].ToString().ToUpper().Trim().Equals("ASSIGN_LOC");
                  break;
               case "transtru":
                  string fieldWhen = reader["FIELD_WHEN"].ToString();
                  // For transtru, K or R in the mode is enough, and so is any of O, I, M, R or A
                  // in FIELD_WHEN.
                  importField = fieldMode.IndexOfAny(new char[] { 'K', 'R' }) > -1 ||
                     fieldWhen.IndexOfAny(new char[] { 'O', 'I', 'M', 'R', 'A' }) > -1;
                  break;
               case "userstru":
                  importField = fieldMode.IndexOfAny(new char[] { 'K', 'R', '2' }) > -1;
                  break;
               default:
                  // locstru and any other table import only fields whose mode has K or 2. The mode
                  // checks are case-sensitive.
                  importField = fieldMode.IndexOfAny(new char[] { 'K', '2' }) > -1;
                  break;
            }

            if (importField)
            {
               fieldName = reader["FIELD_NAME"].ToString().Trim();
               fieldType = reader["FIELD_TYPE"].ToString().Trim();
               fieldDecimals = 0;
               fieldLen = 0;


               // The second number is a type code. C gives 0 with FIELD_LEN as its length, N and L
               // give 1, D gives 2 and M gives 3. Any other type gives 0 with length 0.
               switch (fieldType)
               {
                  case "C":
                     fieldLen = Convert.ToInt32(reader["FIELD_LEN"]);
                     break;
                  case "N":
                     fieldDecimals = 1;
                     break;
                  case "D":
                     fieldDecimals = 2;
                     break;
                  case "M":
                     fieldDecimals = 3;
                     break;
                  case "L":
                     fieldDecimals = 1;
                     break;
               }

               // For a locstru with CODE (C, 10, mode K) and QTY (N, mode 2), the lists become
               // CODE,0,10,0,QTY,1,0,0, then TXTFIELD1,1,TXTFIELD2,1, then 1,2, and finally
               // CODE,QTY.
               result[0] += separator + string.Format("{0},{1},{2},0", fieldName, fieldDecimals, fieldLen);
               result[1] += separator + string.Format("TXTFIELD{0},1", i);
               result[2] += separator + i.ToString();
               result[3] += separator + fieldName;

               // The separator stays empty until the first field is written, so no list starts
               // with a comma.
               separator = ",";
               i++;
            }
         }

         reader.Close();
         conn.Close();

         // The key cannot already be present, since the lookup at the top returned early for a
         // cached key.
         tableParams.Add(dbName + tableName, result);

         return result;
      }

      /// <summary>
      /// Adds script to mirafenDoc that checks the edit item checkEdit according to its DataType: 1
      /// gets a logical check, 0 a numeric check, and any other value gets nothing and returns
      /// null. The new check block exits to finishItem, and a call to it is appended to allCheck,
      /// which is created on first use, so a screen's checks run one after another.
      /// </summary>
      private IIDEAMItem EditTypeCheck(IIDEAMItem finishItem, IIDEAMItem checkEdit, string nameSuffix, ref IIDEAMItem allCheck)
      {
         if (checkEdit["DataType"].ToString() == "1") // logical data type check
         {
            // On failure, the message box returns to checkEdit whichever button is pressed.
            IIDEAMItem errLogMsgItem = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_MSG_ACTION, "LogicError" + nameSuffix);
            errLogMsgItem["Message"] = mirafenDoc.GetItemLink("vInvalidLogicalMsg");
            errLogMsgItem["BoxIcon"] = 0;
            errLogMsgItem["OnOK(Yes)"] = mirafenDoc.GetItemLink(checkEdit);
            errLogMsgItem["OnNo"] = mirafenDoc.GetItemLink(checkEdit);
            errLogMsgItem["BoxTitle"] = mirafenDoc.GetItemLink("vMsgTitle");

            IIDEAMItem checkLogBlock = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "EditCheckLogic" + nameSuffix);
            checkLogBlock["OnExit"] = mirafenDoc.GetItemLink(finishItem);

            // vOperError is cleared first, so the block reports only its own result.
            IIDEAMItem action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, checkLogBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand1"] = mirafenDoc.GetItemLink("vFalse");

            // The IF and ELSE IF branches are empty, so a value equal to vEmptyString, vOperConst0
            // or vOperConst1 falls through to END IF with no error. Any other value reaches ELSE,
            // which sets vOperError, shows the message and jumps back to checkEdit.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, checkLogBlock);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink(checkEdit);
            action["Operand2"] = mirafenDoc.GetItemLink("vEmptyString");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, checkLogBlock);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink(checkEdit);
            action["Operand2"] = mirafenDoc.GetItemLink("vOperConst0");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, checkLogBlock);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink(checkEdit);
            action["Operand2"] = mirafenDoc.GetItemLink("vOperConst1");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, checkLogBlock);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, checkLogBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand1"] = mirafenDoc.GetItemLink("vTrue");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, checkLogBlock);

            action["Action"] = mirafenDoc.GetItemLink(errLogMsgItem);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, checkLogBlock);
            action["GoTo"] = mirafenDoc.GetItemLink(checkEdit);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, checkLogBlock);

            // allCheck is passed by ref. The first call for a screen creates oScreenCheck, named
            // with that call's nameSuffix, and later calls append to it. Its opening assignment
            // clears vOperError once for the whole screen.
            if (allCheck == null)
            {
               // Creating an screen check code
               allCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oScreenCheck" + nameSuffix);

               action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, allCheck);
               action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
               action["Operand1"] = mirafenDoc.GetItemLink("vFalse");
            }

            // Each block runs only while vOperError is still false, so the first failing check on
            // a screen skips all the checks after it.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, allCheck);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand2"] = mirafenDoc.GetItemLink("vFalse");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, allCheck);
            action["Action"] = mirafenDoc.GetItemLink(checkLogBlock);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, allCheck);

            return checkLogBlock;
         }
         else if (checkEdit["DataType"].ToString() == "0") // decimal
         {
            // Same layout as the logical branch, but the block walks the text character by
            // character.
            IIDEAMItem errDecMsgItem = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_MSG_ACTION, "MsgDecimalError" + nameSuffix);
            errDecMsgItem["Message"] = mirafenDoc.GetItemLink("vInvalidDecimalMsg");
            errDecMsgItem["BoxIcon"] = 0;
            errDecMsgItem["OnOK(Yes)"] = mirafenDoc.GetItemLink(checkEdit);
            errDecMsgItem["OnNo"] = mirafenDoc.GetItemLink(checkEdit);
            errDecMsgItem["BoxTitle"] = mirafenDoc.GetItemLink("vMsgTitle");

            IIDEAMItem strippCheckBlock = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oEditCheckDec" + nameSuffix);
            strippCheckBlock["OnExit"] = mirafenDoc.GetItemLink(finishItem);

            // Loop state: vOperCounter starts at the text length, vOperString at the field's
            // value, and vDotCounter and vOperError start from vFalse.
            IIDEAMItem action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_LEN, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperCounter");
            action["Operand"] = mirafenDoc.GetItemLink(checkEdit);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand1"] = mirafenDoc.GetItemLink("vFalse");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vDotCounter");
            action["Operand1"] = mirafenDoc.GetItemLink("vFalse");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperString");
            action["Operand1"] = mirafenDoc.GetItemLink(checkEdit);

            // While the counter is above vFalse, the first character of vOperString is copied into
            // vOperChar and classified.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_WHILE, string.Empty, strippCheckBlock);
            action["Operand1"] = mirafenDoc.GetItemLink("vOperCounter");
            action["Operand2"] = mirafenDoc.GetItemLink("vFalse");
            action["Expression"] = ">";

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_MID, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperChar");
            action["String"] = mirafenDoc.GetItemLink("vOperString");
            action["Start"] = "1";
            action["Length"] = "1";

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, strippCheckBlock);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink("vOperChar");
            action["Operand2"] = mirafenDoc.GetItemLink("vOperConst0");

            // Together with the branch above, this yields empty branches for vOperConst0 through
            // vOperConst9, so a match on any of them passes with no effect.
            for (int countDec = 1; countDec < 10; countDec++)
            {
               action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, strippCheckBlock);
               action["Expression"] = "=";
               action["Operand1"] = mirafenDoc.GetItemLink("vOperChar");
               action["Operand2"] = mirafenDoc.GetItemLink("vOperConst" + countDec);
            }

            // A vOperDot match adds vTrue to vDotCounter rather than failing at once; the count is
            // judged after the loop.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, strippCheckBlock);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink("vOperChar");
            action["Operand2"] = mirafenDoc.GetItemLink("vOperDot");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, strippCheckBlock);
            action["Operand1"] = mirafenDoc.GetItemLink("vDotCounter");
            action["Operator"] = "+";
            action["Operand2"] = mirafenDoc.GetItemLink("vTrue");
            action["AssignTo"] = mirafenDoc.GetItemLink("vDotCounter");

            // Any other character sets vOperError. The loop still runs to the end, and the message
            // is shown only once, below.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, strippCheckBlock);
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand1"] = mirafenDoc.GetItemLink("vTrue");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, strippCheckBlock);

            // MID from position 2 drops the character just checked, and the counter goes down by
            // vTrue to match.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_MID, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperString");
            action["String"] = mirafenDoc.GetItemLink("vOperString");
            action["Start"] = "2";
            action["Length"] = "100";

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, strippCheckBlock);
            action["Operand1"] = mirafenDoc.GetItemLink("vOperCounter");
            action["Operator"] = "-";
            action["Operand2"] = mirafenDoc.GetItemLink("vTrue");
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperCounter");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_WHILE, string.Empty, strippCheckBlock);

            // After the loop, a dot count above vTrue is an error; 1.2.3, for example, adds to
            // vDotCounter twice.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, strippCheckBlock);
            action["Expression"] = ">";
            action["Operand1"] = mirafenDoc.GetItemLink("vDotCounter");
            action["Operand2"] = mirafenDoc.GetItemLink("vTrue");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, strippCheckBlock);
            action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand1"] = mirafenDoc.GetItemLink("vTrue");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, strippCheckBlock);

            // Either kind of error, a bad character or too many dots, shows the message and
            // returns to checkEdit.
            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, strippCheckBlock);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand2"] = mirafenDoc.GetItemLink("vTrue");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, strippCheckBlock);
            action["Action"] = mirafenDoc.GetItemLink(errDecMsgItem);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, strippCheckBlock);
            action["GoTo"] = mirafenDoc.GetItemLink(checkEdit);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, strippCheckBlock);

            // Same shared screen-check handling as in the logical branch.
            if (allCheck == null)
            {
               // Creating an screen check code
               allCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oScreenCheck" + nameSuffix);

               action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, allCheck);
               action["AssignTo"] = mirafenDoc.GetItemLink("vOperError");
               action["Operand1"] = mirafenDoc.GetItemLink("vFalse");
            }

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, allCheck);
            action["Expression"] = "=";
            action["Operand1"] = mirafenDoc.GetItemLink("vOperError");
            action["Operand2"] = mirafenDoc.GetItemLink("vFalse");

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, allCheck);
            action["Action"] = mirafenDoc.GetItemLink(strippCheckBlock);

            action = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, allCheck);

            return strippCheckBlock;
         }

         // Any other DataType creates no items and leaves allCheck as it was.
         return null;
      }
   }
}
