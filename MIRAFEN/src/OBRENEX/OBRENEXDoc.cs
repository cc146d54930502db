/*
 * Keeps every created item in one list in insertion order and answers name, position and count
 * queries over only the items whose type is below IT_SUB_ACTION_ASSIGN. CreateItem refuses a name
 * already held by such an item, appends the new item, then stores its position as Number so that
 * GetItemLink(IIDEAMItem) needs no search. ToString writes each visible item under a bracketed
 * position header; this is the text the builder saves as the project file.
 */
using System;
using MIRAFEN.Interfaces;

namespace MIRAFEN.OBRENEX
{
    public class OBRENEXDoc : IIDEAMDoc
    {
        /// <summary>
        /// Also holds sub-action items, so an item's index in this list can differ from the
        /// position the public methods report.
        /// </summary>
        private System.Collections.ArrayList _ItemList;

        public OBRENEXDoc()
        {
            _ItemList = new System.Collections.ArrayList();
        }

        public override string ToString()
        {
            String res = String.Empty;
            int index = 0;
            foreach (OBRENEXItem item in _ItemList)
            {
                // The index advances only for items that are written, so headers run 0, 1, 2 with
                // no gaps even when sub-actions sit between them.
                if (item.TypeItem < MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN)
                {
                    res += String.Format("[{0}]\r\n", index);
                    res += item.ToString();
                    index++;
                }
            }
            return res;
        }

        public IIDEAMItem CreateItem(MIRAFENItemTypes itemType, String name, IIDEAMItem parent)
        {
            OBRENEXItem item = null;
            // Only a non-sub-action item with the same name blocks creation; on a clash nothing is
            // added.
            if (GetItem(name) == null)
            {
                item = new OBRENEXItem(itemType, (OBRENEXItem)parent);
                item.SetProperty("Name", name);
                _ItemList.Add(item);
                // Read after Add so the new item is found; a sub-action item gets -1 here because
                // GetItemLink skips sub-actions.
                item.Number = GetItemLink(name);
            }
            return item;
        }

        public IIDEAMItem CreateItem(MIRAFENItemTypes itemType, String name)
        {
            return CreateItem(itemType, name, null);
        }

        /// <summary>
        /// Matches on the Name property with a case-sensitive comparison, among items whose type
        /// comes before the sub-action types.
        /// </summary>
        public IIDEAMItem GetItem(String name)
        {
            foreach (OBRENEXItem val in _ItemList)            
                if (val.TypeItem < MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN && val.GetProperty("Name").Equals(name))
                    return val;
            return null;
        }

        public IIDEAMItem GetItem(int index)
        {
            int i = -1;
            foreach (OBRENEXItem val in _ItemList)
                if (val.TypeItem < MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN)
                {
                    i++;
                    if (i.Equals(index))                    
                        return val;                    
                }
            return null;
        }

        public int GetItemLink(String name)
        {
            int i = -1;
            foreach (OBRENEXItem val in _ItemList)
                if (val.TypeItem < MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN)
                {
                    i++;
                    if (val.GetProperty("Name").Equals(name))
                        return i;
                }
            return -1;
        }

        public int GetItemLink(IIDEAMItem item)
        {
            // Number is set once in CreateItem; because this class only appends items, that
            // position stays equal to what GetItemLink(name) returns.
            return ((OBRENEXItem)item).Number;
        }

        public int GetItemCount()
        {
            int c = 0;
            foreach (OBRENEXItem val in _ItemList)
            {
                if (val.TypeItem < MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN)
                    c++;
            }
            return c;
        }
    }
}
