/*
 * Looks up display text and passwords in the DataSets held in btwSet, and scales coordinates to
 * the form size. Each lookup runs a DataTable.Select filter, uses the first matching row where it
 * needs one, and returns a fixed fallback text when no row matches. RecalcX and RecalcY map a 240
 * by 320 reference layout onto BTFormWidth and BTFormHeight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;

namespace MIRAFEN.OBRENEX
{
    public partial class BTBuilder : IBTBuilder
    {
        #region All methods
        string GetCommonResource(int resID)
        {
            string result = "String not found";
            DataTable dataResource = btwSet["strings"].Tables[0];

            // resID is an int, so the filter is numeric and needs no quoting.
            DataRow[] found = dataResource.Select("num=" + resID.ToString());
            if (found.Length > 0)
                result = found[0]["str1"].ToString().Trim();

            return result;
        }

        string[] GetCommonCaptions(string appl_no)
        {
            string[] results = { "Resource not found", "Resource not found", "Resource not found",
                                    "Resource not found" };

            DataTable datascreen = btwSet["common"].Tables["screen"];

            // Single quotes are doubled so that appl_no cannot end the string literal in the
            // filter. A null appl_no matches an empty appl_no.
            DataRow[] found = datascreen.Select("appl_no='" + (appl_no ?? string.Empty).Replace("'", "''") + "' AND button = -5");

            if (found.Length != 0)
            {
                string caption = found[0]["command"].ToString();
                int start = 0;
                // Each caption is one length character followed by that many characters. For
                // example, a character with code 4 followed by "Take" gives "Take", and the next
                // caption starts 5 characters later.
                for (int item = 0; item < 4; item++)
                {
                    int txtlong = Convert.ToInt16(caption[start]);
                    results[item] = caption.Substring(start + 1, txtlong);
                    start += txtlong + 1;
                }
            }
            else
            {
                // The fourth caption keeps "Resource not found".
                results[0] = "Take out";
                results[1] = "Restock";
                results[2] = "Move";
            }

            return results;
        }

        SortedList<string, string> GetActionPass()
        {
            SortedList<string, string> results = new SortedList<string, string>();
            DataTable datapdtprog = btwSet["common"].Tables["pdtprog"];

            DataRow[] found = datapdtprog.Select("command ='password'");

            for (int index = 0; index < found.Length; index++)
            {
                if (found[index]["Field13"].ToString().Trim() != string.Empty)
                {
                    // SortedList.Add throws if two password rows share the same trimmed Field2
                    // value.
                    results.Add(found[index]["Field2"].ToString().Trim(), found[index]["Field13"].ToString().Trim());
                }
            }

            return results;
        }

        string GetApplicationCaption(string appl_no)
        {
            string result = "String not found";
            DataTable datascreen = btwSet["common"].Tables["screen"];

            DataRow[] found = datascreen.Select("appl_no='" + (appl_no ?? string.Empty).Replace("'", "''") + "' AND process = 'title'");
            if (found.Length > 0)
                result = found[0]["command"].ToString().Trim();

            return result;
        }
        private int RecalcX(int x)
        {
            // Maps a 240-wide reference layout onto the form. For example, x = 120 with
            // BTFormWidth = 480 gives 240.
            return (int)Math.Round((decimal)(x * BTFormWidth / 240));
        }

        private string RecalcX(string x)
        {
            return ((int)Math.Round((decimal)(Convert.ToInt16(x) * BTFormWidth / 240))).ToString();
        }

        private int RecalcY(int y)
        {
            return (int)Math.Round((decimal)(y * BTFormHeight / 320));
        }

        private string RecalcY(string y)
        {
            return ((int)Math.Round((decimal)(Convert.ToInt16(y) * BTFormHeight / 320))).ToString();
        }
        #endregion

    }
}
