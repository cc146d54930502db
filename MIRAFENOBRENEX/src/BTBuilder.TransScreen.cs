/*
 * Builds the paged data-entry screens for one transaction type from the transtru rows of a loaded
 * table set, and formats strings with length prefixes. AddTransScreen reads the rows whose mode
 * holds U and whose when-list holds the type, then lays out a label and an edit box for each
 * field, five fields to a screen. It chains the edits with GoOnEnter and Next buttons until an OK
 * and Cancel pair closes the last screen. For reference fields it also adds a List button and
 * appends IF blocks to the shared oRefSelect and oRefCancel actions, keyed by the shared
 * refCounter. Callers can collect each field's edit and quote format through addVars and
 * addParams, while TransString accumulates segments that are each closed by a 0 or -1 marker.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
	public partial class BTBuilder : IBTBuilder
	{
		/// <summary>
		/// Accumulates segments in sendString across AddLine calls; ToString returns everything
		/// added so far, and nothing here ever clears it.
		/// </summary>
		private class TransString
		{
			private const string START_STRING = "\" 0 ";
			private const string START_STRING_PARAM = " 0 ";
			private const string END_STRING = " -1 \"";
			private string sendString;

			public TransString()
			{
				sendString = "";
			}

			/// <summary>
			/// Wraps a value in double quotes only when it holds a space, so Due date becomes "Due
			/// date" while Total passes unchanged; quotes already inside the value are left as they
			/// are.
			/// </summary>
			private string CheckSpace(string param)
			{
				if (param.Contains(" "))
					return "\"" + param + "\"";
				else
					return param;
			}

			/// <summary>
			/// With an empty param, prefix and suffix join into one token followed by -1 "" 0, and
			/// when both are empty too that token is an empty quoted pair. Otherwise the three
			/// parts are written with the param bare between them and closed by 0, so prefix Qty,
			/// param 5 and suffix pcs give Qty 5 pcs 0.
			/// </summary>
			public void AddLine(string prefix, string param, string suffix)
			{
				if (param.Equals(""))
					if (prefix.Equals("") && suffix.Equals(""))
						sendString += "\"\" -1 \"\" 0 ";
					else
						sendString += CheckSpace(prefix + suffix) + " -1 \"\" 0 ";
				else
					sendString += CheckSpace(prefix) + " " + param + " " + CheckSpace(suffix) + START_STRING_PARAM;
			}

			/// <summary>
			/// For an empty prefix the quoted pair is added first and CheckSpace then contributes
			/// nothing, so the result matches the all-empty case above: "" -1 "" 0.
			/// </summary>
			public void AddLine(string prefix)
			{
				if (prefix.Equals(""))
					sendString += "\"\"";
				sendString += CheckSpace(prefix) + " -1 \"\" 0 ";
			}

			/// <summary>
			/// Same layout as the string overload with a non-empty param; the number is written in
			/// its default string form.
			/// </summary>
			public void AddLine(string prefix, int param, string suffix)
			{
				sendString += CheckSpace(prefix) + " " + param + " " + CheckSpace(suffix) + START_STRING_PARAM;
			}

			public override string ToString()
			{
				return sendString;
			}
		}

		/// <summary>
		/// Returns the first edit box so callers can move focus to it, or null when the table set
		/// for dbName has no transtru table or when no row matches.
		/// </summary>
		private IIDEAMItem AddTransScreen(string dbName, string transType, SortedList<string, IIDEAMItem> addVars, SortedList<string, string> addParams, IIDEAMItem finishAction, IIDEAMItem cancelItem, IIDEAMItem folder, string nameSuffix)
		{
			IIDEAMItem transScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "TransScreen" + transType + nameSuffix, folder);
			transScreen["MaxSizeX"] = BTFormWidth;
			transScreen["MaxSizeY"] = BTFormHeight;
			transScreen["SizeX"] = BTFormWidth;
			transScreen["SizeY"] = BTFormHeight;
			IIDEAMItem firstEdit = transScreen;
			IIDEAMItem prevEdit = null;
			IIDEAMItem nextButton = null;

			if (!btwSet.ContainsKey(dbName) || !btwSet[dbName].Tables.Contains("transtru"))
				return null;

			DataTable transtru = btwSet[dbName].Tables["transtru"];

			// Matches field_mode containing U and field_when containing transType as a substring;
			// single quotes in the type are doubled for the filter syntax.
			DataRow[] transdocrows = transtru.Select("field_mode LIKE '%U%' AND field_when LIKE '%" + transType.Replace("'", "''") + "%'");
			if (transdocrows.Length == 0)
				return null;

			int skipHeight = 0;
			int leftMarginDist = 10;
			int editBoxWidth = btFormWidth - EditBoxHeight;
			int fieldsInScreenCounter = 0;

			for (int j = 0; j < transdocrows.Length; j++)
			{
				string fieldName = transdocrows[j]["field_name"].ToString().Trim();
				string fieldType = transdocrows[j]["field_type"].ToString().Trim();
				string fieldDesc = transdocrows[j]["field_desc"].ToString().Trim();
				int fieldDataType = 0;
				int fieldMaxLength = 0;
				int fieldDecimalDigits = 0;

				// The quote character recorded for each field in addParams; only numeric fields
				// get an empty format.
				string paramFormat = "'";
				// C keeps DataType 0 and takes field_len as the maximum length. N gives 1 without
				// decimals and 0 with them, so field_dec 2 gives 0. D gives 2 and is turned into a
				// masked DataType 0 below, M gives 3, L gives 1, and any other type stays 0.
				switch (fieldType)
				{
					case "C": //String
						fieldMaxLength = Convert.ToInt32(transdocrows[j]["field_len"]);
						break;
					case "N": //Number   
						fieldDataType = 1; //Parcial Number
						paramFormat = "";

						fieldDecimalDigits = Convert.ToInt32(transdocrows[j]["field_dec"]);
						if (fieldDecimalDigits > 0)
							fieldDataType = 0; //number
						break;
					case "D": //Date
						fieldDataType = 2;
						break;
					case "M": //Long String
						fieldDataType = 3;
						break;
					case "L": //Logical   
						fieldDataType = 1;
						break;
				}
		
				// Each field takes an 8-unit gap, a 16-unit label band and the edit height, so on
				// a fresh screen the label sits at y 8 and the edit at y 24.
				skipHeight += 8;
				IIDEAMItem label = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_STATIC, fieldName + "Label" + transType + nameSuffix, transScreen);
				label["OriginX"] = leftMarginDist;
				label["OriginY"] = skipHeight;
				label["Data"] = fieldDesc;
				label["BkColor"] = 1;
				label["Height"] = LabelHeight;
				label["Width"] = editBoxWidth;
				skipHeight += 16;
				IIDEAMItem edit = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_EDIT, fieldName + "Edit" + transType + nameSuffix, transScreen);
				edit["OriginX"] = leftMarginDist;
				edit["OriginY"] = skipHeight;
				edit["Data"] = "";
				edit["BkColor"] = 1;
				// The height value carries a second line, SelectOnFocus=1, after the number.
				edit["Height"] = EditBoxHeight + "\nSelectOnFocus=1";
				edit["Width"] = editBoxWidth;
				edit["Data"] = "";
				skipHeight += EditBoxHeight;
				if (fieldDataType == 2)
				{
					edit["Mask"] = "MM/DD/YYYY";
					edit["DataType"] = 0;
				}
				else
				{
					edit["DataType"] = fieldDataType;
				}
				if (fieldMaxLength != 0)
					edit["MaxLength"] = fieldMaxLength;

				// Only fields with no calc row whose operator is K and whose RESULT_FLD is this
				// field get an assignment from vEmptyStr under the oClearAdd action.
				DataTable tblCalc = btwSet[dbName].Tables["calc"];
				DataRow[] calcRows = tblCalc.Select("OPERATOR = 'K' AND RESULT_FLD = '" + fieldName.Replace("'", "''") + "'");

				if (calcRows.Length == 0)
				{
					IIDEAMItem emptyAssign = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, "", mirafenDoc.GetItem("oClearAdd" + nameSuffix));
					emptyAssign["AssignTo"] = mirafenDoc.GetItemLink(edit);
					emptyAssign["Operand1"] = mirafenDoc.GetItemLink("vEmptyStr" + nameSuffix);
				}

				// firstEdit starts as the screen, but once rows exist the first edit always
				// replaces it.
				if (j == 0)
				{
					firstEdit = edit;
				}
				// The first field of each later screen (j == 5, 10, ...) is where the Next button
				// created one iteration earlier jumps to.
				if (j > 0 && fieldsInScreenCounter == 0)
				{
					nextButton["OnPress"] = mirafenDoc.GetItemLink(edit);
				}

				// A reference link counts only when its result field is this field, its Dbtype is
				// T, and refMirafenTables holds a table named v + dbName + T + the result field.
				if (refLinks != null && refLinks.ContainsKey(dbName))
				{
					DataRow[] listSelectData = refLinks[dbName];
					foreach (DataRow row in listSelectData)
						if (row["result_fld"].ToString().Trim() == fieldName &&
							row["Dbtype"].ToString().Trim() == "T" && refTables != null)
						{
							string refFieldName = row["Dbtype"].ToString().Trim() + row["Result_fld"].ToString().Trim();
							refFieldName = "v" + dbName + refFieldName;
							if (refMirafenTables.ContainsKey(refFieldName))
							{
								// refCounter is shared across calls and gives every reference
								// field a unique number, used both in item names and as the value
								// of vRefConst that identifies the field at runtime.
								refCounter++;
								IIDEAMItem refTable = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_DB, refFieldName + refCounter.ToString(), mirafenDoc.GetItem(dbName + "-L"));
								refTable["Provider"] = refMirafenTables[refFieldName]["Provider"];
								refTable["Parameters"] = refMirafenTables[refFieldName]["Parameters"];
								// Narrows the edit so the List button fits beside it with a 3-unit
								// gap.
								edit["Width"] = editBoxWidth - ListButtonWidth - 3;

								IIDEAMItem refListButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, fieldName + "Button" + refCounter.ToString(), transScreen);
								refListButton["OriginX"] = leftMarginDist + editBoxWidth - ListButtonWidth;
								// skipHeight has already moved past the edit, so this puts the
								// button one unit above the edit's top.
								refListButton["OriginY"] = skipHeight - EditBoxHeight - 1;
								refListButton["Button"] = "List";
								refListButton["Height"] = 22;
								refListButton["Width"] = ListButtonWidth;
								IIDEAMItem vRefConst = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_VARIABLE, "vRefConst-" + refCounter.ToString() + "-");
								vRefConst["DataType"] = 0;
								vRefConst["Data"] = refCounter;
								IIDEAMItem getRefListBox = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRefList - " + refCounter.ToString() + dbName);
								getRefListBox["Table"] = mirafenDoc.GetItemLink(refTable);
								getRefListBox["GoToRecord"] = "Query To List";
								getRefListBox["OnOK"] = mirafenDoc.GetItemLink("sRefScreen");
								getRefListBox["OnError"] = mirafenDoc.GetItemLink("sRefScreen");
								// When the related field differs from its description field, the
								// list query gets a leading -1 parameter, and a second Query by
								// vRefResult runs after selection.
								if (row["Relfld"].ToString().Trim() == row["Reldescfld"].ToString().Trim())
								{
									getRefListBox["Parameters"] = mirafenDoc.GetItemLink("bRefListBox");
								}
								else
								{
									getRefListBox["Parameters"] = "-1," + mirafenDoc.GetItemLink("bRefListBox");
								}
								// Pressing List stores this field's number in vRefCode and then
								// runs the list query; the shared sRefScreen follows.
								IIDEAMItem gotoRefList = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGotoRef" + refCounter.ToString() + dbName);
								IIDEAMItem emptyAssign = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, "", gotoRefList);
								emptyAssign["AssignTo"] = mirafenDoc.GetItemLink("vRefCode");
								emptyAssign["Operand1"] = mirafenDoc.GetItemLink(vRefConst);
								IIDEAMItem gotoRef = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, "", gotoRefList);
								gotoRef["Action"] = mirafenDoc.GetItemLink(getRefListBox);
								gotoRefList["OnExit"] = mirafenDoc.GetItemLink("sRefScreen");
								refListButton["OnPress"] = mirafenDoc.GetItemLink(gotoRefList);
								// oRefSelect and oRefCancel are shared by all reference fields.
								// Each field appends its own IF block guarded by vRefConst equal
								// to vRefCode, so only the block of the field that opened the list
								// runs.
								IIDEAMItem setvRefResultEqCode = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, "", mirafenDoc.GetItem("oRefSelect"));
								setvRefResultEqCode["Expression"] = "=";
								setvRefResultEqCode["Operand1"] = mirafenDoc.GetItemLink(vRefConst);
								setvRefResultEqCode["Operand2"] = mirafenDoc.GetItemLink("vRefCode");
								emptyAssign = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, "", mirafenDoc.GetItem("oRefSelect"));
								emptyAssign["AssignTo"] = mirafenDoc.GetItemLink("vRefResult");
								emptyAssign["Operand1"] = mirafenDoc.GetItemLink("bRefListBox");
								if (row["Relfld"].ToString().Trim() != row["Reldescfld"].ToString().Trim())
								{
									IIDEAMItem getRecRelfld = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_GET_REC_ACTION, "oGetRecRelfld - " + refCounter.ToString() + dbName);
									getRecRelfld["Table"] = mirafenDoc.GetItemLink(refTable);
									getRecRelfld["GoToRecord"] = "Query";
									getRecRelfld["OnOK"] = mirafenDoc.GetItemLink("sRefScreen");
									getRecRelfld["OnError"] = mirafenDoc.GetItemLink("sRefScreen");
									getRecRelfld["Parameters"] = mirafenDoc.GetItemLink("vRefResult") + ",-1";
									getRecRelfld["Query"] = "0,-1,1,0," + mirafenDoc.GetItemLink("vRefResult") + ",0)";
									gotoRef = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, "", mirafenDoc.GetItem("oRefSelect"));
									gotoRef["Action"] = mirafenDoc.GetItemLink(getRecRelfld);
								}
								// Copies the result into this edit and moves focus there before
								// the IF block closes.
								emptyAssign = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN, "", mirafenDoc.GetItem("oRefSelect"));
								emptyAssign["AssignTo"] = mirafenDoc.GetItemLink(edit);
								emptyAssign["Operand1"] = mirafenDoc.GetItemLink("vRefResult");
								gotoRef = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, "", mirafenDoc.GetItem("oRefSelect"));
								gotoRef["GoTo"] = mirafenDoc.GetItemLink(edit);
								IIDEAMItem closeRefSelect = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, "", mirafenDoc.GetItem("oRefSelect"));
								// This block also tests equality, so cancelling returns focus only
								// to the field that opened the list.
								IIDEAMItem setvRefResultNotEqCode = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, "", mirafenDoc.GetItem("oRefCancel"));
								setvRefResultNotEqCode["Expression"] = "=";
								setvRefResultNotEqCode["Operand1"] = mirafenDoc.GetItemLink(vRefConst);
								setvRefResultNotEqCode["Operand2"] = mirafenDoc.GetItemLink("vRefCode");
								gotoRef = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, "", mirafenDoc.GetItem("oRefCancel"));
								gotoRef["GoTo"] = mirafenDoc.GetItemLink(edit);
								closeRefSelect = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_END_IF, "", mirafenDoc.GetItem("oRefCancel"));
							}
						}
				}
				// Links the previous edit on the same screen to this one; prevEdit is null at the
				// first field of each screen, so no Enter link crosses a Next boundary.
				if (prevEdit != null)
					prevEdit["GoOnEnter"] = mirafenDoc.GetItemLink(edit);
				prevEdit = edit;

				// SortedList.Add throws on a duplicate key, so a field name that repeats, or one
				// already in the list, stops the build.
				if (addVars != null)
					addVars.Add(fieldName, edit);

				if (addParams != null)
					addParams.Add(fieldName, paramFormat);

				fieldsInScreenCounter++;

				// The last row wins over the five-field split. Exactly 5 rows give one screen with
				// OK and Cancel and no empty extra screen, while 6 rows put a Next button on the
				// first screen and OK on the second.
				if (j == transdocrows.Length - 1)
				{
					IIDEAMItem finishButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "FinishTransScreenButton" + transType + nameSuffix, transScreen);
					finishButton["OriginY"] = btFormHeight - ButtonHeight - 8;
					finishButton["OriginX"] = 2 * leftMarginDist;
					finishButton["Width"] = ButtonWidth;
					finishButton["Height"] = ButtonHeight;
					finishButton["Button"] = "OK";
					finishButton["OnPress"] = mirafenDoc.GetItemLink(finishAction);
					if (prevEdit != null)
						prevEdit["GoOnEnter"] = mirafenDoc.GetItemLink(finishButton);
					prevEdit = null;
					IIDEAMItem cancelButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "FinishTransAddButton" + transType + nameSuffix, transScreen);
					cancelButton["OriginY"] = btFormHeight - ButtonHeight - 8;
					cancelButton["OriginX"] = btFormWidth - ButtonWidth - 2 * leftMarginDist;
					cancelButton["Width"] = ButtonWidth;
					cancelButton["Height"] = ButtonHeight;
					cancelButton["Button"] = "Cancel";
					cancelButton["OnPress"] = mirafenDoc.GetItemLink(cancelItem);
				}
				else if (fieldsInScreenCounter == 5)
				{
					// Like the screens, the buttons of the first screen carry no number and those
					// of a later screen carry its number, so every name stays unique.
					string screenNo = j < 5 ? "" : ((j + 1) / 5).ToString();
					IIDEAMItem cancelButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "CancelTransButton" + screenNo + transType + nameSuffix, transScreen);
					cancelButton["OriginY"] = btFormHeight - ButtonHeight - 8;
					cancelButton["OriginX"] = btFormWidth - ButtonWidth - 2 * leftMarginDist;
					cancelButton["Width"] = ButtonWidth;
					cancelButton["Height"] = ButtonHeight;
					cancelButton["Button"] = "Cancel";
					cancelButton["OnPress"] = mirafenDoc.GetItemLink(cancelItem);
					// The Next button's OnPress is set on the following iteration, once the first
					// edit of the new screen exists; Enter in this screen's last edit moves to
					// Next.
					nextButton = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_BUTTON, "NextTransScreenButton" + screenNo + transType + nameSuffix, transScreen);
					nextButton["OriginY"] = btFormHeight - ButtonHeight - 8;
					nextButton["OriginX"] = 2 * leftMarginDist;
					nextButton["Width"] = ButtonWidth;
					nextButton["Height"] = ButtonHeight;
					nextButton["Button"] = "Next";
					if (prevEdit != null)
						prevEdit["GoOnEnter"] = mirafenDoc.GetItemLink(nextButton);
					prevEdit = null;

					// At j 4 the new screen is AdditionalTransScreen2 and at j 9 it is
					// AdditionalTransScreen3, while the buttons created at those points carry no
					// number and 2.
					transScreen = mirafenDoc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "AdditionalTransScreen" + ((j + 1) / 5 + 1) + transType + nameSuffix, folder);
					transScreen["MaxSizeX"] = BTFormWidth;
					transScreen["MaxSizeY"] = BTFormHeight;
					transScreen["SizeX"] = BTFormWidth;
					transScreen["SizeY"] = BTFormHeight;
					// Resetting the counter and the offset starts the next field at the top of the
					// new screen and triggers the Next link on the following iteration.
					fieldsInScreenCounter = 0;
					skipHeight = 0;
				}

			}
			return firstEdit;
		}

		/// <summary>
		/// Prefixes the value with its length padded to three digits and appends 002-1, so ABC
		/// gives 003ABC002-1. An empty value comes back empty, and lengths of 1000 or more get no
		/// padding.
		/// </summary>
		private string AddFormatConst(string param)
		{
			if (param.Equals(""))
				return param;

			string addFormatConst = "";
			for (int i = 0; i < 3 - param.Length.ToString().Length; i++)
				addFormatConst += "0";

			return addFormatConst + param.Length + param + "002-1";
		}

		/// <summary>
		/// Same length prefix without a trailer, padded to six digits; lengths over 999999 are
		/// written unpadded.
		/// </summary>
		private string AddFormatVar(string param)
		{
			string addFormat = "";
			// Pads the length to six digits, for example "ABC" becomes "000003ABC".
			for (int i = 0; i < 6 - param.Length.ToString().Length; i++)
				addFormat += "0";

			return addFormat + param.Length + param;
		}

		/// <summary>
		/// Formats the item's link text the same way as the string overload, so a 12-character link
		/// becomes 000012 followed by the link.
		/// </summary>
		private string AddFormatVar(IIDEAMItem param)
		{
			string val = mirafenDoc.GetItemLink(param).ToString();
			string addFormat = "";
			for (int i = 0; i < 6 - val.Length.ToString().Length; i++)
				addFormat += "0";

			return addFormat + val.Length + val;
		}
	}
}
