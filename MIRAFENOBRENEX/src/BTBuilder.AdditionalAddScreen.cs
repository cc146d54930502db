/*
 * Generates, inside a MIRAFEN document, the data-entry screens for the table fields flagged for
 * addition, along with the actions that clear, navigate, check and finish or cancel the entry.
 * AdditionalAddScreen reads the field list from the "itemstru" table of btwSet[dbName] and lays
 * out a label and an edit for each field, five fields per screen. It chains each edit's Enter key
 * to the next edit, to a type check built by EditTypeCheck, to a Next button or to the OK button.
 * It appends steps to actions it looks up by name rather than creates (oClearAdd, oRefSelect,
 * oRefCancel), and it advances the counters refCounter and checkCounter, so each call adds to what
 * earlier calls built. The edits and parameter markers go back to the caller through addVars and
 * addParams, and the returned item is where filling in the fields begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using MIRAFEN;
using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
    public partial class BTBuilder: IBTBuilder
    {
        /// <summary>
        /// Create AdditionalAddScreen
        /// </summary>
        /// <param name="dbName">Database name (parameter of table folder)</param>
        /// <param name="addVars">Vars Collection (create vars for addition), it set in the function</param>
        /// <param name="addParams">CmParams Collection (add vars to Cmd), it set in the function</param>
        /// <param name="finishAction">Gotoitem or action item of finish</param>
        /// <param name="cancelItem">oCancelAdd</param>
        /// <param name="folder">current folder</param>
        /// <param name="nameSuffix">Suffux for the name of items</param>
        /// <param name="finishActionIsGoto">если действие завершения - это не экшн, а гоуто</param>
        /// <returns>oGotoOnFinishAdd_{0} item return for goto to finished action if vars not full or null if write query</returns>
        private IIDEAMItem AdditionalAddScreen(string dbName, SortedList<string, IIDEAMItem> addVars, SortedList<string, string> addParams,
            IIDEAMItem finishAction, IIDEAMItem cancelItem, IIDEAMItem folder, string nameSuffix, bool finishActionIsGoto)
            {
            // The first screen's name has no page number, and later screens are numbered from 2 up
            // at each page break. Every item name built here carries nameSuffix, which keeps the
            // items of different calls apart.
            IIDEAMItem addScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "AdditionalAddScreen" + nameSuffix, folder);

            addScreen["MaxSizeX"] = BTFormWidth;
            addScreen["MaxSizeY"] = BTFormHeight;
            addScreen["SizeX"] = BTFormWidth;
            addScreen["SizeY"] = BTFormHeight;
            // This is only a placeholder result. Once at least one field exists, the last-field
            // branch always runs and replaces it with either the first edit or the
            // oGotoOnFinishAdd_ action.
            IIDEAMItem gotoOnFinishAdd = addScreen;

            // Without the structure table, nothing more is generated and the caller gets null.
            if (btwSet.ContainsKey(dbName) == false ||
                btwSet[dbName].Tables.Contains("itemstru") == false)
                return null;

            DataTable tblStructure = btwSet[dbName].Tables["itemstru"];
            List<DataRow> addFieldRows = new List<DataRow>();
            // Holds the previous edit on the current screen, whose Enter target is still open. It
            // is set at the end of each pass and cleared at a page break.
            IIDEAMItem firstAExitPress = null;
            // The edit of the very first field, where an entry that is not serialized starts over.
            IIDEAMItem firstAEnterGo = null;
            IIDEAMItem oCheck = null;
            // needsTypeCheck marks that the current field needs a check. flgCheck carries that
            // mark into the next pass, where the check's target (the next edit, the Next button or
            // finishAction) is known.
            bool needsTypeCheck = false, flgCheck = false;
            // firstAnotherStepCheck can be set by EditTypeCheck through its ref parameter; it is
            // completed later, at a page break or at the OK button. secondDAExitPress is the Next
            // button of the last finished screen. firstDAExitPress is the key-substance edit, or
            // the OK button when there is none.
            IIDEAMItem firstAnotherStepCheck = null, secondDAExitPress = null, firstDAExitPress = null;
            string keySubstanceField = string.Empty;
            bool flgKFReached = false;
            // Rows keep their table order. A field is collected when field_mode contains "A".
            // keySubstanceField becomes the first collected field that comes after a row whose
            // mode contains "K". flgKFReached is updated only after the row has been examined, so
            // the K row itself is never chosen. Example: modes "AK", "A", "A" for F1, F2, F3 give
            // F2.
            foreach (DataRow row in tblStructure.Rows)
            {
                string data = row["field_mode"].ToString();
                // Fields icluded in additional screen
                if (data.Contains("A"))
                {
                    addFieldRows.Add(row);
                    if (flgKFReached && string.IsNullOrEmpty(keySubstanceField))
                        keySubstanceField = row["field_name"].ToString().Trim();
                }
                if (flgKFReached == false)
                    flgKFReached = data.Contains("K");
            }

            DataRow[] fieldRows = addFieldRows.ToArray();

            // If no field is flagged "A", no edit is made and null is returned.
            if (fieldRows.Length == 0)
                return null;

            // An existing action found by name. Each field without a 'K' calc row appends a step
            // to it that empties the field's edit.
            IIDEAMItem oClearAdd = mirafenDoc.GetItem("oClearAdd" + nameSuffix);

            int fieldOriginY = 0;
            int fieldOriginX = 10;
            // Origin 10 is the left margin and the width leaves 10 on each side. The buttons below
            // use fieldOriginX * 2 as their margin.
            int fieldWidth = btFormWidth - 20;

            // Counts the fields on the current screen. It reaches 5 at a page break and is then
            // reset to 0.
            int actualNoAddFields = 0;

            for (int i = 0; i < fieldRows.Length; i++)
            {
                // Name, type and description are trimmed, so padding in the table does not end up
                // in item names or in the comparisons below.
                string fieldName = fieldRows[i]["field_name"].ToString().Trim();
                string fieldType = fieldRows[i]["field_type"].ToString().Trim();
                string desc = fieldRows[i]["field_desc"].ToString().Trim();
                int dataType = 0;
                int fieldLength = 0;
                int fieldDecimalP = 0;
                // The text handed back through addParams for this field: a single quote for every
                // type except "N", which gets an empty string. An unknown type keeps dataType 0,
                // length 0 and the quote.
                string addParameter = "\'";
                
                // Maps field_type letters to dataType codes. Only "C" and "N" read field_len and
                // only "N" reads field_dec; Convert.ToInt32 throws on a DBNull or non-numeric
                // value, which stops generation.
                switch (fieldType)
                {
                    case "C":
                        fieldLength = Convert.ToInt32(fieldRows[i]["field_len"]);
                        break;
                    case "N":
                        dataType = 1;
                        addParameter = string.Empty;
                        fieldDecimalP = Convert.ToInt32(fieldRows[i]["field_dec"]);
                        fieldLength = Convert.ToInt32(fieldRows[i]["field_len"]);
                        break;
                    case "D":
                        dataType = 2;
                        break;
                    case "M":
                        dataType = 3;
                        break;
                    case "L":
                        dataType = 4;
                        break;
                }
                // Vertical layout per field: an 8-unit gap, the label, 16 more down to the edit,
                // then the edit's height. With EditBoxHeight 20, the first field's label is at Y 8
                // and its edit at 24, and the second field's label is at 52 and its edit at 68, so
                // each field takes 44.
                fieldOriginY += 8;
                IIDEAMItem eLabel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC,
                     fieldName + "Label" + nameSuffix, addScreen);
                eLabel["OriginX"] = fieldOriginX;
                eLabel["OriginY"] = fieldOriginY;
                eLabel["Data"] = desc;
                eLabel["BkColor"] = 1; // White color
                eLabel["Height"] = LabelHeight;
                eLabel["Width"] = fieldWidth;

                fieldOriginY += 16;
                IIDEAMItem eEdit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT,
                    fieldName + "Edit" + nameSuffix, addScreen);
                eEdit["OriginX"] = fieldOriginX;
                eEdit["OriginY"] = fieldOriginY;
                eEdit["Data"] = string.Empty;
                eEdit["BkColor"] = 1; // White color 
                // Height is passed as a string holding the height, a newline, then
                // SelectOnFocus=1, so both settings travel through this one property.
                eEdit["Height"] = string.Format("{0}\nSelectOnFocus=1", EditBoxHeight);
                eEdit["Width"] = fieldWidth;
                eEdit["Data"] = string.Empty;
                fieldOriginY += EditBoxHeight;

                // Dates and decimal numbers are entered as text (DataType 0). Decimal and logical
                // fields set needsTypeCheck, so a type check is inserted when this field's Enter is
                // wired up on the next pass.
                if (dataType == 2) // Date
                {
                    eEdit["Mask"] = "MM/DD/YYYY";
                    eEdit["DataType"] = 0;
                }
                else if (dataType == 1 && fieldDecimalP > 0)  // A float
                {
                    eEdit["DataType"] = 0;
                    needsTypeCheck = true;
                }
                else if (dataType == 4)  // Logical
                {
                    eEdit["DataType"] = 1;
                    needsTypeCheck = true;
                }
                else
                    eEdit["DataType"] = dataType;

                // Only "C" and "N" fields have a non-zero length, so "D", "M", "L" and unknown
                // types get no MaxLength.
                if (fieldLength != 0)
                    eEdit["MaxLength"] = fieldLength;

                // Marks the edit where entry resumes in serialized mode. Once this is set,
                // clearing steps for later fields are no longer wrapped in the vSerializedMode
                // test.
                if (string.Compare(fieldName, keySubstanceField) == 0)
                    firstDAExitPress = eEdit;

                DataTable tblCalc = btwSet[dbName].Tables["calc"];
                // Looks for calc rows with OPERATOR 'K' for this field. Single quotes in the name
                // are doubled so the Select filter string stays valid.
                DataRow[] calcRows = tblCalc.Select("OPERATOR = 'K' AND RESULT_FLD = '" + fieldName.Replace("'", "''") + "'");

                // Only fields without such a calc row get a clearing step. Fields before the
                // key-substance field are wrapped in If vSerializedMode = vFalse ... End, so they
                // keep their values in serialized mode. Example: F1, F2 (key), F3 means F1 is
                // emptied only when not serialized, while F2 and F3 are always emptied.
                if (calcRows.Length == 0)
                {
                    // if is serialization mode, not fill up every field.
                    IIDEAMItem setIsSerializedActualAct;
                    if (firstDAExitPress == null)
                    {
                        //Экшн: If vSerializedMode = vFalse then
                        setIsSerializedActualAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, oClearAdd);
                        setIsSerializedActualAct["Operand1"] = varSerializeModeLink;
                        setIsSerializedActualAct["Operand2"] = varFalseLink;
                    }
                    //Экшн: "edit" = vEmptyStr
                    setIsSerializedActualAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, oClearAdd);
                    setIsSerializedActualAct["AssignTo"] = mirafenDoc.GetItemLink(eEdit);
                    setIsSerializedActualAct["Operand1"] = mirafenDoc.GetItemLink("vEmptyStr" + nameSuffix);
                    if (firstDAExitPress == null)
                        //Экшн: End
                        mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, oClearAdd);
                }

                // Remembered as the start of the whole entry sequence. It is used for the returned
                // item and for the oGotoOnFinishAdd_ branching.
                if (i == 0)
                    firstAEnterGo = eEdit;
                // First field of a later screen (i == 5, 10, ...)
                if (i > 0 && actualNoAddFields == 0)
                {
                    // A pending type check for the last field of the page before is completed here.
                    // It branches to this edit, and the Next button runs the check instead of jumping
                    // directly.
                    if (firstAnotherStepCheck != null)
                    {
                        //Экшн: If vFalse = "vOperError" then
                        IIDEAMItem operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF,
                            string.Empty, firstAnotherStepCheck);
                        operErrorCheck["Expression"] = "=";
                        operErrorCheck["Operand1"] = mirafenDoc.GetItemLink("vFalse");
                        operErrorCheck["Operand2"] = mirafenDoc.GetItemLink("vOperError");
                        //Экшн: End
                        operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, 
                            firstAnotherStepCheck);

                        //Экшн: GotoItem "edit"
                        operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO,
                            string.Empty, firstAnotherStepCheck);
                        // The Goto to this edit follows the If/End pair, so when the pending check
                        // finishes it lands on the first field of the new screen. Only after this
                        // step is the check made the Next button's action.
                        operErrorCheck["GoTo"] = mirafenDoc.GetItemLink(eEdit);

                        // the check is run by the Next button
                        firstAnotherStepCheck["OnExit"] = mirafenDoc.GetItemLink(secondDAExitPress);
                        secondDAExitPress["OnPress"] = mirafenDoc.GetItemLink(firstAnotherStepCheck);
                        // Cleared so that this pending check is completed only once and the
                        // OK-button branch does not append to it again.
                        firstAnotherStepCheck = null;
                    }
                    else
                    {
                        //Экшн: GotoItem "edit" on Next
                        secondDAExitPress["OnPress"] = mirafenDoc.GetItemLink(eEdit);
                    }
                }

                // Reference field: list button for choosing the value
                if (refLinks != null && refLinks.ContainsKey(dbName))
                {
                    // A field gets a List button for each link row that names it in result_fld,
                    // has Dbtype "I", and whose view name is present in refMirafenTables. Example:
                    // dbName "ITEMS" and field "UNIT" give "vITEMSIUNIT".
                    DataRow[] linkRows = refLinks[dbName];
                    foreach (DataRow linkRow in linkRows)
                    {
                        if (linkRow["result_fld"].ToString().Trim() == fieldName &&
                            linkRow["Dbtype"].ToString().Trim() == "I" && refTables != null)
                        {
                            string refTableName = linkRow["Dbtype"].ToString().Trim() + linkRow["Result_fld"].ToString().Trim();
                            refTableName = "v" + dbName + refTableName;
                            if (refMirafenTables.ContainsKey(refTableName))
                            {
                                // refCounter is shared by every call. It gives each reference
                                // field its own number, used in the names of its button, constant
                                // and actions and as the value of vRefConst-N-.
                                refCounter++;
                                // The DB item is placed under the item named dbName + "-L" and
                                // copies Provider and Parameters from the prepared reference table
                                // entry.
                                IIDEAMItem refTable = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_DB, refTableName,
                                    mirafenDoc.GetItem(dbName + "-L"));
                                refTable["Provider"] = refMirafenTables[refTableName]["Provider"];
                                refTable["Parameters"] = refMirafenTables[refTableName]["Parameters"];
                                // The edit is narrowed by the button width plus a 3-unit gap, and
                                // the button takes the right end of the original width.
                                eEdit["Width"] = fieldWidth - ListButtonWidth - 3;

                                IIDEAMItem oButtonList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON,
                                    fieldName + "Button" + refCounter.ToString(), addScreen);
                                oButtonList["OriginX"] = fieldOriginX + fieldWidth - ListButtonWidth;
                                // fieldOriginY has already moved past the edit, so subtracting
                                // EditBoxHeight puts the button 1 unit above the edit's top.
                                oButtonList["OriginY"] = fieldOriginY - EditBoxHeight - 1;
                                oButtonList["Button"] = "List";
                                oButtonList["Height"] = 22;
                                oButtonList["Width"] = ListButtonWidth;

                                // Holds this field's number. oGotoRef copies it into the shared
                                // vRefCode, so the shared select and cancel actions know which
                                // edit opened the list.
                                IIDEAMItem refConst = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE,
                                    "vRefConst-" + refCounter.ToString() + "-");
                                refConst["DataType"] = 0;
                                refConst["Data"] = refCounter;

                                IIDEAMItem getRefList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION,
                                    "oGetRefList - " + refCounter.ToString() + dbName);
                                getRefList["Table"] = mirafenDoc.GetItemLink(refTable);
                                getRefList["GoToRecord"] = "Query To List";
                                getRefList["OnOK"] = mirafenDoc.GetItemLink("sRefScreen");
                                getRefList["OnError"] = mirafenDoc.GetItemLink("sRefScreen");
                                // When the related field and its description field differ, "-1,"
                                // is put in front of the list parameter, and a second lookup
                                // (oGetRecRelfld) is added to oRefSelect below.
                                if (linkRow["Relfld"].ToString().Trim() == linkRow["Reldescfld"].ToString().Trim())
                                    getRefList["Parameters"] = mirafenDoc.GetItemLink("bRefListBox");
                                else
                                    getRefList["Parameters"] = "-1," + mirafenDoc.GetItemLink("bRefListBox");

                                //Экшн: oGotoRef
                                IIDEAMItem gotoRefAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION,
                                    "oGotoRef" + refCounter.ToString() + dbName);
                                //Экшн: vRefCode = vRefConst
                                IIDEAMItem refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, gotoRefAct);
                                refAct["AssignTo"] = mirafenDoc.GetItemLink("vRefCode");
                                refAct["Operand1"] = mirafenDoc.GetItemLink(refConst);
                                //Экшн: oGetRefList
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, gotoRefAct);
                                refAct["Action"] = mirafenDoc.GetItemLink(getRefList);
                                gotoRefAct["OnExit"] = mirafenDoc.GetItemLink("sRefScreen");
                                oButtonList["OnPress"] = mirafenDoc.GetItemLink(gotoRefAct);

                                // oRefSelect and oRefCancel are shared by all reference fields.
                                // Each field appends its own If vRefConst = vRefCode block, so
                                // only the block of the field whose button was pressed acts.
                                IIDEAMItem refSelect = mirafenDoc.GetItem("oRefSelect");
                                //Экшн: If vRefConst = vRefCode then
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, refSelect);
                                refAct["Expression"] = "=";
                                refAct["Operand1"] = mirafenDoc.GetItemLink(refConst);
                                refAct["Operand2"] = mirafenDoc.GetItemLink("vRefCode");
                                //Экшн: vRefResult = bRefListBox
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, mirafenDoc.GetItem("oRefSelect"));
                                refAct["AssignTo"] = mirafenDoc.GetItemLink("vRefResult");
                                refAct["Operand1"] = mirafenDoc.GetItemLink("bRefListBox");
                                // The extra lookup is parameterised by vRefResult, the value
                                // picked from the list. It runs inside the same If block, before
                                // that value is written into the edit.
                                if (linkRow["Relfld"].ToString().Trim() != linkRow["Reldescfld"].ToString().Trim())
                                {
                                    IIDEAMItem getRecRelfld = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION,
                                        "oGetRecRelfld - " + refCounter.ToString() + dbName);
                                    getRecRelfld["Table"] = mirafenDoc.GetItemLink(refTable);
                                    getRecRelfld["GoToRecord"] = "Query";
                                    getRecRelfld["OnOK"] = mirafenDoc.GetItemLink("sRefScreen");
                                    getRecRelfld["OnError"] = mirafenDoc.GetItemLink("sRefScreen");
                                    getRecRelfld["Parameters"] = mirafenDoc.GetItemLink("vRefResult") + ",-1";
                                    getRecRelfld["Query"] = string.Format("0,-1,1,0,{0},0)", mirafenDoc.GetItemLink("vRefResult"));
                                    //Экшн: oGetRecRelfld
                                    refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, mirafenDoc.GetItem("oRefSelect"));
                                    refAct["Action"] = mirafenDoc.GetItemLink(getRecRelfld);
                                }
                                //Экшн: "edit" = vRefResult
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, mirafenDoc.GetItem("oRefSelect"));
                                refAct["AssignTo"] = mirafenDoc.GetItemLink(eEdit);
                                refAct["Operand1"] = mirafenDoc.GetItemLink("vRefResult");
                                //Экшн: GotoItem "edit"
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, mirafenDoc.GetItem("oRefSelect"));
                                refAct["GoTo"] = mirafenDoc.GetItemLink(eEdit);
                                //Экшн: End
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, mirafenDoc.GetItem("oRefSelect"));

                                // Cancel only returns focus to the edit that opened the list. The
                                // block contains no assignment, so the edit keeps its value.
                                IIDEAMItem refCancel = mirafenDoc.GetItem("oRefCancel");
                                //Экшн: If vRefConst = vRefCode then
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, refCancel);
                                refAct["Expression"] = "=";
                                refAct["Operand1"] = mirafenDoc.GetItemLink(refConst);
                                refAct["Operand2"] = mirafenDoc.GetItemLink("vRefCode");
                                //Экшн: GotoItem "edit"
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, mirafenDoc.GetItem("oRefCancel"));
                                refAct["GoTo"] = mirafenDoc.GetItemLink(eEdit);
                                //Экшн: End
                                refAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, mirafenDoc.GetItem("oRefCancel"));
                            }
                        }
                    }
                }

                // The previous edit's Enter target is set only now, because it depends on this
                // edit. If the previous field needs a check, EditTypeCheck builds one leading to
                // this edit and the previous edit's Enter goes to that check; otherwise Enter goes
                // straight here. firstAExitPress is null for the first field of each screen, so no
                // link crosses screens.
                if (firstAExitPress != null)
                {
                    if (flgCheck)
                    {
                        // Store goto action else store num check
                        oCheck = EditTypeCheck(eEdit, firstAExitPress, checkCounter.ToString(),
                            ref firstAnotherStepCheck);
                        // checkCounter is shared across calls and gives each check a distinct
                        // number for its item names.
                        checkCounter++;

                        //Экшн: GotoItem on enter "edit yy"
                        firstAExitPress["GoOnEnter"] = mirafenDoc.GetItemLink(oCheck);
                        flgCheck = false;
                    }
                    else
                    {
                        //Экшн: GotoItem on enter "edit xx"
                        firstAExitPress["GoOnEnter"] = mirafenDoc.GetItemLink(eEdit);
                    }
                }
                // The mark moves to flgCheck after the chaining above, so this field's own check
                // is built in a later step (the next pass, a page break or the last field) once
                // its target exists.
                if (needsTypeCheck)
                {
                    flgCheck = true;
                    needsTypeCheck = false;
                }
                // Remember previous item to Store goto action in next iteration
                firstAExitPress = eEdit;

                if (addVars != null)
                {
                    // SortedList.Add throws ArgumentException for a key that is already present,
                    // so a duplicate field name, or a name already in the passed collection, stops
                    // generation here.
                    addVars.Add(fieldName, eEdit);
                }

                if (addParams != null)
                {
                    addParams.Add(fieldName, addParameter);
                }

                // Counted after the linking. The last-field branch below is tested before the
                // page-break branch, so a screen whose fifth field is also the last one ends with
                // OK and Cancel and no Next: 10 fields give a single break, at i = 4.
                actualNoAddFields++;

                // End: create MIRAFEN items for last edit 
                if (i == fieldRows.Length - 1)
                {
                    // AdditionalAddScreen have no Next and Previous buttons
                    // last check will be lead to  Finish or Cancel button
                    // Observe: check may be performed several times 
                    if (flgCheck)
                    {
                        // Store goto action if not store number check 
                        oCheck = EditTypeCheck(finishAction, firstAExitPress, checkCounter.ToString(),
                            ref firstAnotherStepCheck);
                        // Here flgCheck is the last field's own mark, just moved above, and
                        // firstAExitPress is the last edit itself, so its check is built with
                        // finishAction as the target.
                        checkCounter++;

                        //Экшн: GotoItem on enter "edit yy"
                        firstAExitPress["GoOnEnter"] = mirafenDoc.GetItemLink(oCheck);
                        flgCheck = false;
                    }
                    else
                    {
                        //Экшн: GotoItem on enter "edit xx"
                        firstAExitPress["GoOnEnter"] = mirafenDoc.GetItemLink(eEdit);
                    }

                    //Finish Button
                    IIDEAMItem oButtonFinish = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON,
                        "FinishCancelAddButton" + nameSuffix, addScreen);

                    // The bottom row of the last screen: Cancel on the right at X = btFormWidth -
                    // ButtonWidth - 20, OK on the left at X = 20, both 8 units above the bottom
                    // edge.
                    oButtonFinish["OriginY"] = btFormHeight - ButtonHeight - 8;
                    oButtonFinish["OriginX"] = btFormWidth - ButtonWidth - fieldOriginX * 2;
                    oButtonFinish["Width"] = ButtonWidth;
                    oButtonFinish["Height"] = ButtonHeight;
                    oButtonFinish["Button"] = "Cancel";

                    //Экшн: oCancelAdd_{0}
                    IIDEAMItem cancelAddActAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oCancelAdd_" + nameSuffix, folder);
                    // Goto отмена добавления в иерархию
                    //Экшн: GotoItem "cItemIDCancel"
                    cancelAddActAct["OnExit"] = mirafenDoc.GetItemLink(cancelItem);
                    // скидка значения переменной vSerializedMode в False означает отмену добавления подчиненных объектов иерархии
                    //Экшн: vSerializedMode = False
                    IIDEAMItem setIsSerializedAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, cancelAddActAct);
                    // vSerializedMode is set False before oClearAdd runs. The clearing steps
                    // wrapped in If vSerializedMode = vFalse therefore also fire, and every field
                    // without a 'K' calc row ends up empty.
                    setIsSerializedAct["AssignTo"] = varSerializeModeLink;
                    setIsSerializedAct["Operand1"] = varFalseLink;
                    //Экшн: oClearAdd
                    IIDEAMItem pressKeyForCancelAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, cancelAddActAct);
                    pressKeyForCancelAct["Action"] = mirafenDoc.GetItemLink(oClearAdd);
                    oButtonFinish["OnPress"] = mirafenDoc.GetItemLink(cancelAddActAct);

                    //Finish Button Screen
                    IIDEAMItem oButtonFinishA = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON,
                        "FinishAddScreenButton" + nameSuffix, addScreen);

                    oButtonFinishA["OriginY"] = btFormHeight - ButtonHeight - 8;
                    oButtonFinishA["OriginX"] = fieldOriginX * 2;
                    oButtonFinishA["Width"] = ButtonWidth;
                    oButtonFinishA["Height"] = ButtonHeight;
                    oButtonFinishA["Button"] = "OK";

                    // Without a key-substance field, serialized entry resumes at the OK button.
                    if (firstDAExitPress == null)
                        firstDAExitPress = oButtonFinishA;

                    // The two are equal when the key-substance field is the first "A" field (for
                    // example modes "K", "A", "A"). Both targets are then the first edit, so no
                    // branching action is needed.
                    if (firstDAExitPress == firstAEnterGo)
                    {
                        // first field and goto target are the same (only one item is needed)
                        gotoOnFinishAdd = firstAEnterGo;
                    }
                    else
                    {
                        //Экшн: gotoItem "gotoFinishButtonAdd"
                        gotoOnFinishAdd = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, 
                            "oGotoOnFinishAdd_" + nameSuffix, folder);

                        //Экшн: gotoItem он выходе "first edit"
                        gotoOnFinishAdd["OnExit"] = mirafenDoc.GetItemLink(firstAEnterGo);
                        
                        //Экшн: if vSerializedMode = vTrue then GotoItem key field else GotoItem first edit
                        IIDEAMItem checkifIsSerializedAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF,
                            string.Empty, gotoOnFinishAdd);
                        // Branches on vSerializedMode = vTrue: serialized entry resumes at the
                        // key-substance edit (or the OK button), and any other entry starts at the
                        // first edit.
                        checkifIsSerializedAct["Operand1"] = varSerializeModeLink;
                        checkifIsSerializedAct["Operand2"] = varTrueLink;
                        checkifIsSerializedAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, gotoOnFinishAdd);
                        checkifIsSerializedAct["GoTo"] = mirafenDoc.GetItemLink(firstDAExitPress);
                        mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ELSE, string.Empty, gotoOnFinishAdd);
                        checkifIsSerializedAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, gotoOnFinishAdd);
                        checkifIsSerializedAct["GoTo"] = mirafenDoc.GetItemLink(firstAEnterGo);
                        mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty, gotoOnFinishAdd);
                    }

                    // Enter on the last edit leads to the OK button. It is assigned after the
                    // GoOnEnter values set above for this edit, so this is the value that holds.
                    eEdit["GoOnEnter"] = mirafenDoc.GetItemLink(oButtonFinishA);

                    // A check that is still pending is completed here and becomes the OK button's
                    // action. Inside the If vOperError = vFalse block it sets vSerializedMode to
                    // vTrue and then goes to or runs finishAction; after the block it exits to
                    // cItemIDEdit + nameSuffix.
                    if (firstAnotherStepCheck != null)
                    {
                        //Экшн: If "vOperError" = vFalse then
                        IIDEAMItem operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF,
                            string.Empty, firstAnotherStepCheck);
                        operErrorCheck["Expression"] = "=";
                        operErrorCheck["Operand1"] = mirafenDoc.GetItemLink("vOperError");
                        operErrorCheck["Operand2"] = varFalseLink;
                        //Экшн: assign value vSerializedMode = vTrue
                        operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, firstAnotherStepCheck);
                        operErrorCheck["AssignTo"] = varSerializeModeLink;
                        operErrorCheck["Operand1"] = varTrueLink;
                        //Экшн: GotoItem "finish" else run action "finish"
                        if (finishActionIsGoto)
                        {
                            // finishActionIsGoto decides whether finishAction is used as a Goto
                            // target or run as a sub-action.
                            operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty,
                                firstAnotherStepCheck);
                            operErrorCheck["GoTo"] = mirafenDoc.GetItemLink(finishAction);
                        }
                        else
                        {
                            operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty,
                                firstAnotherStepCheck);
                            operErrorCheck["Action"] = mirafenDoc.GetItemLink(finishAction);
                        }
                        //Экшн: End
                        operErrorCheck = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, string.Empty,
                            firstAnotherStepCheck);
                        //Экшн: GotoItem он выходе "cItemIDEdit"
                        firstAnotherStepCheck["OnExit"] = mirafenDoc.GetItemLink("cItemIDEdit" + nameSuffix);
                        oButtonFinishA["OnPress"] = mirafenDoc.GetItemLink(firstAnotherStepCheck);
                        // Cleared after use so that no later step appends to it.
                        firstAnotherStepCheck = null;
                    }
                    else
                    {
                        //Экшн: oEndAdd_{0}
                        IIDEAMItem finishAddActAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oEndAdd_" + nameSuffix, folder);
                        //Экшн: gotoItem он выходе "finish"
                        finishAddActAct["OnExit"] = mirafenDoc.GetItemLink(finishAction);
                        //Экшн: vSerializedMode = True
                        setIsSerializedAct = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, string.Empty, finishAddActAct);
                        // Without a pending check, OK sets vSerializedMode True unconditionally
                        // and exits to finishAction. The oGotoOnFinishAdd_ branch above reads that
                        // flag to resume at the key-substance edit.
                        setIsSerializedAct["AssignTo"] = varSerializeModeLink;
                        setIsSerializedAct["Operand1"] = varTrueLink;
                        oButtonFinishA["OnPress"] = mirafenDoc.GetItemLink(finishAddActAct);
                    }
                } 
                
                else if (actualNoAddFields == 5) // a part of lines
                {
                    // Like the forms, the buttons of the first page carry no number and those of a
                    // later page carry its number, so every name stays unique.
                    string pageNo = i < 5 ? string.Empty : ((i + 1) / 5).ToString();
                    // Cancel Button
                    //Экшн:  Cancel
                    IIDEAMItem oButtonCancel = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON,
                        "CancelAddButton" + pageNo + nameSuffix, addScreen);

                    // Button names use pageNo: i = 4 gives an empty string, i = 9 gives "2" and i
                    // = 14 gives "3", matching the screen numbers given below. This Cancel goes
                    // straight to cancelItem, without the vSerializedMode reset and oClearAdd run
                    // that the last screen's Cancel performs.
                    oButtonCancel["OriginY"] = btFormHeight - ButtonHeight - 8;
                    oButtonCancel["OriginX"] = btFormWidth - ButtonWidth - fieldOriginX * 2;
                    oButtonCancel["Width"] = ButtonWidth;
                    oButtonCancel["Height"] = ButtonHeight;
                    oButtonCancel["Button"] = "Cancel";
                    // go to иерархия
                    //Экшн: GotoItem "cItemIDCancel"
                    oButtonCancel["OnPress"] = mirafenDoc.GetItemLink(cancelItem);

                    //Экшн:  Next
                    IIDEAMItem oButtonNext = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON,
                        "NextAddScreenButton" + pageNo + nameSuffix, addScreen);

                    oButtonNext["OriginY"] = btFormHeight - ButtonHeight - 8;
                    oButtonNext["OriginX"] = fieldOriginX * 2;
                    oButtonNext["Width"] = ButtonWidth;
                    oButtonNext["Height"] = ButtonHeight;
                    oButtonNext["Button"] = "Next";

                    // Remember Next button, its action is set with the first field of the next screen
                    secondDAExitPress = oButtonNext;
                    // Check if it is a first step
                    if (flgCheck)
                    {
                        // firstAExitPress here is this screen's fifth edit. If that field needs a
                        // check, the check targets the Next button, and EditTypeCheck may leave
                        // firstAnotherStepCheck pending for the next screen's first field to
                        // complete.
                        oCheck = EditTypeCheck(oButtonNext, firstAExitPress, checkCounter.ToString(), ref firstAnotherStepCheck);
                        checkCounter++;

                        firstAExitPress["GoOnEnter"] = mirafenDoc.GetItemLink(oCheck);
                        flgCheck = false;
                    }
                    else
                        firstAExitPress["GoOnEnter"] = mirafenDoc.GetItemLink(oButtonNext);

                    // The new screen's number is (i + 1) / 5 + 1, so i = 4 gives 2 and i = 9 gives
                    // 3. Because addScreen is reassigned, the following fields are placed on it.
                    addScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "AdditionalAddScreen" + ((i + 1) / 5 + 1) + nameSuffix, 
                        folder);

                    addScreen["MaxSizeX"] = BTFormWidth;
                    addScreen["MaxSizeY"] = BTFormHeight;
                    addScreen["SizeX"] = BTFormWidth;
                    addScreen["SizeY"] = BTFormHeight;

                    // Resets state for the next screen: its first field is not chained from this
                    // screen's last edit, the field count restarts at 0 (which also triggers the
                    // Next-button wiring above), and layout starts again from the top.
                    firstAExitPress = null;
                    actualNoAddFields = 0;
                    fieldOriginY = 0;
                }
            }
            // Always either the first edit or the oGotoOnFinishAdd_ action, because the last-field
            // branch runs whenever at least one field exists.
            return gotoOnFinishAdd;
        }
    }
}
