/*
 * Generates, in the shared item document, the variables, screens, record queries and scripted
 * actions of one transaction application, and returns its action menu screen as the entry point.
 * Configuration flags are read first from btwSet: the "common" set and the set keyed by appl_no
 * minus its last two characters. Items are then created under one folder. Event bindings such as
 * OnPress, GoOnEnter and OnExit are set after their targets exist. At run time control goes from
 * the menu, through an optional password check, to the work screen, where user, location and item
 * entries are validated before a perform button writes one record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
    public partial class BTBuilder : IBTBuilder
    {
        /// <summary>
        /// Takes the application number, the screen to return to when the application is changed,
        /// the title, the number written into every record, the caller's user and location table
        /// items, and the inventory flag. Reads configuration, builds four screens and about forty
        /// scripts, and returns the action menu screen. Several table lookups index rows[0] or
        /// res[n] without a length check, so a missing USER_NO, USER_PASS, LOC_DESC or ITEM_NO
        /// structure row, or too few captions, throws IndexOutOfRangeException. appl_no shorter
        /// than two characters makes Remove throw.
        /// </summary>
        private IIDEAMItem AddLocalAppl(string appl_no, IIDEAMItem sSelectAppl, string ApplName, string ApplNumber,
                                        IIDEAMItem dUserTable, IIDEAMItem dLocationTable, bool invMode)
        {
            // Each pdtprog flag below uses the first row whose COMMAND matches and is true only
            // when that row's trimmed Field1 is exactly "1". A missing row leaves the flag false,
            // so " 1 " counts as on but "yes" or "2" do not.
            DataTable common_cfg = btwSet["common"].Tables["pdtprog"];
            // определяем, будет ли запрашиваться пикинг в форс-режиме
            bool force_pick = false;
            // force_pick is read by oGetItemDetails. When it is set, the record count from the
            // item query stands, so the item must exist in the table. When it is clear, that count
            // is overwritten with the length of the typed id, so any non-empty id passes.
            DataRow[] dr_cfg = common_cfg.Select("COMMAND = 'Force_Pick'");
            if (dr_cfg.Length != 0)
                force_pick = dr_cfg[0]["Field1"].ToString().Trim() == "1";
            // определяем, имеются ли справочники для пользователей и территорий
            // определяем, нужно ли сделать список территорий или имя территории вводить вручную
            bool user_lookup = false;
            // user_lookup is read by oGetUserDetails. When it is false, the record count from the
            // user query is replaced by the length of the typed user id, so any non-empty entry is
            // accepted as a user.
            dr_cfg = common_cfg.Select("COMMAND = 'LUSRLOOK'");
            if (dr_cfg.Length != 0)
                user_lookup = dr_cfg[0]["Field1"].ToString().Trim() == "1";
            bool loc_lookup = false;
            // loc_lookup decides how both location checks validate an entry. When it is set, they
            // query the location table for a row whose LOC_DESC equals the entry. When it is
            // clear, they only measure the entry's length, so any non-empty text passes.
            dr_cfg = common_cfg.Select("COMMAND = 'LLOCLOOK'");
            if (dr_cfg.Length != 0)
                loc_lookup = dr_cfg[0]["Field1"].ToString().Trim() == "1";
            //
            // определяем ключ к продукции на основе ID заявки
            //
            string pkey = appl_no.Remove(appl_no.Length - 2);
            // Определяем, нужно ли сделать список продукции или ввод номера вручную (item_no = item_desc)
            DataTable item_prod = btwSet[pkey].Tables["itemstru"];
            bool item_lookup = false;
            // The item structure row for item_desc turns item_lookup on when its field_mode
            // contains the character '2' anywhere, so "2" and "12" both count. When it is on, the
            // item list shows ITEM_DESC, and a picked description is turned back into ITEM_NO by a
            // query. When it is off, the list shows ITEM_NO and the pick is copied straight into
            // the item edit.
            DataRow[] dr_prod = item_prod.Select("field_name = 'item_desc'");
            if (dr_prod.Length != 0)
                item_lookup = dr_prod[0]["field_mode"].ToString().Contains("2");
            //
            // определяем, нужно ли сделать список пользователей или ввод номера вручную (user_no = user_name)
            //
            bool user_lookup2 = false;
            DataTable user_table = btwSet["common"].Tables["userstru"];
            // user_lookup2 works the same way for users, through the user_name row of the common
            // user structure. When it is on, the user list shows USER_NAME and oSelectUserFromList
            // looks the name up to fill USER_NO. When it is off, the list shows USER_NO, which is
            // copied directly into the user edit.
            DataRow[] dr_user = user_table.Select("field_name = 'user_name'");
            if (dr_user.Length != 0)
                user_lookup2 = dr_user[0]["field_mode"].ToString().Contains("2");
            //
            // определяем, нужно ли сделать selection по территории
            //
            string sublocation_field = string.Empty;
            DataTable loc_field_tab = btwSet["common"].Tables["locstru"];
            // The LIKE '%2%' filter keeps every location structure row whose field_mode contains
            // '2', and only the first row returned is used. When such a row exists, its field name
            // becomes sublocation_field: location lists show that column, and a pick is resolved
            // back to LOC_DESC through a location query. When none exists, sublocation_field stays
            // empty and the lists show LOC_DESC.
            DataRow[] dr_loc_field = loc_field_tab.Select("field_mode like '%2%'");
            if (dr_loc_field.Length != 0)
                sublocation_field = dr_loc_field[0]["field_name"].ToString().Trim();
            //
            // определяем, нужно ли сравнивать пользователя на собственное оборудование
            //
            bool use_keepuser = false;
            // The calc table is optional, so Contains guards the lookup. use_keepuser is set only
            // when some row has all four values TYPE D, DBTYPE U, RESULT_FLD USER_NO and OPERATOR
            // K. When it is set, oGetUserDetails stores each accepted user in vKeepUser, and
            // oClearWorkScreen puts that user back into the user edit after blanking it.
            if (btwSet["common"].Tables.Contains("calc"))
            {
                DataTable calc_tab = btwSet["common"].Tables["calc"];
                DataRow[] matrix = calc_tab.Select("TYPE = 'D' AND DBTYPE = 'U' AND RESULT_FLD = 'USER_NO' AND OPERATOR = 'K'");
                use_keepuser = (0 != matrix.Length);
            }

            // Создание переменных для new_appl
            IIDEAMItem appl_group = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_FOLDER, appl_no);
            // pkey is appl_no with its last two characters removed; for example, "ST0301" gives
            // "ST03". It selects the per-application dataset in btwSet for the item, transaction
            // and caption structures. Index 0 of the returned parameter list becomes the item
            // table's Parameters, while index 3 is used further down as the comma-separated column
            // list.
            string[] table_params = GetTableParamList(pkey, "itemstru");
            IIDEAMItem dItemTable = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_DB, "dItemTable" + pkey, appl_group);
            // The path is plain concatenation: DownloadPath, then pkey, then "\item.cdb". With
            // pkey "ST03" the file name ends in "ST03\item.cdb". If DownloadPath has no trailing
            // separator, pkey is glued onto its last folder name.
            dItemTable["Provider"] = string.Format("{0}{1}\\{2}.cdb", DownloadPath, pkey, "item");
            dItemTable["Parameters"] = table_params[0];

            // vTrue and vFalse hold 1 and 0. vFalse is the zero that vCounter and vUseLocation are
            // compared with, both flags are assigned into vUseLocation and vSLoc, and vTrue also
            // resets the quantity edit in the write scripts.
            IIDEAMItem vTrue = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTrue" + appl_no, appl_group);
            vTrue["DataType"] = 1;
            vTrue["Data"] = 1;
            IIDEAMItem vFalse = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vFalse" + appl_no, appl_group);
            vFalse["DataType"] = 1;
            vFalse["Data"] = 0;
            // vSLoc tells the shared list-selection script where a picked location goes: 1 means
            // the source location edit and 0 the target. The two show-location-list scripts set it
            // just before the list is displayed.
            IIDEAMItem vSLoc = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vSLoc" + appl_no, appl_group);
            vSLoc["DataType"] = 1;
            vSLoc["Data"] = 0;
            // vDataFilePath is named in the second segment of every write script's Parameters. It
            // is built by plain concatenation of DownloadPath and DataFileName.
            IIDEAMItem vDataFilePath = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vDataFilePath" + appl_no, appl_group);
            vDataFilePath["DataType"] = 0;
            vDataFilePath["Data"] = DownloadPath + DataFileName;
            // vUseLocation is set by each action script. It is 1 for Move, and for Add and
            // Physical outside inventory mode; it is 0 for Check In and Check Out, and for Add and
            // Physical in inventory mode. oGetUserDetails reads it to decide where focus goes
            // after a valid user.
            IIDEAMItem vUseLocation = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vUseLocation" + appl_no, appl_group);
            vUseLocation["DataType"] = 1;
            vUseLocation["Data"] = 0;
            // vItemLocation receives the ASSIGN_LOC column from oGetRecItemLocation. Outside
            // inventory mode it supplies the sixth field of the Check Out record.
            IIDEAMItem vItemLocation = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vItemLocation" + appl_no, appl_group);
            vItemLocation["DataType"] = 0;
            vItemLocation["Data"] = string.Empty;
            // vStringNotIn is written into the details label beside a user, location or item entry
            // when that entry fails its check.
            IIDEAMItem vStringNotIn = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vStringNotIn" + appl_no, appl_group);
            vStringNotIn["DataType"] = 0;
            vStringNotIn["Data"] = "Not in lookup";
            // vInvPassword is the text of mInvPassMessage, which oCheckActionPass runs whenever
            // the typed password differs from the configured one.
            IIDEAMItem vInvPassword = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vInvPassword" + appl_no, appl_group);
            vInvPassword["DataType"] = 0;
            vInvPassword["Data"] = "Invalid password!!!";

            // These caption variables switch with invMode: Check In and Check Out become Restock
            // and Consume in inventory mode, while Move, Add and Physical keep one caption.
            IIDEAMItem vTransCheckIn = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTransCheckIn" + appl_no, appl_group);
            vTransCheckIn["DataType"] = 0;
            if (!invMode)
                vTransCheckIn["Data"] = "Check In";
            else
                vTransCheckIn["Data"] = "Restock";
            IIDEAMItem vTransCheckOut = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTransCheckOut" + appl_no, appl_group);
            vTransCheckOut["DataType"] = 0;
            if (!invMode)
                vTransCheckOut["Data"] = "Check Out";
            else
                vTransCheckOut["Data"] = "Consume";
            IIDEAMItem vTransMove = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTransMove" + appl_no, appl_group);
            vTransMove["DataType"] = 0;
            vTransMove["Data"] = "Move";
            IIDEAMItem vTransAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTransAdd" + appl_no, appl_group);
            vTransAdd["DataType"] = 0;
            vTransAdd["Data"] = "Add";
            IIDEAMItem vTransPhysical = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTransPhysical" + appl_no, appl_group);
            vTransPhysical["DataType"] = 0;
            vTransPhysical["Data"] = "Physical";

            // vActionCode holds the current action as a digit string, compared with the vConst
            // variables. As assigned by the action scripts below, 1 is Check Out, 2 Check In, 3
            // Move, 5 Add, 6 Physical and 7 Change Application. Its start value "0" matches no
            // branch of any chain that tests it.
            IIDEAMItem vActionCode = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vActionCode" + appl_no, appl_group);
            vActionCode["DataType"] = 0;
            vActionCode["Data"] = "0";
            // These text constants are the right-hand operands when vActionCode is compared.
            // vConst1 also seeds the quantity edit when the work screen is cleared in inventory
            // mode.
            IIDEAMItem vConst0 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst0" + appl_no, appl_group);
            vConst0["DataType"] = 0;
            vConst0["Data"] = "0";
            IIDEAMItem vConst1 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst1" + appl_no, appl_group);
            vConst1["DataType"] = 0;
            vConst1["Data"] = "1";
            IIDEAMItem vConst2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst2" + appl_no, appl_group);
            vConst2["DataType"] = 0;
            vConst2["Data"] = "2";
            IIDEAMItem vConst3 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst3" + appl_no, appl_group);
            vConst3["DataType"] = 0;
            vConst3["Data"] = "3";
            IIDEAMItem vConst4 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst4" + appl_no, appl_group);
            vConst4["DataType"] = 0;
            vConst4["Data"] = "4";
            IIDEAMItem vConst5 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst5" + appl_no, appl_group);
            vConst5["DataType"] = 0;
            vConst5["Data"] = "5";
            IIDEAMItem vConst6 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst6" + appl_no, appl_group);
            vConst6["DataType"] = 0;
            vConst6["Data"] = "6";
            IIDEAMItem vConst7 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst7" + appl_no, appl_group);
            vConst7["DataType"] = 0;
            vConst7["Data"] = "7";
            // vEmptyStr is the source of every assignment that blanks an edit or a details label
            // in the clear and end-of-transaction scripts.
            IIDEAMItem vEmptyStr = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vEmptyStr" + appl_no, appl_group);
            vEmptyStr["DataType"] = 0;
            vEmptyStr["Data"] = "";
            IIDEAMItem vLocDesc = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vLocDesc" + appl_no, appl_group);
            vLocDesc["DataType"] = 0;
            vLocDesc["Data"] = string.Empty;
            IIDEAMItem vConstInvUser = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConstInvUser" + appl_no, appl_group);
            vConstInvUser["DataType"] = 0;
            vConstInvUser["Data"] = "Failed";
            IIDEAMItem vConstErrorStr = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConstErrorStr" + appl_no, appl_group);
            vConstErrorStr["DataType"] = 0;
            vConstErrorStr["Data"] = "Failed";
            IIDEAMItem vConstSuccessStr = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConstSuccessStr" + appl_no, appl_group);
            vConstSuccessStr["DataType"] = 0;
            vConstSuccessStr["Data"] = "Completed Successfully";

            IIDEAMItem vItemID = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vItemID" + appl_no, appl_group);
            vItemID["DataType"] = 0;
            vItemID["Data"] = "";
            IIDEAMItem vUserID = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vUserID" + appl_no, appl_group);
            vUserID["DataType"] = 0;
            vUserID["Data"] = "";
            // vCounter is one slot shared by all checks. Record queries store their RecCount in
            // it, LEN steps store an entry's length in it, and each validation script then
            // compares it with vFalse. Because every check reuses it, a script must set it
            // immediately before testing it, or the test reads a stale count from another check.
            IIDEAMItem vCounter = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vCounter" + appl_no, appl_group);
            vCounter["DataType"] = 1;
            // vStringResult receives the formatted record in each write script's first Parameters
            // segment and is named again, together with vDataFilePath, in the second.
            // oGetRecUserNext and oGetRecItemNext also list it in their Parameters.
            IIDEAMItem vStringResult = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vStringResult" + appl_no, appl_group);
            vStringResult["DataType"] = 0;
            // These three variables are created with mask strings as their data. vFullDate and
            // vFullTime fill fields 13 and 14 of every record, and vFullDate2 is the left operand
            // of the vTranSeq sum in oGetTran_seq.
            IIDEAMItem vFullDate = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vFullDate" + appl_no, appl_group);
            vFullDate["DataType"] = 2;
            vFullDate["Data"] = "yyyy.mm.dd";
            IIDEAMItem vFullTime = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vFullTime" + appl_no, appl_group);
            vFullTime["DataType"] = 2;
            vFullTime["Data"] = "hh:nn:ss";
            IIDEAMItem vFullDate2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vFullDate2" + appl_no, appl_group);
            vFullDate2["DataType"] = 2;
            vFullDate2["Data"] = "yyyymmdd";
            // The start text of vTranSeq is replaced when oGetTran_seq assigns vFullDate2 plus the
            // seconds total.
            IIDEAMItem vTranSeq = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTranSeq" + appl_no, appl_group);
            vTranSeq["DataType"] = 0;
            vTranSeq["Data"] = "Completed Successfully";

            // vSeconds, vMinutes and vHours carry the masks "s", "n" and "h". Together with
            // vAllSeconds, vConst60 and vTemp they feed the seconds arithmetic in oGetTran_seq.
            IIDEAMItem vSeconds = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vSeconds" + appl_no, appl_group);
            vSeconds["DataType"] = 2;
            vSeconds["Data"] = "s";
            IIDEAMItem vMinutes = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vMinutes" + appl_no, appl_group);
            vMinutes["DataType"] = 2;
            vMinutes["Data"] = "n";
            IIDEAMItem vHours = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vHours" + appl_no, appl_group);
            vHours["DataType"] = 2;
            vHours["Data"] = "h";
            IIDEAMItem vAllSeconds = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vAllSeconds" + appl_no, appl_group);
            vAllSeconds["DataType"] = 1;
            IIDEAMItem vConst60 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vConst60" + appl_no, appl_group);
            vConst60["DataType"] = 1;
            vConst60["Data"] = 60;
            // vTemp is a scratch slot in that arithmetic; its start value of 60 is overwritten by
            // an assignment before it is first read.
            IIDEAMItem vTemp = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTemp" + appl_no, appl_group);
            vTemp["DataType"] = 1;
            vTemp["Data"] = 60;
            IIDEAMItem vTempString = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vTempString" + appl_no, appl_group);
            vTempString["DataType"] = 0;
            vTempString["Data"] = string.Empty;
            IIDEAMItem vListSeparator = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vListSeparator" + appl_no, appl_group);
            vListSeparator["DataType"] = 0;
            vListSeparator["Data"] = " - ";
            // vKeepUser stays empty until oGetUserDetails, with use_keepuser set, copies an
            // accepted user id into it. oClearWorkScreen then copies it back into the user edit.
            IIDEAMItem vKeepUser = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vKeepUser" + appl_no, appl_group);
            vKeepUser["DataType"] = 0;
            IIDEAMItem vMsgInvalidUser = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vMsgInvalidUser" + appl_no, appl_group);
            vMsgInvalidUser["DataType"] = 0;
            vMsgInvalidUser["Data"] = "Invalid User";
            IIDEAMItem vMsgInvalidItem = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vMsgInvalidItem" + appl_no, appl_group);
            vMsgInvalidItem["DataType"] = 0;
            vMsgInvalidItem["Data"] = "Invalid Item";
            //
            // 2) создать экран Select_Action
            //
            IIDEAMItem sSelectActionScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sSelectActionScreen" + appl_no, appl_group);
            // The action menu fills the form; the first menu entry's vertical position depends on
            // invMode.
            sSelectActionScreen["MaxSizeX"] = BTFormWidth;
            sSelectActionScreen["MaxSizeY"] = BTFormHeight;
            sSelectActionScreen["SizeX"] = BTFormWidth;
            sSelectActionScreen["SizeY"] = BTFormHeight;

            // Outside inventory mode the menu reads res[0] to res[3]; in inventory mode it reads
            // only res[0] to res[2]. GetCommonCaptions must therefore return at least four, or
            // three, entries.
            string[] res = GetCommonCaptions(pkey);

            // This is the title bar with the application name. It sits at y 25 in inventory mode
            // instead of 8, following the menu, which starts one 32-unit slot lower there.
            IIDEAMItem cSelectActionStatic = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cSelectActionStatic" + appl_no, sSelectActionScreen);

            cSelectActionStatic["OriginX"] = "0";
            cSelectActionStatic["Height"] = "25";
            cSelectActionStatic["Width"] = BTFormWidth;
            cSelectActionStatic["Data"] = ApplName.Trim();
            cSelectActionStatic["BkColor"] = 1;
            cSelectActionStatic["Align"] = 2;
            if (!invMode)
            {
                cSelectActionStatic["OriginY"] = "8";
            }
            else
            {
                cSelectActionStatic["OriginY"] = "25";
            }

            // The buttons are declared out of menu order. cSelectActionButton2 is entry 1 and is
            // bound later to oActionCheckOut (code 1); cSelectActionButton1 is entry 2 and is
            // bound to oActionCheckIn (code 2). Each FastKey equals the digit at the start of its
            // caption.
            IIDEAMItem cSelectActionButton2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectActionButton2" + appl_no, sSelectActionScreen);

            cSelectActionButton2["OriginX"] = "40";
            cSelectActionButton2["Width"] = "160";
            cSelectActionButton2["Height"] = "25";
            cSelectActionButton2["Button"] = "1 - " + res[0];
            cSelectActionButton2["FastKey"] = 1;
            if (!invMode)
            {
                cSelectActionButton2["OriginY"] = "40";
            }
            else
            {
                cSelectActionButton2["OriginY"] = "72";
            }

            // Outside inventory mode the entries sit at y 40, 72, 104 and 136, 32 apart. In
            // inventory mode the first three move down one slot to 72, 104 and 136, because the
            // fourth entry is not created and they take its place.
            IIDEAMItem cSelectActionButton1 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectActionButton1" + appl_no, sSelectActionScreen);

            cSelectActionButton1["OriginX"] = "40";
            cSelectActionButton1["Width"] = "160";
            cSelectActionButton1["Height"] = "25";
            cSelectActionButton1["Button"] = "2 - " + res[1];
            cSelectActionButton1["FastKey"] = 2;
            if (!invMode)
            {
                cSelectActionButton1["OriginY"] = "72";
            }
            else
            {
                cSelectActionButton1["OriginY"] = "104";
            }

            // Entry 3 is bound to oActionMove. It takes res[3] outside inventory mode, where
            // res[2] labels the reserve entry, and res[2] in inventory mode, where that entry does
            // not exist.
            IIDEAMItem cSelectActionButton4 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectActionButton4" + appl_no, sSelectActionScreen);

            cSelectActionButton4["OriginX"] = "40";
            cSelectActionButton4["Width"] = "160";
            cSelectActionButton4["Height"] = "25";
            cSelectActionButton4["FastKey"] = 3;
            if (!invMode)
            {
                cSelectActionButton4["OriginY"] = "104";
                cSelectActionButton4["Button"] = "3 - " + res[3];
            }
            else
            {
                cSelectActionButton4["OriginY"] = "136";
                cSelectActionButton4["Button"] = "3 - " + res[2];
            }

            // The reserve entry exists only outside inventory mode and stays null otherwise. Its
            // OnPress is set near the end under the same !invMode test, so the null is never
            // dereferenced.
            IIDEAMItem cSelectActionButton3 = null;
            if (!invMode)
            {
                cSelectActionButton3 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectActionButton3" + appl_no, sSelectActionScreen);
                cSelectActionButton3["OriginX"] = "40";
                cSelectActionButton3["OriginY"] = "136";
                cSelectActionButton3["Width"] = "160";
                cSelectActionButton3["Height"] = "25";
                cSelectActionButton3["Button"] = "4 - " + res[2];
                cSelectActionButton3["FastKey"] = 4;
            }

            // Entries after the missing fourth one shift down a number. Add is 4 and Physical is 5
            // in inventory mode, and 5 and 6 otherwise, so each caption digit still equals its
            // FastKey.
            IIDEAMItem cSelectActionButton5 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectActionButton5" + appl_no, sSelectActionScreen);

            cSelectActionButton5["OriginX"] = "40";
            cSelectActionButton5["OriginY"] = "168";
            cSelectActionButton5["Width"] = "160";
            cSelectActionButton5["Height"] = "25";
            if (invMode)
            {
                cSelectActionButton5["Button"] = "4 - Add";
                cSelectActionButton5["FastKey"] = 4;
            }
            else
            {
                cSelectActionButton5["Button"] = "5 - Add";
                cSelectActionButton5["FastKey"] = 5;
            }

            // The Physical entry is bound to oActionPhysical, which sets action code 6.
            IIDEAMItem cSelectActionButton6 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectActionButton6" + appl_no, sSelectActionScreen);

            cSelectActionButton6["OriginX"] = "40";
            cSelectActionButton6["OriginY"] = "200";
            cSelectActionButton6["Width"] = "160";
            cSelectActionButton6["Height"] = "25";
            if (invMode)
            {
                cSelectActionButton6["Button"] = "5 - " + GetCommonResource(1849);
                cSelectActionButton6["FastKey"] = 5;
            }
            else
            {
                cSelectActionButton6["Button"] = "6 - " + GetCommonResource(1849);
                cSelectActionButton6["FastKey"] = 6;
            }

            // Change Application shares FastKey 13 with the two Cancel buttons. Its OnPress
            // depends on whether pdtPass has a SETAPP password.
            IIDEAMItem cSelectChangeApplication = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectChangeApplication" + appl_no, sSelectActionScreen);
            cSelectChangeApplication["OriginX"] = "40";
            cSelectChangeApplication["OriginY"] = "232";
            cSelectChangeApplication["Width"] = "160";
            cSelectChangeApplication["Height"] = "25";
            cSelectChangeApplication["Button"] = GetCommonResource(1039);
            cSelectChangeApplication["FastKey"] = 13;

            //
            // 3) создать экран Set_Data1
            //
            IIDEAMItem sSelectItemScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sSelectItemScreen" + appl_no, appl_group);
            // One selection screen serves users, items and locations. Whichever list query ran
            // last fills the list box, and the show-list scripts make only the matching OK button
            // visible, so the pick reaches the right handler.
            sSelectItemScreen["MaxSizeX"] = BTFormWidth;
            sSelectItemScreen["MaxSizeY"] = BTFormHeight;
            sSelectItemScreen["SizeX"] = BTFormWidth;
            sSelectItemScreen["SizeY"] = BTFormHeight;

            // The width BTFormWidth - EditBoxHeight leaves a margin equal to the edit height on
            // the right; the list box uses the same width.
            IIDEAMItem cSelectItemLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cSelectItemLabel" + appl_no, sSelectItemScreen);

            cSelectItemLabel["OriginX"] = 10;
            cSelectItemLabel["OriginY"] = 8;
            cSelectItemLabel["Width"] = BTFormWidth - EditBoxHeight;
            cSelectItemLabel["Height"] = LabelHeight;
            cSelectItemLabel["Data"] = GetCommonResource(827);
            cSelectItemLabel["BkColor"] = 1;
            cSelectItemLabel["Align"] = 2;

            IIDEAMItem cSelectItemButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectItemButton" + appl_no, sSelectItemScreen);

            // The three OK buttons share one position. Only the one made visible by oShowItemList,
            // oShowUserList or oShow(S)LocationList can be seen, and its OnPress chooses the
            // script that reads the selection.
            cSelectItemButton["OriginX"] = EditBoxHeight;
            cSelectItemButton["OriginY"] = btFormHeight - ButtonHeight - 8;
            cSelectItemButton["Width"] = ButtonWidth;
            cSelectItemButton["Height"] = ButtonHeight;
            cSelectItemButton["Button"] = "OK";

            IIDEAMItem cSelectUserButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectUserButton" + appl_no, sSelectItemScreen);

            cSelectUserButton["OriginX"] = EditBoxHeight;
            cSelectUserButton["OriginY"] = btFormHeight - ButtonHeight - 8;
            cSelectUserButton["Width"] = ButtonWidth;
            cSelectUserButton["Height"] = ButtonHeight;
            cSelectUserButton["Button"] = "OK";

            IIDEAMItem cSelectLocationButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cSelectLocationButton" + appl_no, sSelectItemScreen);

            cSelectLocationButton["OriginX"] = EditBoxHeight;
            cSelectLocationButton["OriginY"] = btFormHeight - ButtonHeight - 8;
            cSelectLocationButton["Width"] = ButtonWidth;
            cSelectLocationButton["Height"] = ButtonHeight;
            cSelectLocationButton["Button"] = "OK";

            // The Cancel button is placed right-aligned by subtracting its width and the
            // edit-height margin from the form width. It is bound near the end to the user edit on
            // the work screen.
            IIDEAMItem cCancelSelect = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "cCancelSelect" + appl_no, sSelectItemScreen);

            cCancelSelect["OriginX"] = btFormWidth - ButtonWidth - EditBoxHeight;
            cCancelSelect["OriginY"] = btFormHeight - ButtonHeight - 8;
            cCancelSelect["Width"] = ButtonWidth;
            cCancelSelect["Height"] = ButtonHeight;
            cCancelSelect["Button"] = GetCommonResource(2348);
            cCancelSelect["FastKey"] = 13;

            // bItemListBox is the single list box that every list query targets and every select
            // script reads.
            IIDEAMItem bItemListBox = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_LIST_BOX, "bItemListBox" + appl_no, sSelectItemScreen);

            bItemListBox["OriginX"] = 10;
            bItemListBox["OriginY"] = 30;
            bItemListBox["Width"] = btFormWidth - EditBoxHeight;
            // The height runs from y 30 down to just above the button row. With btFormHeight 320,
            // LabelHeight 14 and ButtonHeight 24, it is 320 - 32 - 14 - 24 - 2 = 248.
            bItemListBox["Height"] = btFormHeight - 32 - LabelHeight - ButtonHeight - 2;

            //
            // 4) создать экран Work
            //
            IIDEAMItem sWorkScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sWorkScreen" + appl_no, appl_group);

            sWorkScreen["MaxSizeX"] = BTFormWidth;
            sWorkScreen["MaxSizeY"] = BTFormHeight;
            sWorkScreen["SizeX"] = BTFormWidth;
            sWorkScreen["SizeY"] = BTFormHeight;

            // curTop, curLeft, curWide and curHigh are running layout values for the work screen.
            // Each frame starts at x 3 and spans the form minus 3 on each side; its contents are
            // inset a further 6, so their width is 12 smaller, and curTop advances past every row.
            int curTop = 4;
            int curLeft = 3;
            int curWide = btFormWidth - 2 * curLeft;
            // This is the user frame height. With LabelHeight 14 and EditBoxHeight 20 it is 8*2 +
            // 2*14 + 20 = 64 outside inventory mode, where the details label is under the edit and
            // the label above it. In inventory mode it is 7*2 + 14 + 20 = 48, because the label
            // sits beside the edit.
            int curHigh = (invMode ? 7 : 8) * 2 + (invMode ? 1 : 2) * LabelHeight + EditBoxHeight;

            IIDEAMItem rUserRect = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_FRAME_RECT, "rUserRect" + appl_no, sWorkScreen);

            rUserRect["OriginX"] = curLeft;
            rUserRect["OriginY"] = curTop;
            rUserRect["Width"] = curWide;
            rUserRect["Height"] = curHigh;

            // This inset moves the contents 6 inside the frame on the left and top and narrows
            // them by 12, 6 per side.
            curTop += 6;
            curLeft += 6;
            curWide -= 12;

            DataTable user_stru = btwSet["common"].Tables["userstru"];
            // The USER_NO structure row supplies the label caption and the edit's maximum length.
            // Without that row, rows[0] throws.
            DataRow[] rows = user_stru.Select("field_name = 'USER_NO'");

            IIDEAMItem cUserLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cUserLabel" + appl_no, sWorkScreen);

            cUserLabel["OriginX"] = curLeft;
            // In inventory mode the label is LabelWidth wide and 3 lower, beside the edit.
            // Otherwise it spans the frame, and curTop moves 16 down so that the edit gets its own
            // row.
            cUserLabel["OriginY"] = curTop + (invMode ? 3 : 0);
            cUserLabel["Width"] = invMode ? LabelWidth : curWide;
            cUserLabel["Height"] = LabelHeight;
            cUserLabel["Data"] = rows[0]["field_desc"].ToString().Trim();
            cUserLabel["BkColor"] = 1;
            if (!invMode)
            {
                curTop += 16;
            }

            IIDEAMItem cUserIDEdit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, "cUserIDEdit" + appl_no, sWorkScreen);

            // In inventory mode the edit starts 81 to the right of the label column. In both modes
            // it leaves room for the List button and a 3-unit gap.
            cUserIDEdit["OriginX"] = curLeft + (invMode ? 81 : 0);
            cUserIDEdit["OriginY"] = curTop;
            cUserIDEdit["Width"] = curWide - (invMode ? 81 : 0) - ListButtonWidth - 3;
            // Height is a string: the number, a newline, and SelectOnFocus=1. For EditBoxHeight 20
            // it is "20\nSelectOnFocus=1". The user, location and item id edits all use this form.
            cUserIDEdit["Height"] = EditBoxHeight + "\nSelectOnFocus=1";
            cUserIDEdit["Data"] = "";
            cUserIDEdit["MaxLength"] = rows[0]["field_len"].ToString().Trim();

            // The List button is one unit above the edit and 22 high. curTop then advances by
            // those 22 to the details row.
            IIDEAMItem bUserList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bUserList" + appl_no, sWorkScreen);

            bUserList["OriginX"] = curLeft + curWide - ListButtonWidth;
            bUserList["OriginY"] = curTop - 1;
            bUserList["Width"] = ListButtonWidth;
            bUserList["Height"] = 22;
            bUserList["Button"] = "List";
            curTop += 22;

            // This details label receives USER_NAME from oGetRecUserDetails, or the not-in-lookup
            // text when the user fails the check. It starts 3 right of the label column in
            // inventory mode.
            IIDEAMItem cUserDetailsLabel2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cUserDetailsLabel2" + appl_no, sWorkScreen);

            cUserDetailsLabel2["OriginX"] = curLeft + (invMode ? LabelWidth : 0) + 3;
            cUserDetailsLabel2["OriginY"] = curTop;
            cUserDetailsLabel2["Width"] = curWide - (invMode ? LabelWidth : 0) - 3;
            cUserDetailsLabel2["Height"] = LabelHeight;
            cUserDetailsLabel2["Data"] = "";
            cUserDetailsLabel2["BkColor"] = 1;
            // Tracing curTop outside inventory mode gives 4, 10, 26, 48, 74, so the location frame
            // starts at 74. In inventory mode the 16-unit step is skipped, giving 4, 10, 32, 58.
            curTop += 26;

            //
            // 5) Location
            //
            curLeft = 3;
            // Each frame section resets curLeft and curWide to the frame edges before applying the
            // same inset of 6 and 12.
            curWide = btFormWidth - 2 * curLeft;
            // The location frame is 64 high outside inventory mode. In inventory mode its height
            // is set to ButtonWidth, and it holds a source row and a target row one above the
            // other.
            curHigh = invMode ? ButtonWidth : 64;

            // oClearWorkScreen shows this frame again, and the Check In and Check Out scripts hide
            // it outside inventory mode.
            IIDEAMItem rLocationRect = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_FRAME_RECT, "rLocationRect" + appl_no, sWorkScreen);

            rLocationRect["OriginX"] = curLeft;
            rLocationRect["OriginY"] = curTop;
            rLocationRect["Width"] = curWide;
            rLocationRect["Height"] = curHigh;

            curTop += 6;
            curLeft += 6;
            curWide -= 12;

            DataTable location_stru = btwSet["common"].Tables["locstru"];
            // The LOC_DESC structure row supplies the target label caption and the maximum length
            // of both location edits.
            DataRow[] rows2 = location_stru.Select("field_name = 'LOC_DESC'");

            // The source row's caption is the fixed word Source, not a structure description.
            IIDEAMItem cSLocationLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cSLocationLabel " + appl_no, sWorkScreen);

            cSLocationLabel["OriginX"] = curLeft;
            cSLocationLabel["OriginY"] = curTop + (invMode ? 3 : 0);
            cSLocationLabel["Width"] = invMode ? LabelWidth : curWide;
            cSLocationLabel["Height"] = LabelHeight;
            cSLocationLabel["Data"] = "Source";
            cSLocationLabel["BkColor"] = 1;

            // Both location edits and their List buttons start disabled. oGetUserDetails enables
            // the source pair, in inventory mode for Move, or the target pair. oClearWorkScreen
            // disables them again.
            IIDEAMItem cSLocationEdit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, "cSLocationEdit" + appl_no, sWorkScreen);

            cSLocationEdit["OriginX"] = curLeft + (invMode ? 81 : 0);
            // Outside inventory mode the source edit sits 16 below the label, the same offset the
            // target row uses.
            cSLocationEdit["OriginY"] = curTop + (invMode ? 0 : 16);
            cSLocationEdit["Width"] = curWide - (invMode ? 81 : 0) - ListButtonWidth - 3;
            cSLocationEdit["Height"] = EditBoxHeight + "\nSelectOnFocus=1";
            cSLocationEdit["Enable"] = 0;
            cSLocationEdit["Data"] = "";
            cSLocationEdit["MaxLength"] = rows2[0]["field_len"].ToString().Trim();

            // The source List button runs oShowSLocationList, which sets vSLoc so that the pick
            // fills the source edit.
            IIDEAMItem bSLocationList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bSLocationList" + appl_no, sWorkScreen);

            bSLocationList["OriginX"] = curLeft + curWide - ListButtonWidth;
            bSLocationList["OriginY"] = curTop + (invMode ? 0 : 16) - 1;
            bSLocationList["Width"] = ListButtonWidth;
            bSLocationList["Height"] = 22;
            bSLocationList["Button"] = "List";
            bSLocationList["Enable"] = 0;

            // This source details label is filled with the sublocation value when a pick is
            // resolved through sublocation_field, or with the not-in-lookup text when the source
            // check fails.
            IIDEAMItem cSLocationLabelM = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cSLocationLabelM " + appl_no, sWorkScreen);

            cSLocationLabelM["OriginX"] = curLeft + (invMode ? LabelWidth : 0) + 3;
            cSLocationLabelM["OriginY"] = curTop + (invMode ? 0 : 16) + EditBoxHeight + 2;
            cSLocationLabelM["Width"] = curWide - (invMode ? LabelWidth : 0) - 3;
            cSLocationLabelM["Height"] = LabelHeight;
            cSLocationLabelM["Data"] = "";
            cSLocationLabelM["BkColor"] = 1;
            cSLocationLabelM["Visible"] = 1;

            // curTop advances by 42 only in inventory mode, so there the target row sits under the
            // source row. Outside inventory mode both rows are drawn at the same positions, and
            // every action script hides the source controls there so that only the target row
            // shows.
            if (invMode)
            {
                curTop += 42;
            }

            // The target row caption comes from the LOC_DESC structure description.
            IIDEAMItem cLocationLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cLocationLabel " + appl_no, sWorkScreen);

            cLocationLabel["OriginX"] = curLeft;
            cLocationLabel["OriginY"] = curTop + (invMode ? 3 : 0);
            cLocationLabel["Width"] = invMode ? LabelWidth : curWide;
            cLocationLabel["Height"] = LabelHeight;
            cLocationLabel["Data"] = rows2[0]["field_desc"].ToString().Trim();
            cLocationLabel["BkColor"] = 1;
            if (!invMode)
            {
                curTop += 16;
            }

            // The target edit is checked by oGetLocationDetails on Enter. A valid entry enables
            // the item entry and moves focus to it.
            IIDEAMItem cLocationEdit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, "cLocationEdit" + appl_no, sWorkScreen);

            cLocationEdit["OriginX"] = curLeft + (invMode ? 81 : 0);
            cLocationEdit["OriginY"] = curTop;
            cLocationEdit["Width"] = curWide - (invMode ? 81 : 0) - ListButtonWidth - 3;
            cLocationEdit["Height"] = EditBoxHeight + "\nSelectOnFocus=1";
            cLocationEdit["Enable"] = 0;
            cLocationEdit["Data"] = "";
            cLocationEdit["MaxLength"] = rows2[0]["field_len"].ToString().Trim();

            IIDEAMItem bLocationList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bLocationList" + appl_no, sWorkScreen);

            bLocationList["OriginX"] = curLeft + curWide - ListButtonWidth;
            bLocationList["OriginY"] = curTop - 1;
            bLocationList["Width"] = ListButtonWidth;
            bLocationList["Height"] = 22;
            bLocationList["Button"] = "List";
            bLocationList["Enable"] = 0;
            curTop += 22;

            // This target details label receives the sublocation column when a target pick is
            // resolved, or the not-in-lookup text.
            IIDEAMItem cLocationLabelM = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cLocationLabelM " + appl_no, sWorkScreen);

            cLocationLabelM["OriginX"] = curLeft + (invMode ? LabelWidth : 0) + 3;
            cLocationLabelM["OriginY"] = curTop;
            cLocationLabelM["Width"] = curWide - (invMode ? LabelWidth : 0) - 3;
            cLocationLabelM["Height"] = LabelHeight;
            cLocationLabelM["Data"] = "";
            cLocationLabelM["BkColor"] = 1;
            cLocationLabelM["Visible"] = 1;
            // After the location section, curTop advances by 26 to where the item frame begins.
            curTop += 26;

            //
            // 6) Item
            //
            curLeft = 3;
            // The item frame uses the same full-width start as the other frames.
            curWide = btFormWidth - 2 * curLeft;

            // The item frame has the same height formula as the user frame: 64 or 48 with the
            // sample sizes above.
            IIDEAMItem rItemRect = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_FRAME_RECT, "rItemRect" + appl_no, sWorkScreen);

            rItemRect["OriginX"] = curLeft;
            rItemRect["OriginY"] = curTop;
            rItemRect["Width"] = curWide;
            // The height is recomputed inline rather than taken from curHigh, which the location
            // frame changed.
            rItemRect["Height"] = (invMode ? 7 : 8) * 2 + (invMode ? 1 : 2) * LabelHeight + EditBoxHeight;

            curTop += 6;
            curLeft += 6;
            curWide -= 12;

            DataTable p_stru = btwSet[pkey].Tables["itemstru"];
            // The ITEM_NO row of the per-application item structure supplies the label caption and
            // the maximum id length.
            DataRow[] p_rows = p_stru.Select("field_name = 'ITEM_NO'");

            IIDEAMItem cItemLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cItemLabel" + appl_no, sWorkScreen);

            cItemLabel["OriginX"] = curLeft;
            cItemLabel["OriginY"] = curTop + (invMode ? 3 : 0);
            cItemLabel["Width"] = invMode ? LabelWidth : curWide;
            cItemLabel["Height"] = LabelHeight;
            cItemLabel["Data"] = p_rows[0]["field_desc"].ToString().Trim();
            cItemLabel["BkColor"] = 1;
            if (!invMode)
            {
                curTop += 16;
            }

            // The item edit starts disabled. oGetUserDetails, oGetLocationDetails or
            // oSelectLocationFromList enables it once the preceding entries are valid.
            IIDEAMItem cItemIDEdit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, "cItemIDEdit" + appl_no, sWorkScreen);

            cItemIDEdit["OriginX"] = curLeft + (invMode ? 81 : 0);
            cItemIDEdit["OriginY"] = curTop;
            cItemIDEdit["Width"] = curWide - (invMode ? 81 : 0) - ListButtonWidth - 3;
            cItemIDEdit["Height"] = EditBoxHeight + "\nSelectOnFocus=1";
            cItemIDEdit["Enable"] = 0;
            cItemIDEdit["Data"] = "";
            cItemIDEdit["MaxLength"] = p_rows[0]["field_len"].ToString().Trim();

            // The item List button runs oShowItemList. Add hides it so that a new id is typed.
            IIDEAMItem bItemList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bItemList" + appl_no, sWorkScreen);

            bItemList["OriginX"] = curLeft + curWide - ListButtonWidth;
            bItemList["OriginY"] = curTop - 1;
            bItemList["Width"] = ListButtonWidth;
            bItemList["Height"] = 22;
            bItemList["Button"] = "List";
            bItemList["Enable"] = 0;
            curTop += 22;

            // This details label receives ITEM_DESC from oGetRecItemDetails, or the not-in-lookup
            // text.
            IIDEAMItem cItemDetailsLabel2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cItemDetailsLabel2" + appl_no, sWorkScreen);

            cItemDetailsLabel2["OriginX"] = curLeft + (invMode ? LabelWidth : 0) + 3;
            cItemDetailsLabel2["OriginY"] = curTop;
            cItemDetailsLabel2["Width"] = curWide - (invMode ? LabelWidth : 0) - 3;
            cItemDetailsLabel2["Height"] = LabelHeight;
            cItemDetailsLabel2["Data"] = "";
            cItemDetailsLabel2["BkColor"] = 1;
            curTop += 26;

            IIDEAMItem cItemQuantity = null;
            // The quantity caption and edit exist only in inventory mode and stay null otherwise.
            // Every later use sits under an invMode test.
            if (invMode)
            {
                cItemQuantity = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cItemQuantity" + appl_no, sWorkScreen);
                cItemQuantity["OriginX"] = curLeft;
                cItemQuantity["OriginY"] = curTop + 3;
                cItemQuantity["Width"] = LabelWidth;
                cItemQuantity["Height"] = LabelHeight;
                cItemQuantity["Data"] = GetCommonResource(526);
                cItemQuantity["BkColor"] = 1;
            }
            // eItemQuantity is the value behind vPick, the twelfth field of every record in
            // inventory mode.
            IIDEAMItem eItemQuantity = null;
            if (invMode)
            {
                eItemQuantity = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, "eItemQuantity" + appl_no, sWorkScreen);
                eItemQuantity["OriginX"] = curLeft + LabelWidth + 1;
                eItemQuantity["OriginY"] = curTop;
                eItemQuantity["Width"] = curWide - LabelWidth - ListButtonWidth - 3;
                eItemQuantity["Height"] = EditBoxHeight;
                eItemQuantity["Data"] = string.Empty;
                eItemQuantity["BkColor"] = 1;
                // DataType 1 is the setting given here to numeric variables such as vCounter.
                eItemQuantity["DataType"] = 1;
            }

            // All five perform buttons share the bottom-left slot and start disabled.
            // oClearWorkScreen hides all of them, each action script shows its own, and the item
            // check enables them once the item is valid.
            IIDEAMItem bPerformCheckIn = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bPerformCheckIn" + appl_no, sWorkScreen);

            bPerformCheckIn["OriginX"] = EditBoxHeight;
            bPerformCheckIn["OriginY"] = btFormHeight - ButtonHeight - 8;
            bPerformCheckIn["Width"] = ButtonWidth;
            bPerformCheckIn["Height"] = ButtonHeight;
            if (!invMode)
            {
                bPerformCheckIn["Button"] = GetCommonResource(474); //CHECK IN
            }
            else
            {
                bPerformCheckIn["Button"] = GetCommonResource(500); //RESTOCK
            }
            // The button is enabled by oGetItemDetails and disabled again by oEndTransaction or
            // any failed check.
            bPerformCheckIn["Enable"] = 0;

            IIDEAMItem bPerformCheckOut = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bPerformCheckOut" + appl_no, sWorkScreen);

            bPerformCheckOut["OriginX"] = EditBoxHeight;
            bPerformCheckOut["OriginY"] = btFormHeight - ButtonHeight - 8;
            bPerformCheckOut["Width"] = ButtonWidth;
            bPerformCheckOut["Height"] = ButtonHeight;
            if (!invMode)
            {
                bPerformCheckOut["Button"] = GetCommonResource(484); //CHECK OUT
            }
            else
            {
                bPerformCheckOut["Button"] = GetCommonResource(499); //CONSUME
            }
            bPerformCheckOut["Enable"] = 0;

            // Move records carry the target location edit as their eighth field.
            IIDEAMItem bPerformMove = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bPerformMove" + appl_no, sWorkScreen);

            bPerformMove["OriginX"] = EditBoxHeight;
            bPerformMove["OriginY"] = btFormHeight - ButtonHeight - 8;
            bPerformMove["Width"] = ButtonWidth;
            bPerformMove["Height"] = ButtonHeight;
            bPerformMove["Button"] = GetCommonResource(545); //MOVE
            bPerformMove["Enable"] = 0;

            IIDEAMItem bPerformAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bPerformAdd" + appl_no, sWorkScreen);

            bPerformAdd["OriginX"] = EditBoxHeight;
            bPerformAdd["OriginY"] = btFormHeight - ButtonHeight - 8;
            bPerformAdd["Width"] = ButtonWidth;
            bPerformAdd["Height"] = ButtonHeight;
            bPerformAdd["Button"] = GetCommonResource(1161); //Add
            bPerformAdd["Enable"] = 0;

            IIDEAMItem bPerformPhysical = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bPerformPhysical" + appl_no, sWorkScreen);

            bPerformPhysical["OriginX"] = EditBoxHeight;
            bPerformPhysical["OriginY"] = btFormHeight - ButtonHeight - 8;
            bPerformPhysical["Width"] = ButtonWidth;
            bPerformPhysical["Height"] = ButtonHeight;
            bPerformPhysical["Button"] = GetCommonResource(1849); //Physical
            bPerformPhysical["Enable"] = 0;

            // This Cancel button on the work screen is bound to the action menu.
            IIDEAMItem bCancelAction = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bCancelAction" + appl_no, sWorkScreen);

            bCancelAction["OriginX"] = btFormWidth - ButtonWidth - EditBoxHeight;
            bCancelAction["OriginY"] = btFormHeight - ButtonHeight - 8;
            bCancelAction["Width"] = ButtonWidth;
            bCancelAction["Height"] = ButtonHeight;
            bCancelAction["Button"] = GetCommonResource(2348);
            bCancelAction["FastKey"] = 13;

            //
            // 7) создать экран Action_Pass
            //
            IIDEAMItem sActionPassScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sActionPassScreen" + appl_no, appl_group);

            // The password screen is reached by the action scripts that have a password in
            // pdtPass.
            sActionPassScreen["MaxSizeX"] = BTFormWidth;
            sActionPassScreen["MaxSizeY"] = BTFormHeight;
            sActionPassScreen["SizeX"] = BTFormWidth;
            sActionPassScreen["SizeY"] = BTFormHeight;

            IIDEAMItem cPassActionLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cPassActionLabel" + appl_no, sActionPassScreen);

            cPassActionLabel["OriginX"] = "16";
            cPassActionLabel["OriginY"] = "32";
            cPassActionLabel["Width"] = "100";
            cPassActionLabel["Height"] = "14";
            cPassActionLabel["Data"] = "Enter Password:";
            cPassActionLabel["BkColor"] = 1;

            // The password edit is both the exit target of password-protected action scripts and
            // the first operand of every password comparison.
            IIDEAMItem ePassActionEdit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, "ePassActionEdit" + appl_no, sActionPassScreen);

            ePassActionEdit["OriginX"] = "128";
            ePassActionEdit["OriginY"] = "24";
            ePassActionEdit["Width"] = "80";
            ePassActionEdit["Height"] = "24";
            ePassActionEdit["Data"] = "";
            // The edit masks its input and clears on Enter.
            ePassActionEdit["Password"] = 1;
            ePassActionEdit["ClearOnEnter"] = 1;
            // The USER_PASS structure row gives the password edit's maximum length; without that
            // row, rows3[0] throws.
            DataRow[] rows3 = user_stru.Select("field_name = 'USER_PASS'");
            ePassActionEdit["MaxLength"] = rows3[0]["field_len"].ToString().Trim();

            // The OK button is bound twice to oCheckActionPass, here and after the password
            // blocks; both bindings name the same script.
            IIDEAMItem bActionPassOK = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bActionPassOK" + appl_no, sActionPassScreen);

            bActionPassOK["OriginX"] = "24";
            bActionPassOK["OriginY"] = "64";
            bActionPassOK["Width"] = "87";
            bActionPassOK["Height"] = "24";
            bActionPassOK["Button"] = "OK";

            IIDEAMItem bActionPassCancel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "bActionPassCancel" + appl_no, sActionPassScreen);

            bActionPassCancel["OriginX"] = "128";
            bActionPassCancel["OriginY"] = "64";
            bActionPassCancel["Width"] = "87";
            bActionPassCancel["Height"] = "24";
            bActionPassCancel["Button"] = "Cancel";
            bActionPassCancel["FastKey"] = 13;

            // Both buttons of the message return to the password screen for another try. The title
            // is linked by the bare name vMsgTitle, without the appl_no suffix, so it refers to an
            // item of that exact name.
            IIDEAMItem mInvPassMessage = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_MSG_ACTION, "mInvPassMessage" + appl_no, appl_group);

            mInvPassMessage["Message"] = mirafenDoc.GetItemLink(vInvPassword);
            mInvPassMessage["BoxIcon"] = 3;
            mInvPassMessage["OnOK(Yes)"] = mirafenDoc.GetItemLink(sActionPassScreen);
            mInvPassMessage["OnNo"] = mirafenDoc.GetItemLink(sActionPassScreen);
            // vMsgTitle is resolved by name at link time, so that item's name must match exactly.
            mInvPassMessage["BoxTitle"] = mirafenDoc.GetItemLink("vMsgTitle");

            //
            // 9) Создать сценарий oCheckActionPass
            //
            IIDEAMItem oCheckActionPass = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oCheckActionPass" + appl_no, appl_group);
            // oCheckActionPass is created empty and receives one condition block per configured
            // password further down. After any block it exits back to the password edit.
            oCheckActionPass["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
            // Cancel is rebound later to the action menu, and that later assignment replaces this
            // one.
            bActionPassCancel["OnPress"] = mirafenDoc.GetItemLink(sActionPassScreen);
            bActionPassOK["OnPress"] = mirafenDoc.GetItemLink(oCheckActionPass);

            //
            // 10) Создать сценарий oGotoPerform
            //
            IIDEAMItem oGotoPerform = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGotoPerform" + appl_no, appl_group);

            // This IF/ELSE_IF chain on vActionCode jumps to the perform button of the current
            // action: 1 Check Out, 2 Check In, 3 Move, 5 Add and 6 Physical. Codes 0, 4 and 7
            // match no branch, and the script simply exits to the work screen.
            IIDEAMItem newExp1 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGotoPerform);
            newExp1["Expression"] = "=";
            newExp1["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp1["Operand2"] = mirafenDoc.GetItemLink(vConst1);

            // GOTO steps have an empty name and are placed under the script, the same way as every
            // other step.
            IIDEAMItem newExp2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGotoPerform);

            newExp2["GoTo"] = mirafenDoc.GetItemLink(bPerformCheckOut);

            IIDEAMItem newExp3 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGotoPerform);

            newExp3["Expression"] = "=";
            newExp3["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp3["Operand2"] = mirafenDoc.GetItemLink(vConst2);

            IIDEAMItem newExp4 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGotoPerform);

            newExp4["GoTo"] = mirafenDoc.GetItemLink(bPerformCheckIn);

            IIDEAMItem newExp5 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGotoPerform);

            newExp5["Expression"] = "=";
            newExp5["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp5["Operand2"] = mirafenDoc.GetItemLink(vConst3);

            IIDEAMItem newExp6 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGotoPerform);

            newExp6["GoTo"] = mirafenDoc.GetItemLink(bPerformMove);

            IIDEAMItem newExp7 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGotoPerform);

            newExp7["Expression"] = "=";
            newExp7["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp7["Operand2"] = mirafenDoc.GetItemLink(vConst5);

            IIDEAMItem newExp8 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGotoPerform);

            newExp8["GoTo"] = mirafenDoc.GetItemLink(bPerformAdd);

            IIDEAMItem newExp9 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGotoPerform);

            newExp9["Expression"] = "=";
            newExp9["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp9["Operand2"] = mirafenDoc.GetItemLink(vConst6);

            IIDEAMItem newExp10 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGotoPerform);

            newExp10["GoTo"] = mirafenDoc.GetItemLink(bPerformPhysical);

            // Each IF chain is closed by one END_IF step placed after its last branch.
            IIDEAMItem newExp11 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGotoPerform);

            oGotoPerform["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);

            //
            // 11) создать oClearWorkScreen Script
            //
            IIDEAMItem oClearWorkScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oClearWorkScreen" + appl_no, appl_group);

            // oClearWorkScreen resets the work screen for a new action. It hides and disables all
            // five perform buttons, shows the location frame and both location rows with their
            // edits and List buttons disabled, blanks the user, item and location entries and
            // labels, and disables the item entry. Every action script runs it first, so each
            // action starts from the same state.
            IIDEAMItem newExp12 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp12["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp12["Visible"] = 0;

            IIDEAMItem newExp13 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp13["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp13["Visible"] = 0;

            IIDEAMItem newExp14 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp14["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp14["Visible"] = 0;

            IIDEAMItem newExp14_1 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp14_1["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp14_1["Visible"] = 0;

            IIDEAMItem newExp14_2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp14_2["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp14_2["Visible"] = 0;

            IIDEAMItem newExp14_3 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp14_3["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp14_3["Enable"] = 0;

            IIDEAMItem newExp14_4 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp14_4["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp14_4["Enable"] = 0;

            IIDEAMItem newExp14_5 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp14_5["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp14_5["Enable"] = 0;

            IIDEAMItem newExp14_6 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp14_6["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp14_6["Enable"] = 0;

            IIDEAMItem newExp14_7 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp14_7["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp14_7["Enable"] = 0;

            // The location controls are made visible again because a previous action may have
            // hidden them; the following action script hides the ones it does not use.
            IIDEAMItem newExp15 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp15["Operand"] = mirafenDoc.GetItemLink(rLocationRect);
            newExp15["Visible"] = 1;

            IIDEAMItem newExp16 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp16["Operand"] = mirafenDoc.GetItemLink(bLocationList);
            newExp16["Visible"] = 1;

            IIDEAMItem newExp17 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp17["Operand"] = mirafenDoc.GetItemLink(bLocationList);
            newExp17["Enable"] = 0;

            IIDEAMItem newExp18 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp18["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp18["Visible"] = 1;

            IIDEAMItem newExp19 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp19["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp19["Enable"] = 0;

            IIDEAMItem newExp20 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp20["Operand"] = mirafenDoc.GetItemLink(cLocationLabel);
            newExp20["Visible"] = 1;

            IIDEAMItem newExp21 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp21["Operand"] = mirafenDoc.GetItemLink(cLocationLabel);
            newExp21["Enable"] = 1;

            IIDEAMItem newExp22 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp22["Operand"] = mirafenDoc.GetItemLink(bSLocationList);
            newExp22["Visible"] = 1;

            IIDEAMItem newExp23 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp23["Operand"] = mirafenDoc.GetItemLink(bSLocationList);
            newExp23["Enable"] = 0;

            IIDEAMItem newExp24 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp24["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);
            newExp24["Visible"] = 1;

            IIDEAMItem newExp25 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp25["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);
            newExp25["Enable"] = 0;

            IIDEAMItem newExp26 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp26["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);
            newExp26["Visible"] = 1;

            IIDEAMItem newExp27 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp27["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);
            newExp27["Enable"] = 1;

            IIDEAMItem newExp28 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oClearWorkScreen);

            newExp28["Visible"] = 1;
            newExp28["Operand"] = mirafenDoc.GetItemLink(bItemList);

            // These assignments blank the user id, item id and location edits and their details
            // labels.
            IIDEAMItem newExp40 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp40["AssignTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
            newExp40["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp41 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp41["AssignTo"] = mirafenDoc.GetItemLink(cUserDetailsLabel2);
            newExp41["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp42 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp42["AssignTo"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp42["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp43 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp43["AssignTo"] = mirafenDoc.GetItemLink(cItemDetailsLabel2);
            newExp43["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp44 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp44["AssignTo"] = mirafenDoc.GetItemLink(cSLocationLabelM);
            newExp44["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp45 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp45["AssignTo"] = mirafenDoc.GetItemLink(cLocationLabelM);
            newExp45["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            // The item entry and its List button are disabled until the user and, where needed,
            // location checks pass.
            IIDEAMItem newExp29 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp29["Operand"] = mirafenDoc.GetItemLink(bItemList);
            newExp29["Enable"] = 0;

            IIDEAMItem newExp30 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oClearWorkScreen);

            newExp30["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp30["Enable"] = 0;

            IIDEAMItem newExp46 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp46["AssignTo"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp46["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp46_1 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);
            newExp46_1["AssignTo"] = mirafenDoc.GetItemLink(cSLocationEdit);
            newExp46_1["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);
            // In inventory mode the quantity edit is reset to "1" through vConst1. The test keeps
            // the null eItemQuantity of non-inventory mode out of the script.
            if (invMode)
            {
                IIDEAMItem newExp47 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);

                newExp47["AssignTo"] = mirafenDoc.GetItemLink(eItemQuantity);
                newExp47["Operand1"] = mirafenDoc.GetItemLink(vConst1);
            }
            // This step follows the blanking of cUserIDEdit above, so the kept user replaces the
            // empty value; reversing the two steps would lose the kept user.
            if (use_keepuser)
            {
                IIDEAMItem newExp48 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearWorkScreen);

                newExp48["AssignTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                newExp48["Operand1"] = mirafenDoc.GetItemLink(vKeepUser);
            }
            // After clearing, control returns to the work screen.
            oClearWorkScreen["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            //
            // 12) создать oActionCheckIn Script
            //
            IIDEAMItem oActionCheckIn = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oActionCheckIn" + appl_no, appl_group);

            // Every action script follows one pattern: run oClearWorkScreen, show its own perform
            // button, set vActionCode and vUseLocation, then hide the location controls it does
            // not use. Check In sets code 2 and vUseLocation 0.
            IIDEAMItem newExp49 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oActionCheckIn);

            newExp49["Action"] = mirafenDoc.GetItemLink(oClearWorkScreen);

            IIDEAMItem newExp50 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

            newExp50["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp50["Visible"] = 1;

            IIDEAMItem newExp51 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionCheckIn);
            newExp51["AssignTo"] = mirafenDoc.GetItemLink(vActionCode);
            newExp51["Operand1"] = mirafenDoc.GetItemLink(vConst2);

            IIDEAMItem newExp52 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionCheckIn);
            newExp52["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
            newExp52["Operand1"] = mirafenDoc.GetItemLink(vFalse);

            // Check In hides the source row in both modes and shows the frame.
            IIDEAMItem newExp53 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

            newExp53["Visible"] = 0;
            newExp53["Operand"] = mirafenDoc.GetItemLink(bSLocationList);

            IIDEAMItem newExp54 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

            newExp54["Visible"] = 0;
            newExp54["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);

            IIDEAMItem newExp55 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

            newExp55["Visible"] = 0;
            newExp55["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);

            IIDEAMItem newExp56 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

            newExp56["Visible"] = 1;
            newExp56["Operand"] = mirafenDoc.GetItemLink(rLocationRect);

            // Outside inventory mode Check In also hides the target row and the frame, so the
            // frame shown just above is hidden again. In inventory mode the target row stays, and
            // its value becomes the eighth field of the Check In record.
            if (!invMode)
            {
                IIDEAMItem newExp57 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

                newExp57["Visible"] = 0;
                newExp57["Operand"] = mirafenDoc.GetItemLink(bLocationList);

                IIDEAMItem newExp58 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

                newExp58["Visible"] = 0;
                newExp58["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);

                IIDEAMItem newExp59 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

                newExp59["Visible"] = 0;
                newExp59["Operand"] = mirafenDoc.GetItemLink(cLocationLabel);

                IIDEAMItem newExp60 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckIn);

                newExp60["Visible"] = 0;
                newExp60["Operand"] = mirafenDoc.GetItemLink(rLocationRect);
            }
            //
            // 13) Create oActionCheckOut Script
            //
            IIDEAMItem oActionCheckOut = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oActionCheckOut" + appl_no, appl_group);

            // Check Out sets code 1 and vUseLocation 0 and hides the source row in both modes.
            IIDEAMItem newExp61 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oActionCheckOut);

            newExp61["Action"] = mirafenDoc.GetItemLink(oClearWorkScreen);

            IIDEAMItem newExp62 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

            newExp62["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp62["Visible"] = 1;

            IIDEAMItem newExp65 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionCheckOut);
            newExp65["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
            newExp65["Operand1"] = mirafenDoc.GetItemLink(vFalse);

            IIDEAMItem newExp66 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

            newExp66["Visible"] = 0;
            newExp66["Operand"] = mirafenDoc.GetItemLink(bSLocationList);

            IIDEAMItem newExp67 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

            newExp67["Visible"] = 0;
            newExp67["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);

            IIDEAMItem newExp68 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

            newExp68["Visible"] = 0;
            newExp68["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);

            IIDEAMItem newExp69 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

            newExp69["Visible"] = 1;
            newExp69["Operand"] = mirafenDoc.GetItemLink(rLocationRect);

            // The code is assigned after the hide steps. The order does not matter here, because
            // nothing in the script reads vActionCode.
            IIDEAMItem newExp105 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionCheckOut);
            newExp105["AssignTo"] = mirafenDoc.GetItemLink(vActionCode);
            newExp105["Operand1"] = mirafenDoc.GetItemLink(vConst1);

            // Outside inventory mode Check Out hides the target row and frame as well. Its
            // location field then comes from vItemLocation instead of an entry.
            IIDEAMItem newspr101 = null;
            if (!invMode)
            {
                newspr101 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);
                newspr101["Visible"] = 0;
                newspr101["Operand"] = mirafenDoc.GetItemLink(bLocationList);

                IIDEAMItem newExp102 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

                newExp102["Visible"] = 0;
                newExp102["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);

                IIDEAMItem newExp103 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

                newExp103["Visible"] = 0;
                newExp103["Operand"] = mirafenDoc.GetItemLink(cLocationLabel);

                IIDEAMItem newExp104 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionCheckOut);

                newExp104["Visible"] = 0;
                newExp104["Operand"] = mirafenDoc.GetItemLink(rLocationRect);
            }

            //
            // 14) Create oActionMove Script
            //
            IIDEAMItem oActionMove = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oActionMove" + appl_no, appl_group);

            // Move sets code 3 and vUseLocation 1, so after a valid user, oGetUserDetails sends
            // focus to a location entry.
            IIDEAMItem newExp106 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oActionMove);

            newExp106["Action"] = mirafenDoc.GetItemLink(oClearWorkScreen);

            IIDEAMItem newExp107 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionMove);

            newExp107["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp107["Visible"] = 1;

            IIDEAMItem newExp108 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionMove);
            newExp108["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
            newExp108["Operand1"] = mirafenDoc.GetItemLink(vTrue);

            IIDEAMItem newExp109 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionMove);
            newExp109["AssignTo"] = mirafenDoc.GetItemLink(vActionCode);
            newExp109["Operand1"] = mirafenDoc.GetItemLink(vConst3);

            // Outside inventory mode Move hides the source row, and only the target location is
            // entered. In inventory mode the source row stays visible, making Move the only action
            // that shows it; its value becomes the sixth record field.
            if (!invMode)
            {
                IIDEAMItem newspr11 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionMove);
                newspr11["Visible"] = 0;
                newspr11["Operand"] = mirafenDoc.GetItemLink(bSLocationList);

                IIDEAMItem newExp110 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionMove);

                newExp110["Visible"] = 0;
                newExp110["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);

                IIDEAMItem newExp111 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionMove);

                newExp111["Visible"] = 0;
                newExp111["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);

                IIDEAMItem newExp112 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionMove);

                newExp112["Visible"] = 1;
                newExp112["Operand"] = mirafenDoc.GetItemLink(rLocationRect);
            }
            //
            // 15) Create oActionAdd Script
            //
            IIDEAMItem oActionAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oActionAdd" + appl_no, appl_group);

            // Add first assigns varFalseLink to varSerializeModeLink, a step the other action
            // scripts do not have, and then runs the common clear.
            IIDEAMItem newAssign201 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionAdd);
            newAssign201["AssignTo"] = varSerializeModeLink;
            newAssign201["Operand1"] = varFalseLink;

            IIDEAMItem newExp113 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oActionAdd);

            newExp113["Action"] = mirafenDoc.GetItemLink(oClearWorkScreen);

            IIDEAMItem newExp114 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionAdd);

            newExp114["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp114["Visible"] = 1;

            // Add sets code 5. vUseLocation is 0 in inventory mode and 1 otherwise, so outside
            // inventory mode the target location is asked for before the item.
            IIDEAMItem newExp116 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionAdd);
            newExp116["AssignTo"] = mirafenDoc.GetItemLink(vActionCode);
            newExp116["Operand1"] = mirafenDoc.GetItemLink(vConst5);
            if (invMode)
            {
                IIDEAMItem newExp117 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionAdd);
                newExp117["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
                newExp117["Operand1"] = mirafenDoc.GetItemLink(vFalse);
            }
            else
            {
                IIDEAMItem newExp117 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionAdd);
                newExp117["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
                newExp117["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }

            IIDEAMItem newspr12 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionAdd);
            newspr12["Visible"] = 0;
            newspr12["Operand"] = mirafenDoc.GetItemLink(bSLocationList);

            IIDEAMItem newExp119 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionAdd);

            newExp119["Visible"] = 0;
            newExp119["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);

            IIDEAMItem newExp120 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionAdd);

            newExp120["Visible"] = 0;
            newExp120["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);

            IIDEAMItem newExp121 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionAdd);

            newExp121["Visible"] = 1;
            newExp121["Operand"] = mirafenDoc.GetItemLink(rLocationRect);

            // Add hides the item List button, so the id is typed. oGetItemDetails then measures
            // only its length for code 5, without querying the table.
            IIDEAMItem newspr9 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionAdd);

            newspr9["Visible"] = 0;
            newspr9["Operand"] = mirafenDoc.GetItemLink(bItemList);

            //
            // 16) Create oActionPhysical Script
            //
            IIDEAMItem oActionPhysical = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oActionPhysical" + appl_no, appl_group);

            // Physical sets code 6. vUseLocation follows the same rule as Add, and the source row
            // is hidden.
            IIDEAMItem newExp122 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oActionPhysical);

            newExp122["Action"] = mirafenDoc.GetItemLink(oClearWorkScreen);

            IIDEAMItem newExp123 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionPhysical);

            newExp123["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp123["Visible"] = 1;

            // In inventory mode both Add and Physical skip the location step in the vUseLocation
            // test, but that test's other branch still moves focus to the target location.
            if (invMode)
            {
                IIDEAMItem newExp125 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionPhysical);
                newExp125["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
                newExp125["Operand1"] = mirafenDoc.GetItemLink(vFalse);
            }
            else
            {
                IIDEAMItem newExp125 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionPhysical);
                newExp125["AssignTo"] = mirafenDoc.GetItemLink(vUseLocation);
                newExp125["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }
            IIDEAMItem newExp126 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionPhysical);

            newExp126["Visible"] = 0;
            newExp126["Operand"] = mirafenDoc.GetItemLink(bSLocationList);

            IIDEAMItem newExp127 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionPhysical);

            newExp127["Visible"] = 0;
            newExp127["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);

            IIDEAMItem newExp128 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionPhysical);

            newExp128["Visible"] = 0;
            newExp128["Operand"] = mirafenDoc.GetItemLink(cSLocationLabel);

            IIDEAMItem newExp129 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oActionPhysical);

            newExp129["Visible"] = 1;
            newExp129["Operand"] = mirafenDoc.GetItemLink(rLocationRect);

            IIDEAMItem newExp130 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionPhysical);
            newExp130["AssignTo"] = mirafenDoc.GetItemLink(vActionCode);
            newExp130["Operand1"] = mirafenDoc.GetItemLink(vConst6);

            //
            // 18) Создать oActionChooseApplication
            //
            IIDEAMItem oActionChooseApplication = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oActionChooseApplication" + appl_no, appl_group);

            // Change Application sets code 7, which the SETAPP block of oCheckActionPass tests.
            IIDEAMItem newExp132 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oActionChooseApplication);
            newExp132["AssignTo"] = mirafenDoc.GetItemLink(vActionCode);
            newExp132["Operand1"] = mirafenDoc.GetItemLink(vConst7);

            IIDEAMItem newExp133;
            // For each action whose key is in pdtPass, the action script exits to the password
            // edit instead of the user edit, and one block is appended to oCheckActionPass. The
            // block has an outer IF on the action code and an inner IF comparing the typed
            // password with a variable holding the configured value. A match jumps on, an ELSE
            // runs mInvPassMessage, and two END_IF steps close both levels.
            if (pdtPass.ContainsKey("IN"))
            {
                oActionCheckIn["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
                // The IN block tests code 2, Check In.
                IIDEAMItem spr18 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr18["Expression"] = "=";
                spr18["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
                spr18["Operand2"] = mirafenDoc.GetItemLink(vConst2);
                // These password variables have no parent; the appl_no suffix keeps their names
                // apart when several applications are built into the same document.
                newExp133 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "INPass" + appl_no);
                newExp133["DataType"] = 0;
                newExp133["Data"] = pdtPass["IN"];
                // The inner comparison uses the edit's current text, so an empty configured value
                // matches an empty entry.
                IIDEAMItem spr19 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr19["Expression"] = "=";
                spr19["Operand1"] = mirafenDoc.GetItemLink(ePassActionEdit);
                spr19["Operand2"] = mirafenDoc.GetItemLink(newExp133);
                // A matching password jumps to the user edit, the first entry of the work screen.
                IIDEAMItem spr20 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oCheckActionPass);

                spr20["GoTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                // The ELSE branch shows the invalid-password message, which returns to the
                // password screen.
                IIDEAMItem spr21 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oCheckActionPass);

                IIDEAMItem spr22 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckActionPass);

                spr22["Action"] = mirafenDoc.GetItemLink(mInvPassMessage);
                IIDEAMItem spr23 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

                // The second END_IF closes the outer action-code test. Without it, the next
                // password block would be nested inside this one.
                IIDEAMItem newExp134 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

            }
            else
            {
                // Without an IN password, Check In exits straight to the user edit, and the
                // password screen is never shown for it.
                oActionCheckIn["OnExit"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }
            IIDEAMItem newExp138;
            // The OUT block tests code 1, Check Out, and is appended after the IN block with the
            // same five-step shape.
            if (pdtPass.ContainsKey("OUT"))
            {
                oActionCheckOut["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
                IIDEAMItem spr24 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr24["Expression"] = "=";
                spr24["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
                spr24["Operand2"] = mirafenDoc.GetItemLink(vConst1);
                newExp138 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "OUTPass" + appl_no);
                newExp138["DataType"] = 0;
                newExp138["Data"] = pdtPass["OUT"];
                IIDEAMItem newExp139 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                newExp139["Expression"] = "=";
                newExp139["Operand1"] = mirafenDoc.GetItemLink(ePassActionEdit);
                newExp139["Operand2"] = mirafenDoc.GetItemLink(newExp138);
                IIDEAMItem newExp140 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oCheckActionPass);

                newExp140["GoTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                IIDEAMItem newExp141 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oCheckActionPass);

                IIDEAMItem newExp142 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckActionPass);

                newExp142["Action"] = mirafenDoc.GetItemLink(mInvPassMessage);
                IIDEAMItem newExp143 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

                IIDEAMItem newExp144 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

            }
            else
            {
                // Without an OUT password, Check Out goes straight to the user edit.
                oActionCheckOut["OnExit"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }
            IIDEAMItem newExp145;
            // The ADD block tests code 5, Add.
            if (pdtPass.ContainsKey("ADD"))
            {
                oActionAdd["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
                IIDEAMItem newspr34 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                newspr34["Expression"] = "=";
                newspr34["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
                newspr34["Operand2"] = mirafenDoc.GetItemLink(vConst5);
                newExp145 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "ADDPass" + appl_no);
                newExp145["DataType"] = 0;
                newExp145["Data"] = pdtPass["ADD"];
                IIDEAMItem newspr35 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                newspr35["Expression"] = "=";
                newspr35["Operand1"] = mirafenDoc.GetItemLink(ePassActionEdit);
                newspr35["Operand2"] = mirafenDoc.GetItemLink(newExp145);
                IIDEAMItem newspr36 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oCheckActionPass);

                newspr36["GoTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                IIDEAMItem newspr37 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oCheckActionPass);

                IIDEAMItem newspr38 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckActionPass);

                newspr38["Action"] = mirafenDoc.GetItemLink(mInvPassMessage);
                IIDEAMItem newspr39 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

                IIDEAMItem newspr40 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

            }
            else
            {
                oActionAdd["OnExit"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }
            IIDEAMItem newExp150;
            // The MOVE block tests code 3, Move.
            if (pdtPass.ContainsKey("MOVE"))
            {
                oActionMove["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
                IIDEAMItem spr44 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr44["Expression"] = "=";
                spr44["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
                spr44["Operand2"] = mirafenDoc.GetItemLink(vConst3);
                newExp150 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "MOVEPass" + appl_no);
                newExp150["DataType"] = 0;
                newExp150["Data"] = pdtPass["MOVE"];
                IIDEAMItem spr45 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr45["Expression"] = "=";
                spr45["Operand1"] = mirafenDoc.GetItemLink(ePassActionEdit);
                spr45["Operand2"] = mirafenDoc.GetItemLink(newExp150);
                IIDEAMItem spr46 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oCheckActionPass);

                spr46["GoTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                IIDEAMItem spr47 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oCheckActionPass);

                IIDEAMItem spr48 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckActionPass);

                spr48["Action"] = mirafenDoc.GetItemLink(mInvPassMessage);
                IIDEAMItem spr49 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

                IIDEAMItem newExp154 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

            }
            else
            {
                oActionMove["OnExit"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }
            IIDEAMItem newExp155;
            // The PHYS block tests code 6, Physical.
            if (pdtPass.ContainsKey("PHYS"))
            {
                oActionPhysical["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
                IIDEAMItem spr50 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr50["Expression"] = "=";
                spr50["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
                spr50["Operand2"] = mirafenDoc.GetItemLink(vConst6);
                newExp155 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "PHYSPass" + appl_no);
                newExp155["DataType"] = 0;
                newExp155["Data"] = pdtPass["PHYS"];
                IIDEAMItem spr51 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr51["Expression"] = "=";
                spr51["Operand1"] = mirafenDoc.GetItemLink(ePassActionEdit);
                spr51["Operand2"] = mirafenDoc.GetItemLink(newExp155);
                IIDEAMItem spr52 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oCheckActionPass);

                spr52["GoTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                IIDEAMItem spr53 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oCheckActionPass);

                IIDEAMItem spr54 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckActionPass);

                spr54["Action"] = mirafenDoc.GetItemLink(mInvPassMessage);
                IIDEAMItem spr55 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

                IIDEAMItem newExp156 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

            }
            else
            {
                // Without a PHYS password, Physical goes straight to the user edit.
                oActionPhysical["OnExit"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }

            IIDEAMItem newExp157;
            // With a SETAPP password, Change Application runs oActionChooseApplication, which asks
            // for the password before sSelectAppl; without one it goes straight to sSelectAppl.
            if (pdtPass.ContainsKey("SETAPP"))
            {
                // With SETAPP, the change button runs oActionChooseApplication, which sets code 7
                // and exits to the password edit.
                oActionChooseApplication["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);
                cSelectChangeApplication["OnPress"] = mirafenDoc.GetItemLink(oActionChooseApplication);
                IIDEAMItem spr56 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr56["Expression"] = "=";
                spr56["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
                spr56["Operand2"] = mirafenDoc.GetItemLink(vConst7);
                newExp157 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "SETAPPPass" + appl_no);
                newExp157["DataType"] = 0;
                newExp157["Data"] = pdtPass["SETAPP"];
                IIDEAMItem spr58 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oCheckActionPass);

                spr58["Expression"] = "=";
                spr58["Operand1"] = mirafenDoc.GetItemLink(ePassActionEdit);
                spr58["Operand2"] = mirafenDoc.GetItemLink(newExp157);
                IIDEAMItem spr59 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oCheckActionPass);

                // A correct SETAPP password jumps to the caller's application-select screen rather
                // than to the user edit.
                spr59["GoTo"] = mirafenDoc.GetItemLink(sSelectAppl);
                IIDEAMItem spr60 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oCheckActionPass);

                IIDEAMItem spr61 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckActionPass);

                spr61["Action"] = mirafenDoc.GetItemLink(mInvPassMessage);
                IIDEAMItem spr62 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

                IIDEAMItem newExp159 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oCheckActionPass);

            }
            else
            {
                cSelectChangeApplication["OnPress"] = mirafenDoc.GetItemLink(sSelectAppl);
                oActionChooseApplication["OnExit"] = mirafenDoc.GetItemLink(ePassActionEdit);

            }
            // Enter in the password edit and the OK button both run oCheckActionPass.
            ePassActionEdit["GoOnEnter"] = mirafenDoc.GetItemLink(oCheckActionPass);

            bActionPassOK["OnPress"] = mirafenDoc.GetItemLink(oCheckActionPass);
            // This replaces the earlier Cancel binding to the password screen itself, so Cancel on
            // the password screen returns to the action menu.
            bActionPassCancel["OnPress"] = mirafenDoc.GetItemLink(sSelectActionScreen);

            // The menu entries are bound only now, after every action script exists. The exception
            // is the reserve entry, which is bound after oGotoReserve is built.
            cSelectActionButton1["OnPress"] = mirafenDoc.GetItemLink(oActionCheckIn);
            cSelectActionButton2["OnPress"] = mirafenDoc.GetItemLink(oActionCheckOut);
            cSelectActionButton4["OnPress"] = mirafenDoc.GetItemLink(oActionMove);
            cSelectActionButton5["OnPress"] = mirafenDoc.GetItemLink(oActionAdd);
            cSelectActionButton6["OnPress"] = mirafenDoc.GetItemLink(oActionPhysical);
            // Cancel on the work screen goes back to the action menu without writing anything.
            bCancelAction["OnPress"] = mirafenDoc.GetItemLink(sSelectActionScreen);
            //
            // 19) создать oEndTransaction
            //
            IIDEAMItem oEndTransaction = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oEndTransaction" + appl_no, appl_group);

            // oEndTransaction runs after each record is written. It disables all five perform
            // buttons and blanks the item id and its description, but leaves the user and location
            // entries as they are, then exits to the work screen.
            IIDEAMItem newExp162 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oEndTransaction);

            newExp162["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp162["Enable"] = 0;

            IIDEAMItem newExp163 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oEndTransaction);

            newExp163["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp163["Enable"] = 0;

            IIDEAMItem newExp164 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oEndTransaction);

            newExp164["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp164["Enable"] = 0;

            IIDEAMItem newExp165 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oEndTransaction);

            newExp165["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp165["Enable"] = 0;

            IIDEAMItem newExp166 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oEndTransaction);

            newExp166["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp166["Enable"] = 0;

            // Only the item fields are blanked, so the next item is typed against the same user
            // and location.
            IIDEAMItem newExp167 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oEndTransaction);
            newExp167["AssignTo"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp167["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            IIDEAMItem newExp168 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oEndTransaction);
            newExp168["AssignTo"] = mirafenDoc.GetItemLink(cItemDetailsLabel2);
            newExp168["Operand1"] = mirafenDoc.GetItemLink(vEmptyStr);

            // The script ends on the work screen; the transaction scripts then set focus to the
            // item edit through their own OnExit.
            oEndTransaction["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            //
            // 20) создать SQL-запросы
            //
            IIDEAMItem oGetRecUserEmpty = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecUserEmpty" + appl_no, appl_group);

            // oGetRecUserEmpty runs a Query on the user table and stores the number of matches in
            // vCounter through RecCount.
            oGetRecUserEmpty["Table"] = mirafenDoc.GetItemLink(dUserTable);
            oGetRecUserEmpty["GoToRecord"] = "Query";
            oGetRecUserEmpty["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecUserEmpty["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecUserEmpty["RecCount"] = mirafenDoc.GetItemLink(vCounter);

            // oGetRecUserList fills the list box with "Query To List"; both outcomes land on the
            // selection screen.
            IIDEAMItem oGetRecUserList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecUserList" + appl_no, appl_group);

            oGetRecUserList["Table"] = mirafenDoc.GetItemLink(dUserTable);
            oGetRecUserList["GoToRecord"] = "Query To List";
            oGetRecUserList["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecUserList["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);

            // Index 3 of GetTableParamList is split on commas into the table's column names.
            // Parameters gets one comma-separated slot per column: the list box link at the
            // displayed column and -1 everywhere else. For columns USER_NO,USER_NAME,USER_PASS
            // with user_lookup2 set, the result is -1,<list box link>,-1.
            string[] params2 = GetTableParamList("common", "userstru");
            string uparam_string = params2[3];
            string[] res21 = uparam_string.Split(new char[] { ',' });
            string uspr_string = string.Empty;
            string sep21 = string.Empty;
            string uspr_name = "USER_NO";
            // The displayed column is USER_NAME when user_lookup2 is set, and USER_NO otherwise.
            // oSelectUserFromList reads the pick under the same flag.
            if (user_lookup2)
            {
                uspr_name = "USER_NAME";
            }
            // The separator is empty before the first slot and a comma after it, so the string has
            // exactly one slot per column and no leading comma.
            foreach (string res22 in res21)
            {
                if (res22 == uspr_name)
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(bItemListBox);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecUserList["Parameters"] = uspr_string;

            IIDEAMItem oGetRecItemList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemList" + appl_no, appl_group);

            oGetRecItemList["Table"] = mirafenDoc.GetItemLink(dItemTable);
            oGetRecItemList["GoToRecord"] = "Query To List";
            oGetRecItemList["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecItemList["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);

            // The item list uses the per-application item structure, showing ITEM_DESC when
            // item_lookup is set and ITEM_NO otherwise.
            params2 = GetTableParamList(pkey, "itemstru");
            uparam_string = params2[3];
            res21 = uparam_string.Split(new char[] { ',' });
            uspr_string = string.Empty;
            sep21 = string.Empty;
            uspr_name = "ITEM_NO";
            // If the chosen column name is not in the list, every slot is -1 and nothing is sent
            // to the list box.
            if (item_lookup)
            {
                uspr_name = "ITEM_DESC";
            }
            foreach (string res22 in res21)
            {
                if (res22 == uspr_name)
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(bItemListBox);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecItemList["Parameters"] = uspr_string;

            IIDEAMItem oGetRecLocationList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecLocationList" + appl_no, appl_group);

            oGetRecLocationList["Table"] = mirafenDoc.GetItemLink(dLocationTable);
            oGetRecLocationList["GoToRecord"] = "Query To List";
            oGetRecLocationList["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecLocationList["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);

            // The location list uses the common location structure.
            params2 = GetTableParamList("common", "locstru");
            uparam_string = params2[3];
            res21 = uparam_string.Split(new char[] { ',' });
            uspr_string = string.Empty;
            sep21 = string.Empty;
            uspr_name = "LOC_DESC";
            // The location list shows sublocation_field when it is set, and LOC_DESC otherwise.
            // The same column is used for both source and target picks.
            if (sublocation_field.Length != 0)
            {
                uspr_name = sublocation_field;
            }
            foreach (string res22 in res21)
            {
                if (res22 == uspr_name)
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(bItemListBox);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecLocationList["Parameters"] = uspr_string;

            // oGetRecUserFirst positions at the first user record and returns to the selection
            // screen.
            IIDEAMItem oGetRecUserFirst = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecUserFirst" + appl_no, appl_group);

            oGetRecUserFirst["Table"] = mirafenDoc.GetItemLink(dUserTable);
            oGetRecUserFirst["GoToRecord"] = "First";
            oGetRecUserFirst["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecUserFirst["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);

            // oGetRecUserNext sends two columns into vStringResult and vTempString.
            IIDEAMItem oGetRecUserNext = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecUserNext" + appl_no, appl_group);

            oGetRecUserNext["Table"] = mirafenDoc.GetItemLink(dUserTable);
            oGetRecUserNext["GoToRecord"] = "Next";
            oGetRecUserNext["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecUserNext["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            // Here the column slots are given directly, not built from the structure list.
            oGetRecUserNext["Parameters"] = mirafenDoc.GetItemLink(vStringResult) + "," + mirafenDoc.GetItemLink(vTempString);

            // oGetRecItemEmpty counts item matches into vCounter, like the user counterpart.
            IIDEAMItem oGetRecItemEmpty = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemEmpty" + appl_no, appl_group);

            oGetRecItemEmpty["Table"] = mirafenDoc.GetItemLink(dItemTable);
            oGetRecItemEmpty["GoToRecord"] = "Query";
            oGetRecItemEmpty["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecItemEmpty["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecItemEmpty["RecCount"] = mirafenDoc.GetItemLink(vCounter);

            // oGetRecItemFirst positions the item table at "First".
            IIDEAMItem oGetRecItemFirst = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemFirst" + appl_no, appl_group);

            oGetRecItemFirst["Table"] = mirafenDoc.GetItemLink(dItemTable);
            oGetRecItemFirst["GoToRecord"] = "First";
            oGetRecItemFirst["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecItemFirst["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);

            IIDEAMItem oGetRecItemNext = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemNext" + appl_no, appl_group);

            oGetRecItemNext["Table"] = mirafenDoc.GetItemLink(dItemTable);
            oGetRecItemNext["GoToRecord"] = "First";
            oGetRecItemNext["OnOK"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            oGetRecItemNext["OnError"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            // The first column goes into vStringResult and the second is skipped with -1.
            oGetRecItemNext["Parameters"] = mirafenDoc.GetItemLink(vStringResult) + ",-1";

            // oGetRecUserDetails looks up the typed user. RecCount stores the number of matches in
            // vCounter, and both outcomes return to the work screen, so oGetUserDetails decides
            // from vCounter what happens next.
            IIDEAMItem oGetRecUserDetails = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecUserDetails" + appl_no, appl_group);

            oGetRecUserDetails["Table"] = mirafenDoc.GetItemLink(dUserTable);
            oGetRecUserDetails["GoToRecord"] = "Query";
            oGetRecUserDetails["RecCount"] = mirafenDoc.GetItemLink(vCounter);
            oGetRecUserDetails["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
            oGetRecUserDetails["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
            params2 = GetTableParamList("common", "userstru");
            string uparam_string2 = params2[3];
            res21 = uparam_string2.Split(new char[] { ',' });
            uspr_string = string.Empty;
            sep21 = string.Empty;
            int usprd;
            // The query puts the zero-based index of the USER_NO column third and the user edit
            // link fifth; for USER_NO at index 0 it is 0,-1,0,0,<link>,0. The loop stops at the
            // first match, and if USER_NO is absent the Query stays empty.
            for (usprd = 0; usprd < res21.Length; usprd++)
            {
                if (res21[usprd] == "USER_NO")
                {
                    uspr_string += string.Format("0,-1,{0},0,{1},0", usprd, mirafenDoc.GetItemLink(cUserIDEdit));
                    break;
                }
            }
            // This query form is shared by every lookup here: only the column index and the link
            // to the value being matched change.
            oGetRecUserDetails["Query"] = uspr_string;
            uspr_string = string.Empty;
            sep21 = string.Empty;
            // The USER_NAME column of the found row goes to the user details label, and every
            // other column is -1.
            foreach (string res22 in res21)
            {
                if (res22 == "USER_NAME")
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(cUserDetailsLabel2);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecUserDetails["Parameters"] = uspr_string;

            // oGetRecItemDetails finds the item whose ITEM_NO equals the item edit, counts the
            // matches into vCounter, and sends ITEM_DESC to the item details label.
            IIDEAMItem oGetRecItemDetails = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemDetails" + appl_no, appl_group);

            oGetRecItemDetails["Table"] = mirafenDoc.GetItemLink(dItemTable);
            oGetRecItemDetails["GoToRecord"] = "Query";
            oGetRecItemDetails["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
            oGetRecItemDetails["RecCount"] = mirafenDoc.GetItemLink(vCounter);
            oGetRecItemDetails["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
            params2 = GetTableParamList(pkey, "itemstru");
            uparam_string2 = params2[3];
            res21 = uparam_string2.Split(new char[] { ',' });
            uspr_string = string.Empty;
            sep21 = string.Empty;
            // res21 now holds the item structure columns, so the index is that of ITEM_NO within
            // the item table.
            for (usprd = 0; usprd < res21.Length; usprd++)
            {
                if (res21[usprd] == "ITEM_NO")
                {
                    uspr_string += string.Format("0,-1,{0},0,{1},0", usprd, mirafenDoc.GetItemLink(cItemIDEdit));
                    break;
                }
            }
            oGetRecItemDetails["Query"] = uspr_string;
            uspr_string = string.Empty;
            sep21 = string.Empty;
            foreach (string res22 in res21)
            {
                if (res22 == "ITEM_DESC")
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(cItemDetailsLabel2);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecItemDetails["Parameters"] = uspr_string;
            // oGetRecItemLocation runs the same ITEM_NO query as the item details, but sends the
            // ASSIGN_LOC column to vItemLocation.
            IIDEAMItem oGetRecItemLocation = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemLocation" + appl_no, appl_group);

            oGetRecItemLocation["Table"] = mirafenDoc.GetItemLink(dItemTable);
            oGetRecItemLocation["GoToRecord"] = "Query";
            oGetRecItemLocation["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
            oGetRecItemLocation["RecCount"] = mirafenDoc.GetItemLink(vCounter);
            oGetRecItemLocation["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
            params2 = GetTableParamList(pkey, "itemstru");
            uparam_string2 = params2[3];
            res21 = uparam_string2.Split(new char[] { ',' });
            uspr_string = string.Empty;
            sep21 = string.Empty;
            for (usprd = 0; usprd < res21.Length; usprd++)
            {
                if (res21[usprd] == "ITEM_NO")
                {
                    uspr_string += string.Format("0,-1,{0},0,{1},0", usprd, mirafenDoc.GetItemLink(cItemIDEdit));
                    break;
                }
            }
            oGetRecItemLocation["Query"] = uspr_string;
            uspr_string = string.Empty;
            sep21 = string.Empty;
            // If ASSIGN_LOC is not a column, every slot is -1 and vItemLocation keeps its earlier
            // value.
            foreach (string res22 in res21)
            {
                if (res22 == "ASSIGN_LOC")
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(vItemLocation);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecItemLocation["Parameters"] = uspr_string;
            //
            // 20a) создать скрипт oClearAdd для вывода экрана ADD
            //
            string vseparator = AddFormatConst("~");
            // sym_count is the number of fields each record is padded to, counting the closing
            // <CR> field.
            int sym_count = 55;
            List<string> addTrans = new List<string>();
            DataTable additional_stru = btwSet[pkey].Tables["transtru"];
            // Transaction structure columns whose field_mode contains 'U' become extra field pairs
            // in every record, each named "T" plus the column, in the order Select returns them.
            DataRow[] dspr_rows = additional_stru.Select("field_mode LIKE '%U%'");
            foreach (DataRow row206 in dspr_rows)
            {
                addTrans.Add(row206["field_name"].ToString().Trim());
            }

            List<string> addItems = new List<string>();
            additional_stru = btwSet[pkey].Tables["itemstru"];
            // Item structure columns whose field_mode contains 'A' become extra field pairs named
            // "I" plus the column. Only Add can give them a value.
            dspr_rows = additional_stru.Select("field_mode LIKE '%A%'");
            foreach (DataRow row2 in dspr_rows)
            {
                addItems.Add(row2["field_name"].ToString().Trim());
            }

            // oClearAdd is named in the third Parameters segment of the write scripts. Its only
            // step here is an exit to the work screen.
            IIDEAMItem oClearAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oClearAdd" + appl_no, appl_group);
            oClearAdd["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            // addVars and addParams are class fields that get fresh lists before each
            // AddTransScreen call. The record built right after each call reads addVars to find
            // which T fields have an input item, so moving a reset after its call would mix fields
            // from two actions.
            addVars = new SortedList<string, IIDEAMItem>();
            addParams = new SortedList<string, string>();

            //
            // 20b) создать скрипт oCheckIn для выполнения действия CHECK_IN
            //
            IIDEAMItem oCheckIn = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oCheckIn" + appl_no, appl_group);

            // AddTransScreen receives oCheckIn and may return an extra screen. When it does, the
            // perform button opens that screen; when it returns null, the button runs oCheckIn
            // directly.
            IIDEAMItem addCheckIn = AddTransScreen(pkey, "I", addVars, addParams, oCheckIn, sWorkScreen, appl_group, appl_no);
            if (addCheckIn != null)
                bPerformCheckIn["OnPress"] = mirafenDoc.GetItemLink(addCheckIn);
            else
                bPerformCheckIn["OnPress"] = mirafenDoc.GetItemLink(oCheckIn);

            //
            // 20c) создать скрипт oWriteCheckIn для записи действия CHECK_IN
            //
            IIDEAMItem oWriteCheckIn = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oWriteCheckIn" + appl_no, appl_group);
            // vPick is set once here and reused in every later record as the twelfth field.
            string vPick;
            // In inventory mode vPick is the quantity edit, and the write script resets that edit
            // to 1 via vTrue. Otherwise vPick is the constant 1.
            if (invMode)
            {
                vPick = AddFormatVar(eItemQuantity);
                IIDEAMItem newExp185 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oWriteCheckIn);
                newExp185["AssignTo"] = mirafenDoc.GetItemLink(eItemQuantity);
                newExp185["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }
            else
            {
                vPick = AddFormatConst("1");
            }
            // vQty already ends with its own separator. For Check In it is the eighth field: the
            // target location edit in inventory mode, empty otherwise.
            string vQty;
            if (invMode)
            {
                vQty = AddFormatVar(cLocationEdit) + vseparator;
            }
            else
            {
                vQty = AddFormatConst(string.Empty) + vseparator;
            }
            // The fixed part has 14 fields: "0", empty, ApplNumber, pkey, the user id, two empty
            // fields, vQty, empty, the action letter I, the item id, vPick, the date and the time.
            string sprBody206 = AddFormatConst("0") + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(ApplNumber) + vseparator + AddFormatConst(pkey) + vseparator +
                               AddFormatVar(cUserIDEdit) + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(string.Empty) + vseparator + vQty + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst("I") + vseparator + AddFormatVar(cItemIDEdit) + vseparator + vPick + vseparator +
                               AddFormatVar(vFullDate) + vseparator + AddFormatVar(vFullTime);
            if (addItems.Count != 0)
            {
                foreach (string itemvar2 in addItems)
                {
                    sprBody206 = sprBody206 + vseparator + AddFormatConst(string.Empty) + vseparator + AddFormatConst("I" + itemvar2);
                }
            }
            // Each T column adds a value field and then its name field. The value is the item that
            // AddTransScreen registered in addVars for that column, or nothing when none was
            // registered.
            if (addTrans.Count != 0)
            {
                foreach (string transvar2 in addTrans)
                {
                    // The lookup key is the trimmed field name, matching how addTrans was filled.
                    if (addVars.ContainsKey(transvar2))
                    {
                        sprBody206 = sprBody206 + vseparator + AddFormatVar(addVars[transvar2]) +
                                    vseparator + AddFormatConst("T" + transvar2);
                    }
                    else
                    {
                        sprBody206 = sprBody206 + vseparator + vseparator + AddFormatConst("T" + transvar2);
                    }
                }
            }
            for (int si = 0; si < sym_count - 14 - addItems.Count * 2 - addTrans.Count * 2; si++)
            {
                sprBody206 += vseparator;
            }
            // <CR> is appended directly after the last separator, so it is the final field itself,
            // not a separator.
            sprBody206 += AddFormatConst("<CR>");
            // Parameters separates its segments with spaces, so a record containing a space is
            // wrapped in double quotes to stay one token.
            if (sprBody206.Contains(" "))
            {
                sprBody206 = "\"" + sprBody206 + "\"";
            }
            // Parameters has three space-separated segments: one naming vStringResult and the
            // record, one naming vDataFilePath and vStringResult, and one naming oClearAdd. Both
            // branches produce the same text for Check In.
            if (invMode)
                oWriteCheckIn["Parameters"] =
                    string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                    string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                                  mirafenDoc.GetItemLink(vStringResult)) + string.Format("80 {0} ",
                                                                              mirafenDoc.GetItemLink(oClearAdd));
            else
                oWriteCheckIn["Parameters"] =
                    string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                    string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                                  mirafenDoc.GetItemLink(vStringResult)) + string.Format("80 {0} ",
                                                                              mirafenDoc.GetItemLink(oClearAdd));

            // After the write, control returns to the work screen.
            oWriteCheckIn["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            //
            // 21) создать скрипт oCheckOut для выполнения действия CHECK_OUT
            //
            addVars = new SortedList<string, IIDEAMItem>();
            addParams = new SortedList<string, string>();

            IIDEAMItem oCheckOut = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oCheckOut" + appl_no, appl_group);

            // The Check Out screen, if any, is built around oCheckOut and becomes the perform
            // button's target.
            IIDEAMItem addCheckOut = AddTransScreen(pkey, "O", addVars, addParams, oCheckOut, sWorkScreen, appl_group, appl_no);
            if (addCheckOut != null)
                bPerformCheckOut["OnPress"] = mirafenDoc.GetItemLink(addCheckOut);
            else
                bPerformCheckOut["OnPress"] = mirafenDoc.GetItemLink(oCheckOut);

            //
            // 22) создать скрипт oWriteCheckOut для записи действия CHECK_OUT
            //
            IIDEAMItem oWriteCheckOut = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oWriteCheckOut" + appl_no, appl_group);

            // For Check Out, vQty is the sixth field: the target location edit in inventory mode,
            // or vItemLocation, the item's ASSIGN_LOC value, otherwise. vPick keeps the value
            // chosen for Check In.
            if (invMode)
            {
                vQty = AddFormatVar(cLocationEdit) + vseparator;
                IIDEAMItem newExp185 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oWriteCheckOut);
                newExp185["AssignTo"] = mirafenDoc.GetItemLink(eItemQuantity);
                newExp185["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }
            else
            {
                vQty = AddFormatVar(vItemLocation) + vseparator;
            }
            // The Check Out record moves the location to field 6, leaves field 8 empty, and uses
            // action letter O.
            sprBody206 = AddFormatConst("0") + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(ApplNumber) + vseparator + AddFormatConst(pkey) + vseparator +
                               AddFormatVar(cUserIDEdit) + vseparator + vQty + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(string.Empty) + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst("O") + vseparator + AddFormatVar(cItemIDEdit) + vseparator + vPick + vseparator +
                               AddFormatVar(vFullDate) + vseparator + AddFormatVar(vFullTime);
            if (addItems.Count != 0)
            {
                foreach (string itemvar22 in addItems)
                {
                    sprBody206 = sprBody206 + vseparator + AddFormatConst(string.Empty) + vseparator + AddFormatConst("I" + itemvar22);
                }
            }
            if (addTrans.Count != 0)
            {
                foreach (string itemvar2 in addTrans)
                {
                    if (addVars.ContainsKey(itemvar2))
                    {
                        sprBody206 = sprBody206 + vseparator + AddFormatVar(addVars[itemvar2]) + vseparator + AddFormatConst("T" + itemvar2);
                    }
                    else
                    {
                        sprBody206 = sprBody206 + vseparator + vseparator + AddFormatConst("T" + itemvar2);
                    }
                }
            }
            for (int si = 0; si < sym_count - 14 - addItems.Count * 2 - addTrans.Count * 2; si++)
            {
                sprBody206 += vseparator;
            }
            sprBody206 += AddFormatConst("<CR>");
            if (sprBody206.Contains(" "))
            {
                sprBody206 = "\"" + sprBody206 + "\"";
            }
            // Outside inventory mode a leading segment names oGetRecItemLocation, the query that
            // fills vItemLocation, which this record's sixth field reads. In inventory mode that
            // field comes from the location edit, and the segment is absent.
            if (invMode)
                oWriteCheckOut["Parameters"] =
                    string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                    string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                                  mirafenDoc.GetItemLink(vStringResult)) + string.Format("80 {0} ",
                                                                              mirafenDoc.GetItemLink(oClearAdd));
            else
                oWriteCheckOut["Parameters"] =
                    string.Format("80 {0} ",
                                  mirafenDoc.GetItemLink(oGetRecItemLocation)) +
                    string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                    string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                                  mirafenDoc.GetItemLink(vStringResult)) + string.Format("80 {0} ",
                                                                              mirafenDoc.GetItemLink(oClearAdd));

            oWriteCheckOut["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            //
            // 23) создать скрипт oMove для выполнения действия MOVE
            //
            addVars = new SortedList<string, IIDEAMItem>();
            addParams = new SortedList<string, string>();

            IIDEAMItem oMove = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oMove" + appl_no, appl_group);

            // The Move screen from AddTransScreen, or oMove itself, becomes the target of the Move
            // perform button.
            IIDEAMItem addMove = AddTransScreen(pkey, "M", addVars, addParams, oMove, sWorkScreen, appl_group, appl_no);
            if (addMove != null)
                bPerformMove["OnPress"] = mirafenDoc.GetItemLink(addMove);
            else
                bPerformMove["OnPress"] = mirafenDoc.GetItemLink(oMove);
            //
            // 24) создать скрипт oWriteMove для записи действия MOVE
            //
            IIDEAMItem oWriteMove = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oWriteMove" + appl_no, appl_group);
            // For Move, the sixth field is the source location edit in inventory mode and empty
            // otherwise; the target location edit is the eighth field in both modes.
            if (invMode)
            {
                vQty = AddFormatVar(cSLocationEdit) + vseparator;
                IIDEAMItem newExp185 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oWriteMove);
                newExp185["AssignTo"] = mirafenDoc.GetItemLink(eItemQuantity);
                newExp185["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }
            else
            {
                vQty = AddFormatConst(string.Empty) + vseparator;
            }
            // The Move record uses action letter M and fills both location fields where inventory
            // mode allows.
            sprBody206 = AddFormatConst("0") + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(ApplNumber) + vseparator + AddFormatConst(pkey) + vseparator +
                               AddFormatVar(cUserIDEdit) + vseparator + vQty + AddFormatConst(string.Empty) + vseparator +
                               AddFormatVar(cLocationEdit) + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst("M") + vseparator + AddFormatVar(cItemIDEdit) + vseparator + vPick + vseparator +
                               AddFormatVar(vFullDate) + vseparator + AddFormatVar(vFullTime);
            if (addItems.Count != 0)
            {
                foreach (string itemvar2 in addItems)
                {
                    sprBody206 = sprBody206 + vseparator + AddFormatConst(string.Empty) + vseparator + AddFormatConst("I" + itemvar2);
                }
            }
            if (addTrans.Count != 0)
            {
                foreach (string itemvar2 in addTrans)
                {
                    if (addVars.ContainsKey(itemvar2))
                    {
                        sprBody206 = sprBody206 + vseparator + AddFormatVar(addVars[itemvar2]) + vseparator + AddFormatConst("T" + itemvar2);
                    }
                    else
                    {
                        sprBody206 = sprBody206 + vseparator + vseparator + AddFormatConst("T" + itemvar2);
                    }
                }
            }
            for (int si = 0; si < sym_count - 14 - addItems.Count * 2 - addTrans.Count * 2; si++)
            {
                sprBody206 += vseparator;
            }
            sprBody206 += AddFormatConst("<CR>");
            if (sprBody206.Contains(" "))
            {
                sprBody206 = "\"" + sprBody206 + "\"";
            }
            oWriteMove["Parameters"] =
                string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                              mirafenDoc.GetItemLink(vStringResult)) + string.Format("80 {0} ",
                                                                          mirafenDoc.GetItemLink(oClearAdd));
            oWriteMove["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            //
            // 25) создать скрипт oPhysical для выполнения действия PHYSICAL
            //
            addVars = new SortedList<string, IIDEAMItem>();
            addParams = new SortedList<string, string>();

            IIDEAMItem oPhysical = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oPhysical" + appl_no, appl_group);

            // The Physical perform button follows the same rule: the extra screen when one is
            // returned, oPhysical otherwise.
            IIDEAMItem addPhysical = AddTransScreen(pkey, "P", addVars, addParams, oPhysical, sWorkScreen, appl_group, appl_no);
            if (addPhysical != null)
                bPerformPhysical["OnPress"] = mirafenDoc.GetItemLink(addPhysical);
            else
                bPerformPhysical["OnPress"] = mirafenDoc.GetItemLink(oPhysical);
            //
            // 26) создать скрипт oWritePhysical для записи действия PHYSICAL
            //
            IIDEAMItem oWritePhysical = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oWritePhysical" + appl_no, appl_group);
            // Physical has no vQty: fields 6 and 7 are empty, the target location edit is field 8,
            // and the action letter is P.
            sprBody206 = AddFormatConst("0") + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(ApplNumber) + vseparator + AddFormatConst(pkey) + vseparator +
                               AddFormatVar(cUserIDEdit) + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(string.Empty) + vseparator + AddFormatVar(cLocationEdit) + vseparator +
                               AddFormatConst(string.Empty) + vseparator + AddFormatConst("P") + vseparator +
                               AddFormatVar(cItemIDEdit) + vseparator + vPick + vseparator +
                               AddFormatVar(vFullDate) + vseparator + AddFormatVar(vFullTime);
            // In inventory mode the quantity edit is reset to 1, as in the other write scripts.
            if (invMode)
            {
                IIDEAMItem newExp185 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oWritePhysical);
                newExp185["AssignTo"] = mirafenDoc.GetItemLink(eItemQuantity);
                newExp185["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }
            if (addItems.Count != 0)
            {
                foreach (string itemvar2 in addItems)
                {
                    sprBody206 = sprBody206 + vseparator + AddFormatConst(string.Empty) + vseparator + AddFormatConst("I" + itemvar2);
                }
            }
            if (addTrans.Count != 0)
            {
                foreach (string itemvar2 in addTrans)
                {
                    if (addVars.ContainsKey(itemvar2))
                    {
                        sprBody206 = sprBody206 + vseparator + AddFormatVar(addVars[itemvar2]) + vseparator + AddFormatConst("T" + itemvar2);
                    }
                    else
                    {
                        sprBody206 = sprBody206 + vseparator + vseparator + AddFormatConst("T" + itemvar2);
                    }
                }
            }
            for (int si = 0; si < sym_count - 14 - addItems.Count * 2 - addTrans.Count * 2; si++)
            {
                sprBody206 += vseparator;
            }
            sprBody206 += AddFormatConst("<CR>");
            if (sprBody206.Contains(" "))
            {
                sprBody206 = "\"" + sprBody206 + "\"";
            }
            // Unlike the other write scripts, this Parameters string stops after the vDataFilePath
            // segment and has no segment naming oClearAdd.
            oWritePhysical["Parameters"] =
                string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                              mirafenDoc.GetItemLink(vStringResult));

            oWritePhysical["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);

            //
            // 27) создать сценарий oReserveMessage (online mode only!)
            //
            IIDEAMItem vReserveMessage = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vReserveMessage" + appl_no, appl_group);
            // vReserveMessage is the text shown when the reserve entry is chosen.
            vReserveMessage["DataType"] = 0;
            vReserveMessage["Data"] = "This operation is available only in online mode";

            // Both message buttons lead back to the action menu.
            IIDEAMItem mReserveMessage = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_MSG_ACTION, "mReserveMessage" + appl_no, appl_group);
            mReserveMessage["Message"] = mirafenDoc.GetItemLink(vReserveMessage);
            mReserveMessage["BoxIcon"] = 3;
            mReserveMessage["OnOK(Yes)"] = mirafenDoc.GetItemLink(sSelectActionScreen);
            mReserveMessage["OnNo"] = mirafenDoc.GetItemLink(sSelectActionScreen);
            mReserveMessage["BoxTitle"] = mirafenDoc.GetItemLink("vMsgTitle");

            // oGotoReserve shows mReserveMessage. Its only binding is menu entry 4 outside
            // inventory mode, and its exit also returns to the action menu.
            IIDEAMItem oGotoReserve = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGotoReserve" + appl_no, appl_group);
            IIDEAMItem cs2001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oGotoReserve);
            cs2001["Action"] = mirafenDoc.GetItemLink(mReserveMessage);
            oGotoReserve["OnExit"] = mirafenDoc.GetItemLink(sSelectActionScreen);

            // This is guarded because cSelectActionButton3 is null in inventory mode.
            if (!invMode)
                cSelectActionButton3["OnPress"] = mirafenDoc.GetItemLink(oGotoReserve);

            //
            // 3) Additional Add Screen
            //
            SortedList<string, IIDEAMItem> addItems1 = new SortedList<string, IIDEAMItem>();
            SortedList<string, string> addItems2 = new SortedList<string, string>();

            addVars = new SortedList<string, IIDEAMItem>();
            addParams = new SortedList<string, string>();

            IIDEAMItem oAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oAdd" + appl_no, appl_group);

            // If AddTransScreen returns an item for Add, the additional add screen is built around
            // that item; otherwise it is built around oAdd itself.
            IIDEAMItem addA = AddTransScreen(pkey, "A", addVars, addParams, oAdd, sWorkScreen, appl_group, appl_no);
            if (addA != null)
            {
                // bPerformAdd goes to the additional add screen when one is returned, and
                // otherwise to the item it would have been built around. The item edit is passed
                // in for use there.
                IIDEAMItem screen_add1 = AdditionalAddScreen(pkey, addItems1, addItems2, addA, cItemIDEdit, appl_group, appl_no, true);
                if (screen_add1 != null)
                    bPerformAdd["OnPress"] = mirafenDoc.GetItemLink(screen_add1);
                else
                    bPerformAdd["OnPress"] = mirafenDoc.GetItemLink(addA);
            }
            else
            {
                // In this branch oAdd is the target when AdditionalAddScreen returns null.
                IIDEAMItem screen_add2 = AdditionalAddScreen(pkey, addItems1, addItems2, oAdd, cItemIDEdit, appl_group, appl_no, false);
                if (screen_add2 != null)
                    bPerformAdd["OnPress"] = mirafenDoc.GetItemLink(screen_add2);
                else
                    bPerformAdd["OnPress"] = mirafenDoc.GetItemLink(oAdd);
            }

            //
            // 28) создать сценарий oWriteAdd для записи действия ADD
            //
            IIDEAMItem oWriteAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oWriteAdd" + appl_no, appl_group);
            // In inventory mode the Add write also resets the quantity edit to 1.
            if (invMode)
            {
                IIDEAMItem newExp185 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oWriteAdd);
                newExp185["AssignTo"] = mirafenDoc.GetItemLink(eItemQuantity);
                newExp185["Operand1"] = mirafenDoc.GetItemLink(vTrue);
            }
            // The Add record has action letter A and the target location edit as field 8; it
            // differs from Physical only there.
            sprBody206 = AddFormatConst("0") + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(ApplNumber) + vseparator + AddFormatConst(pkey) + vseparator +
                               AddFormatVar(cUserIDEdit) + vseparator + AddFormatConst(string.Empty) + vseparator +
                               AddFormatConst(string.Empty) + vseparator + AddFormatVar(cLocationEdit) + vseparator +
                               AddFormatConst(string.Empty) + vseparator + AddFormatConst("A") + vseparator +
                               AddFormatVar(cItemIDEdit) + vseparator + vPick + vseparator +
                               AddFormatVar(vFullDate) + vseparator + AddFormatVar(vFullTime);
            if (addItems.Count != 0)
            {
                foreach (string itemvar2 in addItems)
                {
                    if (addItems1.ContainsKey(itemvar2))
                        sprBody206 = sprBody206 + vseparator + AddFormatVar(addItems1[itemvar2]) + vseparator + AddFormatConst("I" + itemvar2);
                    else
                        sprBody206 = sprBody206 + vseparator + vseparator + AddFormatConst("I" + itemvar2);
                }
            }
            if (addTrans.Count != 0)
            {
                foreach (string itemvar2 in addTrans)
                {
                    if (addVars.ContainsKey(itemvar2))
                    {
                        sprBody206 = sprBody206 + vseparator + AddFormatVar(addVars[itemvar2]) + vseparator + AddFormatConst("T" + itemvar2);
                    }
                    else
                    {
                        sprBody206 = sprBody206 + vseparator + vseparator + AddFormatConst("T" + itemvar2);
                    }
                }
            }
            for (int si = 0; si < sym_count - 14 - addItems.Count * 2 - addTrans.Count * 2; si++)
            {
                sprBody206 += vseparator;
            }
            sprBody206 += AddFormatConst("<CR>");
            if (sprBody206.Contains(" "))
            {
                sprBody206 = "\"" + sprBody206 + "\"";
            }
            // The Add record is written through the same three-segment Parameters form as Check
            // In.
            oWriteAdd["Parameters"] =
                string.Format("84 {0} 1 {1}", mirafenDoc.GetItemLink(vStringResult), sprBody206) +
                string.Format(" 83 {0} 0 {1} 0 ", mirafenDoc.GetItemLink(vDataFilePath),
                              mirafenDoc.GetItemLink(vStringResult)) + string.Format("80 {0} ",
                                                                          mirafenDoc.GetItemLink(oClearAdd));
            oWriteAdd["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);

            //
            // 29) создать сценарий oShowLocationList
            //
            IIDEAMItem oShowLocationList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oShowLocationList" + appl_no, appl_group);

            // oShowLocationList runs the location list query, shows only the location OK button,
            // and clears vSLoc, so a pick fills the target location. It exits to the selection
            // screen.
            oShowLocationList["OnExit"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            IIDEAMItem newExp202 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oShowLocationList);
            newExp202["Action"] = mirafenDoc.GetItemLink(oGetRecLocationList);

            IIDEAMItem newExp203 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowLocationList);
            newExp203["Operand"] = mirafenDoc.GetItemLink(cSelectLocationButton);
            newExp203["Visible"] = 1;

            IIDEAMItem newExp204 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowLocationList);
            newExp204["Operand"] = mirafenDoc.GetItemLink(cSelectUserButton);
            newExp204["Visible"] = 0;

            IIDEAMItem newExp205 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowLocationList);
            newExp205["Operand"] = mirafenDoc.GetItemLink(cSelectItemButton);
            newExp205["Visible"] = 0;

            IIDEAMItem newExp206 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oShowLocationList);
            newExp206["AssignTo"] = mirafenDoc.GetItemLink(vSLoc);
            newExp206["Operand1"] = mirafenDoc.GetItemLink(vFalse);

            // oShowSLocationList does the same but sets vSLoc to 1, so the shared select script
            // fills the source location instead.
            IIDEAMItem oShowSLocationList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oShowSLocationList" + appl_no, appl_group);

            oShowSLocationList["OnExit"] = mirafenDoc.GetItemLink(sSelectItemScreen);
            IIDEAMItem newExp208 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oShowSLocationList);
            newExp208["Action"] = mirafenDoc.GetItemLink(oGetRecLocationList);

            IIDEAMItem newExp210 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowSLocationList);
            newExp210["Operand"] = mirafenDoc.GetItemLink(cSelectLocationButton);
            newExp210["Visible"] = 1;

            IIDEAMItem newExp211 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oShowSLocationList);
            newExp211["AssignTo"] = mirafenDoc.GetItemLink(vSLoc);
            newExp211["Operand1"] = mirafenDoc.GetItemLink(vTrue);

            IIDEAMItem newExp212 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowSLocationList);
            newExp212["Operand"] = mirafenDoc.GetItemLink(cSelectUserButton);
            newExp212["Visible"] = 0;

            IIDEAMItem newExp213 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowSLocationList);
            newExp213["Operand"] = mirafenDoc.GetItemLink(cSelectItemButton);
            newExp213["Visible"] = 0;

            // oShowItemList loads the item list and shows only the item OK button. Its exit goes
            // to the list box itself rather than to the screen.
            IIDEAMItem oShowItemList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oShowItemList" + appl_no, appl_group);

            oShowItemList["OnExit"] = mirafenDoc.GetItemLink(bItemListBox);
            IIDEAMItem newExp214 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oShowItemList);
            newExp214["Action"] = mirafenDoc.GetItemLink(oGetRecItemList);

            IIDEAMItem newExp215 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowItemList);
            newExp215["Operand"] = mirafenDoc.GetItemLink(cSelectItemButton);
            newExp215["Visible"] = 1;

            IIDEAMItem newExp216 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowItemList);
            newExp216["Operand"] = mirafenDoc.GetItemLink(cSelectUserButton);
            newExp216["Visible"] = 0;

            IIDEAMItem newExp217 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowItemList);
            newExp217["Operand"] = mirafenDoc.GetItemLink(cSelectLocationButton);
            newExp217["Visible"] = 0;

            // oShowUserList loads the user list with only the user OK button visible, and also
            // exits to the list box.
            IIDEAMItem oShowUserList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oShowUserList" + appl_no, appl_group);

            oShowUserList["OnExit"] = mirafenDoc.GetItemLink(bItemListBox);
            IIDEAMItem newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oShowUserList);
            newExp218["Action"] = mirafenDoc.GetItemLink(oGetRecUserList);

            IIDEAMItem newExp219 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowUserList);
            newExp219["Operand"] = mirafenDoc.GetItemLink(cSelectItemButton);
            newExp219["Visible"] = 0;

            IIDEAMItem newExp220 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowUserList);
            newExp220["Operand"] = mirafenDoc.GetItemLink(cSelectLocationButton);
            newExp220["Visible"] = 0;

            IIDEAMItem newExp221 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE, string.Empty, oShowUserList);
            newExp221["Operand"] = mirafenDoc.GetItemLink(cSelectUserButton);
            newExp221["Visible"] = 1;

            // oGetSLocationDetails checks the source location. It uses a table query when
            // loc_lookup is set and the entry's length otherwise; either way vCounter then drives
            // the IF below.
            IIDEAMItem oGetSLocationDetails = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGetSLocationDetails" + appl_no, appl_group);
            if (loc_lookup)
            {
                // The query matches LOC_DESC against the source edit, stores the match count in
                // vCounter, and returns to the work screen whatever the outcome.
                IIDEAMItem oGetRecSLocationExist = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecSLocationExist" + appl_no, appl_group);

                oGetRecSLocationExist["Table"] = mirafenDoc.GetItemLink(dLocationTable);
                oGetRecSLocationExist["GoToRecord"] = "Query";
                oGetRecSLocationExist["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
                oGetRecSLocationExist["RecCount"] = mirafenDoc.GetItemLink(vCounter);
                oGetRecSLocationExist["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
                // Parameters sends the LOC_DESC column to the list box link and -1 elsewhere.
                params2 = GetTableParamList("common", "locstru");
                string uparam_string21 = params2[3];
                res21 = uparam_string21.Split(new char[] { ',' });
                uspr_string = string.Empty;
                sep21 = string.Empty;
                foreach (string res22 in res21)
                {
                    if (res22 == "LOC_DESC")
                    {
                        uspr_string += sep21 + mirafenDoc.GetItemLink(bItemListBox);
                    }
                    else
                    {
                        uspr_string += sep21 + "-1";
                    }
                    sep21 = ",";
                }
                oGetRecSLocationExist["Parameters"] = uspr_string;
                // usprd2 counts columns up to the first LOC_DESC. If there is none, it ends equal
                // to the column count.
                int usprd2 = 0;
                foreach (string res22 in res21)
                {
                    if (res22 == "LOC_DESC") break;
                    usprd2++;
                }
                // This form writes spaces after the commas, unlike the other Query strings built
                // here.
                oGetRecSLocationExist["Query"] = string.Format("0, -1, {0}, 0, {1}, 0", usprd2.ToString(),
                                                               mirafenDoc.GetItemLink(cSLocationEdit));

                // The existence query runs as the first step of the check script.
                newExp202 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oGetSLocationDetails);
                newExp202["Action"] = mirafenDoc.GetItemLink(oGetRecSLocationExist);
            }
            else
            {
                // Without a lookup table, LEN sets vCounter to the entry length, so an empty entry
                // counts as zero and fails.
                IIDEAMItem newExp202_2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_LEN, string.Empty, oGetSLocationDetails);
                newExp202_2["AssignTo"] = mirafenDoc.GetItemLink(vCounter);
                newExp202_2["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);
            }

            // A non-zero count means the source location is accepted.
            newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetSLocationDetails);
            newExp218["Expression"] = "<>";
            newExp218["Operand1"] = mirafenDoc.GetItemLink(vCounter);
            newExp218["Operand2"] = mirafenDoc.GetItemLink(vFalse);

            // Accepting the source enables the target location edit and its List button, and focus
            // moves to the target edit.
            IIDEAMItem newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bLocationList);
            newExp22Z["Enable"] = 1;
            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp22Z["Enable"] = 1;

            // This GOTO takes the user to the target location entry; the ELSE branch below handles
            // rejection.
            IIDEAMItem newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetSLocationDetails);
            newExp222["GoTo"] = mirafenDoc.GetItemLink(cLocationEdit);

            // On rejection everything after the source entry is disabled: the perform buttons, the
            // target location pair and the item pair.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oGetSLocationDetails);

            // Disabling every perform button here keeps a rejected source from being written, even
            // if one was enabled earlier.
            IIDEAMItem newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bLocationList);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bItemList);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetSLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp223["Enable"] = 0;

            // The source details label shows the not-in-lookup text.
            IIDEAMItem newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oGetSLocationDetails);
            newExp224["AssignTo"] = mirafenDoc.GetItemLink(cSLocationLabelM);
            newExp224["Operand1"] = mirafenDoc.GetItemLink(vStringNotIn);

            // Focus returns to the source edit so that the entry can be corrected.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetSLocationDetails);
            newExp222["GoTo"] = mirafenDoc.GetItemLink(cSLocationEdit);

            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetSLocationDetails);

            // The script's exit binding points at the source edit as well.
            oGetSLocationDetails["OnExit"] = mirafenDoc.GetItemLink(cSLocationEdit);
            // Pressing Enter in the source location edit runs this check.
            cSLocationEdit["GoOnEnter"] = mirafenDoc.GetItemLink(oGetSLocationDetails);

            // oGetLocationDetails checks the target location the same way; on success it opens the
            // item entry instead of another location.
            IIDEAMItem oGetLocationDetails = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGetLocationDetails" + appl_no, appl_group);
            // The target query matches LOC_DESC against the target edit, not the source edit.
            if (loc_lookup)
            {
                IIDEAMItem oGetRecLocationExist = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecLocationExist" + appl_no, appl_group);

                oGetRecLocationExist["Table"] = mirafenDoc.GetItemLink(dLocationTable);
                oGetRecLocationExist["GoToRecord"] = "Query";
                oGetRecLocationExist["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
                oGetRecLocationExist["RecCount"] = mirafenDoc.GetItemLink(vCounter);
                oGetRecLocationExist["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
                params2 = GetTableParamList("common", "locstru");
                string uparam_string21 = params2[3];
                res21 = uparam_string21.Split(new char[] { ',' });
                uspr_string = string.Empty;
                sep21 = string.Empty;
                foreach (string res22 in res21)
                {
                    if (res22 == "LOC_DESC")
                    {
                        uspr_string += sep21 + mirafenDoc.GetItemLink(bItemListBox);
                    }
                    else
                    {
                        uspr_string += sep21 + "-1";
                    }
                    sep21 = ",";
                }
                oGetRecLocationExist["Parameters"] = uspr_string;
                int usprd2 = 0;
                foreach (string res22 in res21)
                {
                    if (res22 == "LOC_DESC") break;
                    usprd2++;
                }
                oGetRecLocationExist["Query"] = string.Format("0, -1, {0}, 0, {1}, 0", usprd2.ToString(),
                                                              mirafenDoc.GetItemLink(cLocationEdit));

                newExp202 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oGetLocationDetails);
                newExp202["Action"] = mirafenDoc.GetItemLink(oGetRecLocationExist);
            }
            else
            {
                // Without loc_lookup, any non-empty target entry is accepted.
                IIDEAMItem newExp202_2 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_LEN, string.Empty, oGetLocationDetails);
                newExp202_2["AssignTo"] = mirafenDoc.GetItemLink(vCounter);
                newExp202_2["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            }

            // A non-zero count accepts the target location.
            newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetLocationDetails);
            newExp218["Expression"] = "<>";
            newExp218["Operand1"] = mirafenDoc.GetItemLink(vCounter);
            newExp218["Operand2"] = mirafenDoc.GetItemLink(vFalse);

            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bItemList);
            newExp22Z["Enable"] = 1;
            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp22Z["Enable"] = 1;

            // After a valid target, focus moves to the item id edit, which is now enabled.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetLocationDetails);
            newExp222["GoTo"] = mirafenDoc.GetItemLink(cItemIDEdit);

            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oGetLocationDetails);

            // On rejection the perform buttons and the item pair are disabled. The target location
            // edit itself stays enabled for correction.
            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetLocationDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bItemList);
            newExp223["Enable"] = 0;

            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oGetLocationDetails);
            newExp224["AssignTo"] = mirafenDoc.GetItemLink(cLocationLabelM);
            newExp224["Operand1"] = mirafenDoc.GetItemLink(vStringNotIn);

            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetLocationDetails);
            newExp222["GoTo"] = mirafenDoc.GetItemLink(cLocationEdit);

            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetLocationDetails);

            // Enter in the target edit runs the check, and the script exits to the item edit.
            oGetLocationDetails["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);
            cLocationEdit["GoOnEnter"] = mirafenDoc.GetItemLink(oGetLocationDetails);

            //
            // 30) создать сценарий oGetItemDetails
            //
            IIDEAMItem oGetItemDetails = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGetItemDetails" + appl_no, appl_group);

            // oGetItemDetails validates the item id. Add (code 5) measures only the entry length;
            // every other action queries the item table, where force_pick decides whether the
            // query count or the length is used.
            newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetItemDetails);
            newExp218["Expression"] = "=";
            newExp218["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp218["Operand2"] = mirafenDoc.GetItemLink(vConst5);

            // For Add the id is new, so no query runs and any non-empty id counts as one.
            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_LEN, string.Empty, oGetItemDetails);
            newExp223["AssignTo"] = mirafenDoc.GetItemLink(vCounter);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);

            // The ELSE branch covers every non-Add code, including 0 and 7.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oGetItemDetails);

            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oGetItemDetails);
            newExp224["Action"] = mirafenDoc.GetItemLink(oGetRecItemDetails);

            // Without force_pick, the query count is replaced by the entry length, so any
            // non-empty id passes even when no record matched.
            if (!force_pick)
            {
                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_LEN, string.Empty, oGetItemDetails);
                newExp223["AssignTo"] = mirafenDoc.GetItemLink(vCounter);
                newExp223["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            }
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetItemDetails);

            // A non-zero vCounter accepts the item.
            newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetItemDetails);
            newExp218["Expression"] = "<>";
            newExp218["Operand1"] = mirafenDoc.GetItemLink(vCounter);
            newExp218["Operand2"] = mirafenDoc.GetItemLink(vFalse);

            // All five perform buttons are enabled, but only the one its action script made
            // visible can be seen. The nested chain then moves focus to it.
            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp22Z["Enable"] = 1;

            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp22Z["Enable"] = 1;

            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp22Z["Enable"] = 1;

            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp22Z["Enable"] = 1;

            newExp22Z = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp22Z["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp22Z["Enable"] = 1;

            // The nested chain maps the action code to its perform button, using the same codes as
            // oGotoPerform.
            newExp217 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetItemDetails);
            newExp217["Expression"] = "=";
            newExp217["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp217["Operand2"] = mirafenDoc.GetItemLink(vConst1);

            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetItemDetails);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(bPerformCheckOut);

            newExp217 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGetItemDetails);
            newExp217["Expression"] = "=";
            newExp217["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp217["Operand2"] = mirafenDoc.GetItemLink(vConst2);
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetItemDetails);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(bPerformCheckIn);

            newExp217 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGetItemDetails);
            newExp217["Expression"] = "=";
            newExp217["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp217["Operand2"] = mirafenDoc.GetItemLink(vConst3);
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetItemDetails);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(bPerformMove);

            newExp217 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGetItemDetails);
            newExp217["Expression"] = "=";
            newExp217["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp217["Operand2"] = mirafenDoc.GetItemLink(vConst5);
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetItemDetails);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(bPerformAdd);

            newExp217 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGetItemDetails);
            newExp217["Expression"] = "=";
            newExp217["Operand1"] = mirafenDoc.GetItemLink(vActionCode);
            newExp217["Operand2"] = mirafenDoc.GetItemLink(vConst6);
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetItemDetails);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(bPerformPhysical);

            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetItemDetails);

            // On rejection all five perform buttons are disabled.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oGetItemDetails);

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetItemDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp223["Enable"] = 0;

            // The item details label shows the not-in-lookup text.
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oGetItemDetails);
            newExp224["AssignTo"] = mirafenDoc.GetItemLink(cItemDetailsLabel2);
            newExp224["Operand1"] = mirafenDoc.GetItemLink(vStringNotIn);

            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetItemDetails);

            // The script exits to the item edit, and Enter in that edit runs it.
            oGetItemDetails["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);
            cItemIDEdit["GoOnEnter"] = mirafenDoc.GetItemLink(oGetItemDetails);
            //
            // 31) создать сценарий oSelectItemFromList
            //
            IIDEAMItem oSelectItemFromList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oSelectItemFromList" + appl_no, appl_group);

            // oSelectItemFromList handles the item OK button and returns to the work screen.
            oSelectItemFromList["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);

            IIDEAMItem newExp243;
            // Without item_lookup, the list shows ITEM_NO, so the selection is copied straight
            // into the item edit.
            if (!item_lookup)
            {
                IIDEAMItem newSprit1459 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty,
                                                   oSelectItemFromList);
                newSprit1459["AssignTo"] = mirafenDoc.GetItemLink(cItemIDEdit);
                newSprit1459["Operand1"] = mirafenDoc.GetItemLink(bItemListBox);
            }
            else
            {
                // With item_lookup, the list shows descriptions. This query finds the row whose
                // ITEM_DESC equals the selection and writes its ITEM_NO into the item edit.
                IIDEAMItem oGetRecItemFromDesc = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecItemFromDesc" + appl_no, appl_group);
                oGetRecItemFromDesc["Table"] = mirafenDoc.GetItemLink(dItemTable);
                oGetRecItemFromDesc["GoToRecord"] = "Query";
                oGetRecItemFromDesc["RecCount"] = mirafenDoc.GetItemLink(vCounter);
                oGetRecItemFromDesc["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
                oGetRecItemFromDesc["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
                params2 = GetTableParamList(pkey, "itemstru");
                string uparam_string22 = params2[3];
                res21 = uparam_string22.Split(new char[] { ',' });
                uspr_string = string.Empty;
                sep21 = string.Empty;
                // usprd2 is the position of the first ITEM_DESC column; without one it equals the
                // column count.
                int usprd2 = 0;
                foreach (string res22 in res21)
                {
                    if (res22 == "ITEM_DESC") break;
                    usprd2++;
                }
                // The value matched is the list box link, the selection itself.
                oGetRecItemFromDesc["Query"] = string.Format("0,-1,{0},0,{1},0", usprd2,
                                                             mirafenDoc.GetItemLink(bItemListBox));

                uspr_string = string.Empty;
                sep21 = string.Empty;
                // Only ITEM_NO is sent back, into the item edit.
                foreach (string res22 in res21)
                {
                    if (res22 == "ITEM_NO")
                    {
                        uspr_string += sep21 + mirafenDoc.GetItemLink(cItemIDEdit);
                    }
                    else
                    {
                        uspr_string += sep21 + "-1";
                    }
                    sep21 = ",";
                }
                oGetRecItemFromDesc["Parameters"] = uspr_string;

                newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oSelectItemFromList);
                newExp243["Action"] = mirafenDoc.GetItemLink(oGetRecItemFromDesc);
            }

            // Either way the item is then validated by oGetItemDetails, so a pick from the list
            // enables the perform button just as typing does.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oSelectItemFromList);
            newExp243["Action"] = mirafenDoc.GetItemLink(oGetItemDetails);
            //
            // 33) создать сценарий oGetUserDetails
            //
            IIDEAMItem oGetUserDetails = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGetUserDetails" + appl_no, appl_group);

            // oGetUserDetails starts by querying the user table for the typed id, which stores the
            // match count in vCounter and fills the details label.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oGetUserDetails);
            newExp243["Action"] = mirafenDoc.GetItemLink(oGetRecUserDetails);

            // Without user_lookup, the count is replaced by the length of the typed id.
            if (!user_lookup)
            {
                newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_LEN, string.Empty, oGetUserDetails);
                newExp218["AssignTo"] = mirafenDoc.GetItemLink(vCounter);
                newExp218["Operand"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }
            // A non-zero count accepts the user.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetUserDetails);
            newExp222["Expression"] = "<>";
            newExp222["Operand1"] = mirafenDoc.GetItemLink(vCounter);
            newExp222["Operand2"] = mirafenDoc.GetItemLink(vFalse);

            // With use_keepuser, the accepted id is saved, and the next clear restores it.
            if (use_keepuser)
            {
                newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oGetUserDetails);
                newExp218["AssignTo"] = mirafenDoc.GetItemLink(vKeepUser);
                newExp218["Operand1"] = mirafenDoc.GetItemLink(cUserIDEdit);
            }

            // The nested test on vUseLocation decides where focus goes next.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oGetUserDetails);
            newExp222["Expression"] = "<>";
            newExp222["Operand1"] = mirafenDoc.GetItemLink(vUseLocation);
            newExp222["Operand2"] = mirafenDoc.GetItemLink(vFalse);
            // In inventory mode, with vUseLocation set (Move), the source location pair opens
            // first. With it clear (every other action), the target pair opens; so every inventory
            // action starts with a location.
            if (invMode)
            {
                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);
                newExp223["Enable"] = 1;

                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(bSLocationList);
                newExp223["Enable"] = 1;

                newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetUserDetails);
                newExp224["GoTo"] = mirafenDoc.GetItemLink(cSLocationEdit);

                newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oGetUserDetails);

                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
                newExp223["Enable"] = 1;

                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(bLocationList);
                newExp223["Enable"] = 1;

                newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetUserDetails);
                newExp224["GoTo"] = mirafenDoc.GetItemLink(cLocationEdit);
            }
            else
            {
                // Outside inventory mode, Move, Add and Physical open the target location. Check
                // In and Check Out skip locations and open the item entry.
                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
                newExp223["Enable"] = 1;

                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(bLocationList);
                newExp223["Enable"] = 1;

                newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetUserDetails);
                newExp224["GoTo"] = mirafenDoc.GetItemLink(cLocationEdit);

                newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oGetUserDetails);

                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
                newExp223["Enable"] = 1;

                newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
                newExp223["Operand"] = mirafenDoc.GetItemLink(bItemList);
                newExp223["Enable"] = 1;

                newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oGetUserDetails);
                newExp224["GoTo"] = mirafenDoc.GetItemLink(cItemIDEdit);
            }

            // This END_IF closes the vUseLocation test only; the ELSE_IF below belongs to the
            // outer vCounter test.
            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetUserDetails);

            // A zero count rejects the user.
            newExp218 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF, string.Empty, oGetUserDetails);
            newExp218["Expression"] = "=";
            newExp218["Operand1"] = mirafenDoc.GetItemLink(vCounter);
            newExp218["Operand2"] = mirafenDoc.GetItemLink(vFalse);

            // Everything after the user entry is disabled, so no location, item or perform control
            // can be used with an unknown user.
            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bItemList);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckIn);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformCheckOut);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformMove);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformAdd);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bPerformPhysical);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bLocationList);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(bSLocationList);
            newExp223["Enable"] = 0;

            newExp223 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oGetUserDetails);
            newExp223["Operand"] = mirafenDoc.GetItemLink(cSLocationEdit);
            newExp223["Enable"] = 0;

            // The user details label shows the not-in-lookup text.
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oGetUserDetails);
            newExp224["AssignTo"] = mirafenDoc.GetItemLink(cUserDetailsLabel2);
            newExp224["Operand1"] = mirafenDoc.GetItemLink(vStringNotIn);

            newExp222 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oGetUserDetails);

            // The script exits to the user edit; Enter in that edit is bound to this script near
            // the end.
            oGetUserDetails["OnExit"] = mirafenDoc.GetItemLink(cUserIDEdit);
            //
            // 34) создать сценарий oSelectUserFromList
            //
            IIDEAMItem oSelectUserFromList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oSelectUserFromList" + appl_no, appl_group);

            // Without user_lookup2, the list shows USER_NO, so the selection is copied into the
            // user edit.
            if (!user_lookup2)
            {
                IIDEAMItem newSprit1459 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty,
                                                   oSelectUserFromList);
                newSprit1459["AssignTo"] = mirafenDoc.GetItemLink(cUserIDEdit);
                newSprit1459["Operand1"] = mirafenDoc.GetItemLink(bItemListBox);
            }
            else
            {
                // With user_lookup2, the list shows names. This query finds the row whose
                // USER_NAME equals the selection and writes its USER_NO into the user edit.
                IIDEAMItem oGetRecUserFromName = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecUserFromName" + appl_no, appl_group);
                oGetRecUserFromName["Table"] = mirafenDoc.GetItemLink(dUserTable);
                oGetRecUserFromName["GoToRecord"] = "Query";
                oGetRecUserFromName["RecCount"] = mirafenDoc.GetItemLink(vCounter);
                oGetRecUserFromName["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
                oGetRecUserFromName["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
                params2 = GetTableParamList("common", "userstru");
                string uparam_string22 = params2[3];
                res21 = uparam_string22.Split(new char[] { ',' });
                uspr_string = string.Empty;
                sep21 = string.Empty;
                int usprd2 = 0;
                foreach (string res22 in res21)
                {
                    if (res22 == "USER_NAME") break;
                    usprd2++;
                }
                // The index is that of the first USER_NAME column in the user structure.
                oGetRecUserFromName["Query"] = string.Format("0,-1,{0},0,{1},0", usprd2,
                                                             mirafenDoc.GetItemLink(bItemListBox));

                uspr_string = string.Empty;
                sep21 = string.Empty;
                // Only USER_NO is sent back, into the user edit.
                foreach (string res22 in res21)
                {
                    if (res22 == "USER_NO")
                    {
                        uspr_string += sep21 + mirafenDoc.GetItemLink(cUserIDEdit);
                    }
                    else
                    {
                        uspr_string += sep21 + "-1";
                    }
                    sep21 = ",";
                }
                oGetRecUserFromName["Parameters"] = uspr_string;

                newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oSelectUserFromList);
                newExp243["Action"] = mirafenDoc.GetItemLink(oGetRecUserFromName);
            }

            // Either way the user is then validated by oGetUserDetails, which also opens the next
            // entry.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oSelectUserFromList);
            newExp243["Action"] = mirafenDoc.GetItemLink(oGetUserDetails);

            // The select script's exit points at the item edit.
            oSelectUserFromList["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);
            //
            // 35) создать сценарий oSelectLocationFromList
            //
            IIDEAMItem oSelectLocationFromList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oSelectLocationFromList" + appl_no, appl_group);

            // oSelectLocationFromList serves both location lists, branching on vSLoc.
            oSelectLocationFromList["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);

            // vSLoc 1 means the list was opened from the source row.
            IIDEAMItem newExp283 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oSelectLocationFromList);
            newExp283["Expression"] = "=";
            newExp283["Operand1"] = mirafenDoc.GetItemLink(vSLoc);
            newExp283["Operand2"] = mirafenDoc.GetItemLink(vTrue);

            // Without sublocation_field, the list shows LOC_DESC, which is copied into the source
            // edit.
            if (sublocation_field.Length == 0)
            {
                IIDEAMItem newSprit1459 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty,
                                                   oSelectLocationFromList);
                newSprit1459["AssignTo"] = mirafenDoc.GetItemLink(cSLocationEdit);
                newSprit1459["Operand1"] = mirafenDoc.GetItemLink(bItemListBox);
            }
            else
            {
                // With sublocation_field, this query finds the row whose sublocation column equals
                // the pick. It writes that row's LOC_DESC into the source edit and its sublocation
                // value into the source details label.
                IIDEAMItem oGetRecSLocationFromField = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecSLocationFromField" + appl_no, appl_group);
                oGetRecSLocationFromField["Table"] = mirafenDoc.GetItemLink(dLocationTable);
                oGetRecSLocationFromField["GoToRecord"] = "Query";
                oGetRecSLocationFromField["RecCount"] = mirafenDoc.GetItemLink(vCounter);
                oGetRecSLocationFromField["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
                oGetRecSLocationFromField["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
                params2 = GetTableParamList("common", "locstru");
                uparam_string = params2[3];
                res21 = uparam_string.Split(new char[] { ',' });
                uspr_string = string.Empty;
                sep21 = string.Empty;
                // uspr_s is the position of sublocation_field among the location columns.
                int uspr_s = 0;
                foreach (string res22 in res21)
                {
                    if (res22 == sublocation_field) break;
                    uspr_s++;
                }
                oGetRecSLocationFromField["Query"] = string.Format("0,-1,{0},0,{1},0", uspr_s,
                                                                   mirafenDoc.GetItemLink(bItemListBox));

                uspr_string = string.Empty;
                sep21 = string.Empty;
                // One pass maps LOC_DESC to the source edit and the sublocation column to the
                // source details label, with -1 for the rest.
                foreach (string res22 in res21)
                {
                    if (res22 == "LOC_DESC")
                    {
                        uspr_string += sep21 + mirafenDoc.GetItemLink(cSLocationEdit);
                    }
                    else if (res22 == sublocation_field)
                    {
                        uspr_string += sep21 + mirafenDoc.GetItemLink(cSLocationLabelM);
                    }
                    else
                    {
                        uspr_string += sep21 + "-1";
                    }
                    sep21 = ",";
                }
                oGetRecSLocationFromField["Parameters"] = uspr_string;

                newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oSelectLocationFromList);
                newExp243["Action"] = mirafenDoc.GetItemLink(oGetRecSLocationFromField);
            }
            // After a source pick, the target pair is enabled and focus moves to the target edit,
            // skipping the source check script.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oSelectLocationFromList);
            newExp243["Operand"] = mirafenDoc.GetItemLink(bLocationList);
            newExp243["Enable"] = 1;

            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oSelectLocationFromList);
            newExp243["Operand"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp243["Enable"] = 1;

            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oSelectLocationFromList);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(cLocationEdit);

            // The ELSE branch handles a target pick.
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, oSelectLocationFromList);

            // The pick is copied into the target edit before the query below runs.
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oSelectLocationFromList);
            newExp224["AssignTo"] = mirafenDoc.GetItemLink(cLocationEdit);
            newExp224["Operand1"] = mirafenDoc.GetItemLink(bItemListBox);

            // Unlike the source branch, this query is created and run in every case. When it finds
            // a row, its LOC_DESC overwrites the copied pick and the sublocation value goes to the
            // target details label.
            IIDEAMItem oGetRecLocationFromField = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecLocationFromField" + appl_no, appl_group);
            oGetRecLocationFromField["Table"] = mirafenDoc.GetItemLink(dLocationTable);
            oGetRecLocationFromField["GoToRecord"] = "Query";
            oGetRecLocationFromField["RecCount"] = mirafenDoc.GetItemLink(vCounter);
            oGetRecLocationFromField["OnOK"] = mirafenDoc.GetItemLink(sWorkScreen);
            oGetRecLocationFromField["OnError"] = mirafenDoc.GetItemLink(sWorkScreen);
            params2 = GetTableParamList("common", "locstru");
            string uparam_string23 = params2[3];
            res21 = uparam_string23.Split(new char[] { ',' });
            uspr_string = string.Empty;
            sep21 = string.Empty;
            int usprd23 = 0;
            // usprd23 is the position of sublocation_field among the location columns.
            foreach (string res22 in res21)
            {
                if (res22 == sublocation_field) break;
                usprd23++;
            }
            oGetRecLocationFromField["Query"] = string.Format("0,-1,{0},0,{1},0", usprd23,
                                                              mirafenDoc.GetItemLink(bItemListBox));

            uspr_string = string.Empty;
            sep21 = string.Empty;
            // LOC_DESC goes to the target edit and the sublocation column to the target details
            // label.
            foreach (string res22 in res21)
            {
                if (res22 == "LOC_DESC")
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(cLocationEdit);
                }
                else if (res22 == sublocation_field)
                {
                    uspr_string += sep21 + mirafenDoc.GetItemLink(cLocationLabelM);
                }
                else
                {
                    uspr_string += sep21 + "-1";
                }
                sep21 = ",";
            }
            oGetRecLocationFromField["Parameters"] = uspr_string;

            // The target query runs right after the copy, so a match overwrites the copied text.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oSelectLocationFromList);
            newExp243["Action"] = mirafenDoc.GetItemLink(oGetRecLocationFromField);

            // After a target pick, the item pair is enabled and focus moves to the item edit.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oSelectLocationFromList);
            newExp243["Operand"] = mirafenDoc.GetItemLink(bItemList);
            newExp243["Enable"] = 1;

            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS, string.Empty, oSelectLocationFromList);
            newExp243["Operand"] = mirafenDoc.GetItemLink(cItemIDEdit);
            newExp243["Enable"] = 1;

            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oSelectLocationFromList);
            newExp224["GoTo"] = mirafenDoc.GetItemLink(cItemIDEdit);

            // This END_IF closes the vSLoc test.
            newExp224 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oSelectLocationFromList);

            // oGetTran_seq computes a seconds total from vHours, vMinutes and vSeconds and appends
            // it to vFullDate2 in vTranSeq. For 14, 5 and 9 the steps give 14*60 = 840, +5 = 845,
            // *60 = 50700 and +9 = 50709. Its name ends in "-L", unlike the other scripts.
            IIDEAMItem s10 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGetTran_seq" + appl_no + "-L", appl_group);

            s10["OnExit"] = mirafenDoc.GetItemLink(sWorkScreen);
            // The first operation multiplies hours by 60 into vAllSeconds.
            IIDEAMItem s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vHours);
            s1001["Operand2"] = mirafenDoc.GetItemLink(vConst60);
            s1001["Operator"] = "*";
            // Minutes are copied into vTemp before being added, so the sum adds two variables.
            s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vTemp);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vMinutes);
            s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand2"] = mirafenDoc.GetItemLink(vTemp);
            s1001["Operator"] = "+";
            // Multiplying by 60 again turns the running total of minutes into seconds.
            s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand2"] = mirafenDoc.GetItemLink(vConst60);
            s1001["Operator"] = "*";
            s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vTemp);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vSeconds);
            s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operand2"] = mirafenDoc.GetItemLink(vTemp);
            s1001["Operator"] = "+";
            // vTranSeq is the sum of vFullDate2 and the seconds total.
            s1001 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_OPERATION, string.Empty, s10);
            s1001["AssignTo"] = mirafenDoc.GetItemLink(vTranSeq);
            s1001["Operand1"] = mirafenDoc.GetItemLink(vFullDate2);
            s1001["Operand2"] = mirafenDoc.GetItemLink(vAllSeconds);
            s1001["Operator"] = "+";

            // The five transaction scripts handed to AddTransScreen earlier get their steps only
            // now. Each one numbers the transaction, writes its record, ends the transaction, then
            // exits to the item edit for the next item.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckIn);
            newExp243["Action"] = mirafenDoc.GetItemLink(s10);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckIn);
            newExp243["Action"] = mirafenDoc.GetItemLink(oWriteCheckIn);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckIn);
            newExp243["Action"] = mirafenDoc.GetItemLink(oEndTransaction);
            // Exiting to the item edit keeps the user and location entries filled for the next
            // item.
            oCheckIn["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);

            // Check Out runs the same three steps with its own write script.
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckOut);
            newExp243["Action"] = mirafenDoc.GetItemLink(s10);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckOut);
            newExp243["Action"] = mirafenDoc.GetItemLink(oWriteCheckOut);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oCheckOut);
            newExp243["Action"] = mirafenDoc.GetItemLink(oEndTransaction);
            oCheckOut["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);

            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oMove);
            newExp243["Action"] = mirafenDoc.GetItemLink(s10);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oMove);
            newExp243["Action"] = mirafenDoc.GetItemLink(oWriteMove);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oMove);
            newExp243["Action"] = mirafenDoc.GetItemLink(oEndTransaction);
            oMove["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);

            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oPhysical);
            newExp243["Action"] = mirafenDoc.GetItemLink(s10);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oPhysical);
            newExp243["Action"] = mirafenDoc.GetItemLink(oWritePhysical);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oPhysical);
            newExp243["Action"] = mirafenDoc.GetItemLink(oEndTransaction);
            oPhysical["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);

            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oAdd);
            newExp243["Action"] = mirafenDoc.GetItemLink(s10);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oAdd);
            newExp243["Action"] = mirafenDoc.GetItemLink(oWriteAdd);
            newExp243 = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oAdd);
            newExp243["Action"] = mirafenDoc.GetItemLink(oEndTransaction);
            oAdd["OnExit"] = mirafenDoc.GetItemLink(cItemIDEdit);

            // The item OK button on the selection screen runs oSelectItemFromList.
            cSelectItemButton["OnPress"] = mirafenDoc.GetItemLink(oSelectItemFromList);
            // Cancel on the selection screen returns to the user edit on the work screen.
            cCancelSelect["OnPress"] = mirafenDoc.GetItemLink(cUserIDEdit);
            // events for user details
            cUserIDEdit["GoOnEnter"] = mirafenDoc.GetItemLink(oGetUserDetails);
            // The user and location OK buttons run their select scripts. Only the visible one can
            // be pressed.
            cSelectUserButton["OnPress"] = mirafenDoc.GetItemLink(oSelectUserFromList);
            cSelectLocationButton["OnPress"] = mirafenDoc.GetItemLink(oSelectLocationFromList);
            // This repeats the binding made in the branch without SETAPP; with SETAPP, the button
            // keeps its link to oActionChooseApplication.
            if (!pdtPass.ContainsKey("SETAPP"))
            {
                cSelectChangeApplication["OnPress"] = mirafenDoc.GetItemLink(sSelectAppl);
            }
            // events for lists
            bUserList["OnPress"] = mirafenDoc.GetItemLink(oShowUserList);
            // Each List button runs its show-list script, which fills the shared list box and
            // shows the matching OK button.
            bItemList["OnPress"] = mirafenDoc.GetItemLink(oShowItemList);
            bLocationList["OnPress"] = mirafenDoc.GetItemLink(oShowLocationList);
            bSLocationList["OnPress"] = mirafenDoc.GetItemLink(oShowSLocationList);
            // The action menu is returned as this application's entry screen.
            return sSelectActionScreen;
        }
    }
}
