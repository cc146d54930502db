/*
 * Checks the project document model: items are created by type and name, referred to by number,
 * given properties, and written as [n] sections by ToString.
 */
using MIRAFEN;
using MIRAFEN.Interfaces;
using MIRAFEN.OBRENEX;
using Xunit;

public class DocumentTests
{
    [Fact]
    public void ProjectDocumentHoldsItemsAndWritesObrenexText()
    {
        IIDEAMDoc doc = MIRAFENDocFactory.CreateObject();
        IIDEAMItem project = doc.CreateItem(MIRAFENItemTypes.IT_PROJECT, "Demo");
        IIDEAMItem screen = doc.CreateItem(MIRAFENItemTypes.IT_SCREEN, "sMain");
        IIDEAMItem label = doc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cLabel", screen);
        IIDEAMItem oper = doc.CreateItem(MIRAFENItemTypes.IT_OPER_ACTION, "oGo");
        // Sub-actions are created under oper and written into its Parameters rather than as items
        // of their own. "62 1 80 3" holds the screen's number 1 and oGo's number 3.
        IIDEAMItem go = doc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_GOTO, string.Empty, oper);
        IIDEAMItem call = doc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_ACTION, string.Empty, oper);
        label["Data"] = "Hello";
        go["GoTo"] = doc.GetItemLink(screen);
        call.SetProperty("Action", doc.GetItemLink("oGo"));
        // ConnectWith is stored and written as the index of the named choice, which is 1 here.
        project["ConnectWith"] = "Platform Manager";
        project["Password"] = 5;

        // A duplicate name is refused with null, and nothing is added.
        Assert.Null(doc.CreateItem(MIRAFENItemTypes.IT_STATIC, "cLabel"));
        Assert.Same(label, doc.GetItem("cLabel"));
        // Numbers follow creation order from the project at 0, so oGo is 3 and 4 is unused,
        // matching the count of 4.
        Assert.Same(oper, doc.GetItem(3));
        Assert.Null(doc.GetItem(4));
        Assert.Equal(2, doc.GetItemLink("cLabel"));
        Assert.Equal(-1, doc.GetItemLink("missing"));
        Assert.Equal(1, doc.GetItemLink(screen));
        Assert.Equal(4, doc.GetItemCount());
        Assert.Same(screen, label.Parent);
        Assert.Equal("Hello", label.GetProperty("Data"));
        Assert.Equal(1, project["ConnectWith"]);

        string text = doc.ToString();
        Assert.StartsWith("[0]\r\nVersion=20600\r\nPassword=DFGK\r\nType=6\r\nName=Demo\r\n", text);
        Assert.Contains("\r\nConnectWith=1\r\n", text);
        Assert.Contains("[1]\r\nChildren=2\r\nType=1\r\nName=sMain\r\n", text);
        Assert.Contains("[2]\r\nType=3\r\nName=cLabel\r\n", text);
        Assert.Contains("Data=Hello\r\n", text);
        Assert.Contains("[3]\r\nType=8\r\nName=oGo\r\nParameters=62 1 80 3\r\nComments=\r\n", text);
        Assert.DoesNotContain("[4]", text);
    }

    [Fact]
    public void UnknownPropertiesAndItemsAreRefused()
    {
        IIDEAMDoc doc = MIRAFENDocFactory.CreateObject();
        IIDEAMItem edit = doc.CreateItem(MIRAFENItemTypes.IT_EDIT, "eEdit");
        IIDEAMItem ifItem = doc.CreateItem(MIRAFENItemTypes.IT_SUB_ACTION_IF, string.Empty, null);

        Assert.Throws<OBRENEXItemPropertyNotFoundException>(() => edit["Button"] = "OK");
        Assert.Throws<OBRENEXItemPropertyNotFoundException>(() => edit.GetProperty("Nothing"));
        Assert.Null(doc.GetItem(string.Empty));
        Assert.Null(doc.GetItem("eEdit2"));
        Assert.Equal(-1, doc.GetItemLink(string.Empty));
        // Expression takes operator text and stores its index: "<=" becomes 5, and unknown text
        // becomes -1 rather than an error.
        ifItem["Expression"] = "<=";
        Assert.Equal(5, ifItem["Expression"]);
        ifItem["Expression"] = "~";
        Assert.Equal(-1, ifItem["Expression"]);
        // The If sub-action made with a null parent is not counted, leaving the edit as the only
        // item.
        Assert.Equal(1, doc.GetItemCount());
    }
}
