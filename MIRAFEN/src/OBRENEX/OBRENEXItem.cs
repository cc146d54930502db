/*
 * Models one item of a project tree, such as the project, a screen, a control, a table, an action
 * or a sub-action, as a map of named properties with a parent link and an ordered child list. The
 * constructor fills the map with a fixed set of entries chosen by item type. Passing a parent also
 * appends the new item to that parent's child list. Reads and writes go through the indexer to
 * GetProperty and SetProperty, which turn some choice texts into indexes and encode the project
 * password. ToString walks the map in insertion order and adds child Numbers or nested sub-action
 * lines as they stand at write time.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MIRAFEN.OBRENEX
{
    /// <summary>
    /// Each instance creates its own property entries in the constructor. It exposes its parent
    /// only through the IIDEAMItem interface. The child list keeps the concrete type, so ToString
    /// can read each child's Number or call the child's ToString.
    /// </summary>
    public class OBRENEXItem : MIRAFEN.Interfaces.IIDEAMItem
    {
        /// <summary>
        /// Starting Width and Height texts for the control kinds. They are strings because they go
        /// into the same argument slot as every other starting value. Some are shared across kinds.
        /// The frame rectangle takes DIS_COMBO_W and DIS_LIST_H, and the radio button takes
        /// DIS_COMBO_W and DIS_CHECK_H, so editing one of these constants changes several item
        /// types at once.
        /// </summary>
        private const string DIS_STATIC_W = "70";
        private const string DIS_STATIC_H = "14";
        private const string DIS_COMBO_W = "84";
        private const string DIS_COMBO_H = "160";
        private const string DIS_EDIT_W = "70";
        private const string DIS_EDIT_H = "24";
        private const string DIS_CHECK_W = "68";
        private const string DIS_CHECK_H = "17";
        private const string DIS_BUTTON_W = "87";
        private const string DIS_BUTTON_H = "24";
        private const string DIS_LIST_W = "84";
        private const string DIS_LIST_H = "70";
        /// <summary>
        /// These names serve twice: as dictionary keys and as the display names handed to each
        /// property. ToString matches fieldsProp.Name against them, and SetProperty matches
        /// propertyName against them. Renaming one of these constants keeps both sides in step. A
        /// literal typed elsewhere would not follow the change.
        /// </summary>
        private const string DIS_CHILDREN_PROP = "Children";
        private const string DIS_PARENT_FOR = "ParentFor";
        private const string DIS_PARENT = "Parent";
        private const string DIS_PASSWORD = "Password";
        private const string DIS_TYPE = "Type";
        private const string DIS_COMMENTS = "Comments";
        private const string DIS_NAME = "Name";
        private const string DIS_PARAMETERS = "Parameters";
        private const string DIS_EXPRESSION = "Expression";
        private const string DIS_OPERATOR = "Operator";
        private const string DIS_GOTORECORD = "GoToRecord";
        /// <summary>
        /// NUM_SHIFT is added to each character code before CodeString splits it into two base-16
        /// digits. CHAR_SHIFT is then added to each digit's character. With these values, digits 0
        /// to 9 come out as 'D' to 'M' and digits 10 to 15 as 'U' to 'Z', because '0' (48) plus 20
        /// is 68 and 'A' (65) plus 20 is 85.
        /// </summary>
        private const int NUM_SHIFT = 2;
        private const int CHAR_SHIFT = 20;

        /// <summary>
        /// Position number that screens, folders and their children write to refer to one another.
        /// Nothing in this class assigns it, so it stays 0 until a caller sets it. A screen whose
        /// three children were never numbered writes "0,0,0" after its Children text.
        /// </summary>
        private int _Number;
        /// <summary>
        /// Set once in the constructor and never changed afterwards. It picks the property set, the
        /// ToString layout and the SetProperty conversions.
        /// </summary>
        private MIRAFENItemTypes _TypeItem;
        /// <summary>
        /// Holds the enum member name, for example "IT_SCREEN". It is separate from the "Name"
        /// entry in _TypeFields. Setting this["Name"] changes that entry but leaves this field and
        /// the Name property as they were.
        /// </summary>
        private string _Name;
        /// <summary>
        /// Maps each property's key to its entry. The keys use the dictionary's default comparer,
        /// so they are case-sensitive. An edit box has "Usedefaultfont" while other controls have
        /// "UseDefaultFont", and each lookup needs that item's exact spelling. Keys containing
        /// spaces, such as "Server Port", "FRSH Format" or "Data links", must also match character
        /// for character.
        /// </summary>
        private Dictionary<string, OBRENEXItemProp> _TypeFields;
        /// <summary>
        /// The parent given to the two-argument constructor, or null. ToString reads its Number
        /// when a folder writes its Parent entry.
        /// </summary>
        private OBRENEXItem _Parent;
        /// <summary>
        /// Children in the order they were created with this item as parent. The list is an untyped
        /// ArrayList, so each foreach in ToString casts its elements to OBRENEXItem. AddChildItem
        /// is the only code shown that adds to it.
        /// </summary>
        private ArrayList _ChildList;

        /// <summary>
        /// Plain get and set with no check, so duplicate, zero or negative values are accepted and
        /// written exactly as they are.
        /// </summary>
        public int Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }

        /// <summary>
        /// Read-only. The property map built in the constructor and every later branch depend on
        /// this value.
        /// </summary>
        public MIRAFENItemTypes TypeItem
        {
            get
            {
                return _TypeItem;
            }
        }

        /// <summary>
        /// Returns the enum member name held in _Name, not the value of the "Name" property entry.
        /// Use this["Name"] to read that entry.
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Both accessors go through GetProperty and SetProperty. An unknown key therefore throws
        /// OBRENEXItemPropertyNotFoundException, and a write gets the same index and password
        /// conversions. A read after a converted write returns the stored index or encoded text,
        /// not the value that was written.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return GetProperty(propertyName);
            }
            set
            {
                SetProperty(propertyName, value);
            }
        }

        /// <summary>
        /// Fills in the default properties for the given item type. Types that have no case get no
        /// properties, and any property lookup on them throws. The display name starts as the enum
        /// name.
        /// </summary>
        public OBRENEXItem(MIRAFENItemTypes TypeItem)
        {
            // ToString and SetProperty branch on this field, while the switch below branches on
            // the constructor parameter of the same name.
            _TypeItem = TypeItem;
            _TypeFields = new Dictionary<string, OBRENEXItemProp>();
            // Enum.ToString gives the member name, so a button item's Name is "IT_BUTTON" whatever
            // its "Name" property entry holds.
            _Name = _TypeItem.ToString();
            // Every item gets an empty child list, even kinds that never take children, so the
            // loops in ToString never meet a null list.
            _ChildList = new ArrayList();
            // Each key must appear only once per case, because Dictionary.Add throws on a
            // duplicate.
            switch (TypeItem)
            {
                case MIRAFENItemTypes.IT_SCREEN:
                    // This placeholder's text is followed by the children's Numbers when the item
                    // is written.
                    _TypeFields.Add(DIS_CHILDREN_PROP, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_CHILDREN_PROP, string.Empty, null));
                    // Type values are text, not numbers. In the sub-action layout, ToString starts
                    // the line with this value. In the top-level layout, the value is written
                    // through the entry's own text like any other entry.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "1", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "sScreen1", null));
                    // MaxSizeX, MaxSizeY, SizeX and SizeY are ITT_NUMBER entries, but SetProperty
                    // has no screen case, so whatever object a caller passes is stored unchanged.
                    _TypeFields.Add("MaxSizeX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_SIZEX, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_NUMBER, "MaxSizeX", "0", null));
                    _TypeFields.Add("MaxSizeY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_SIZEY, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_NUMBER, "MaxSizeY", "0", null));
                    _TypeFields.Add("SizeX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CURSIZEX, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_NUMBER, "SizeX", "0", null));
                    _TypeFields.Add("SizeY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CURSIZEY, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_NUMBER, "SizeY", "0", null));
                    // This colour list has seventeen entries ending in "Standard". The edit box
                    // list has sixteen entries without it and no trailing line break. The frame
                    // rectangle's Color list has sixteen entries with a trailing break. BkColor is
                    // not converted by SetProperty, so the caller's value is stored as passed.
                    _TypeFields.Add("BkColor", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BkColor", "16", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta\nStandard"));
                    _TypeFields.Add("Rotate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ROTATE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_NUMBER, "Rotate", "0", null));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_EDIT:
                    // The edit box has the longest property set in this switch. Its Add order is
                    // the order in which the top-level layout of ToString writes its lines.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "2", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "eEdit1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_EDIT_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_EDIT_H, null));
                    // LockCoordinate is defined the same way in each positioned control. No shared
                    // helper builds it, so a change must be repeated in every case.
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Data", "Edit", null));
                    _TypeFields.Add("Mask", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_MASK, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, "Mask", string.Empty, null));
                    _TypeFields.Add("BkColor", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BkColor", "1", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta"));
                    _TypeFields.Add("Font", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FONT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Font", string.Empty, null));
                    // Spelled "Usedefaultfont" here but "UseDefaultFont" in the static, button,
                    // check box, radio button and project cases. Keys are case-sensitive, so
                    // callers must use this spelling for edit boxes. This entry is also given an
                    // empty text where the other spellings are given "0".
                    _TypeFields.Add("Usedefaultfont", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_USE_DEFAULT_FONT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Usedefaultfont", string.Empty, "Yes\nNo\n"));
                    _TypeFields.Add("Validation", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VALIDATION, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Validation", "0", "DataType\nTemplate\n"));
                    _TypeFields.Add("DataType", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "DataType", "0", "Any\nNumeric\nAlpha\nAlphaNumeric\n"));
                    _TypeFields.Add("Template", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TAMPLATE, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Template", string.Empty, null));
                    // MaxLength carries IID_SIZEX, the same id as a screen's MaxSizeX. Ids repeat
                    // across items and within items, so GetProperty and SetProperty always find
                    // entries by key. The id only steers SetProperty's project conversions and the
                    // sub-action layout's filter.
                    _TypeFields.Add("MaxLength", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_SIZEX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "MaxLength", string.Empty, null));
                    _TypeFields.Add("Input", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_INPUT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Input", "0", "Any\nKeyboard\nLaser\n"));
                    _TypeFields.Add(DIS_PASSWORD, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PASSWORD, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, DIS_PASSWORD, "0", "No\nYes\n"));
                    _TypeFields.Add("ClearOnEnter", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CLEAR_ON_ENTER, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "ClearOnEnter", "0", "No\nYes\n"));
                    _TypeFields.Add("ShowInpOnEnter", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_SHOW, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "ShowInpOnEnter", "0", "Not change\nShow\nHide"));
                    // GoOnEnter is an ITT_GOTO reference. The top-level layout drops its whole
                    // line while its value equals its default and writes it only once it differs.
                    _TypeFields.Add("GoOnEnter", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_GO_ON_ENTER, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "GoOnEnter", "0", "(None)\n"));
                    // LinkedTo is an ITT_DRAWING reference and follows the same omission rule as
                    // GoOnEnter in the top-level layout.
                    _TypeFields.Add("LinkedTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LINK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DRAWING, "LinkedTo", "0", "(None)\n"));
                    // Operand-type entries are given "(None)\n" as their text and no choice list.
                    // As an ITT_OPERAND, LastSource is left out of the top-level text while it
                    // equals its default.
                    _TypeFields.Add("LastSource", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_RECV_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "LastSource", "(None)\n", null));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add("BarCodes", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_EAN128, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "BarCodes", string.Empty, null));
                    _TypeFields.Add("TabStop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABSTOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TabStop", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_STATIC:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "3", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "cStatic1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_STATIC_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_STATIC_H, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    _TypeFields.Add("FitToHeight", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHTFIT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "FitToHeight", "1", "Yes\nNo\nWord Wrap\n"));
                    // Align carries IID_TYPE, the same id as the Type entry. If this item is
                    // written in the top-level layout, that makes no difference, because that
                    // layout writes each entry through its own text. Only the sub-action layout
                    // filters by id.
                    _TypeFields.Add("Align", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Align", "0", "Left\nRight\nCenter\n"));
                    _TypeFields.Add("BkColor", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BkColor", "16", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta\nStandard"));
                    _TypeFields.Add("Font", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FONT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Font", string.Empty, null));
                    _TypeFields.Add("UseDefaultFont", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_USE_DEFAULT_FONT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "UseDefaultFont", "0", "Yes\nNo\n"));
                    // Data is a plain string entry, so it is written in full even when it still
                    // holds the text given here.
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Data", "Static", null));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_BUTTON:
                    // The button's Type entry is given "4". Other code that needs the kind should
                    // test TypeItem, since this text can be overwritten through SetProperty like
                    // any entry.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "4", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "bButton1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_BUTTON_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_BUTTON_H, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    // Buttons keep their caption under the key "Button" with id IID_DATA, not
                    // under "Data", so this["Data"] throws for a button.
                    _TypeFields.Add("Button", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Button", "Button", null));
                    _TypeFields.Add("BkColor", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BkColor", "16", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta\nStandard"));
                    _TypeFields.Add("Font", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FONT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Font", string.Empty, null));
                    _TypeFields.Add("UseDefaultFont", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_USE_DEFAULT_FONT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "UseDefaultFont", "0", "Yes\nNo\n"));
                    // OnPress is a jump reference (ITT_GOTO), so it stays out of the top-level
                    // text until it differs from its default.
                    _TypeFields.Add("OnPress", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_PRESS, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnPress", "0", "(None)\n"));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add("TabStop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABSTOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TabStop", "1", "False\nTrue\n"));
                    // FastKey offers fifteen choices: "(None)", F1 to F12, Esc and Enter, with no
                    // trailing line break. It has no SetProperty conversion, so the stored value
                    // is whatever the caller passes.
                    _TypeFields.Add("FastKey", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FASTKEY, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "FastKey", "0", "(None)\nF1\nF2\nF3\nF4\nF5\nF6\nF7\nF8\nF9\nF10\nF11\nF12\nEsc\nEnter"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_VARIABLE:
                    // A variable has no position or size entries, so this["Width"],
                    // this["OriginX"] and similar keys throw for it.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "5", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "vVariable1", null));
                    _TypeFields.Add("DataType", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "DataType", "0", "String\nNumeric\nDate && Time\nSingle\nTable\nFormula\n"));
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Data", string.Empty, null));
                    // Namespace is ITT_NAMESPACE, one of the four reference kinds that the
                    // top-level layout leaves out while they equal their default.
                    _TypeFields.Add("Namespace", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAMESPACE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NAMESPACE, "Namespace", "(None)\n", null));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_PROJECT:
                    // This is a top-level item, so ToString writes these properties one per line
                    // in this Add order.
                    _TypeFields.Add("Version", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, "Version", "20600", null));
                    // This property is held encoded. SetProperty runs the value through
                    // CodePassword.
                    _TypeFields.Add(DIS_PASSWORD, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PASSWORD, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PASSWORD, string.Empty, null));
                    // The project's Type entry comes third, after Version and Password. Its line
                    // therefore follows theirs in the written text.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "6", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "pNewProject", null));
                    _TypeFields.Add("Active", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Active", "0", "No\nYes\n"));
                    // Platform is the only entry that uses PLI_CBOX_SORTED, and it gets no choice
                    // list here. Its value is stored without conversion.
                    _TypeFields.Add("Platform", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PLATFORMA, MIRAFENItemPlis.PLI_CBOX_SORTED, MIRAFENItemPropTypes.ITT_NUMBER, "Platform", "1", null));
                    _TypeFields.Add("Target", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TARGET, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Target", "0", "Release\nDebug\n"));
                    _TypeFields.Add("CheckLibs", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CHECK_LIBS, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "CheckLibs", "1", "No\nYes\n"));
                    // ConnectWith offers "ActiveSync" and "Platform Manager". SetProperty
                    // recognises it by its id, IID_CONN, and stores the position of the given text
                    // in that list. Callers therefore pass the display text, not an index.
                    _TypeFields.Add("ConnectWith", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CONN, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "ConnectWith", "0", "ActiveSync\nPlatform Manager\n"));
                    // OnStart carries IID_ON_EXIT, the id an operation action's OnExit also uses.
                    // Lookups go by key, so the shared id does not mix them up.
                    _TypeFields.Add("OnStart", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_EXIT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnStart", "0", "(None)\n"));
                    _TypeFields.Add("StayOnTop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_STAY_ON_TOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "StayOnTop", "0", "No\nYes\n"));
                    // The doubled backslashes are C# escapes, so the stored text holds single
                    // backslashes.
                    _TypeFields.Add("Download", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DOWNLOAD, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Download", "\\Windows\\Start Menu", null));
                    // The key contains a space, "Server Port". ITT_PORT is not one of the omitted
                    // reference kinds, so this line is written even when unchanged.
                    _TypeFields.Add("Server Port", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PORT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_PORT, "Server Port", string.Empty, "(None)\n"));
                    _TypeFields.Add("UseDefaultFont", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_USE_DEFAULT_FONT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "UseDefaultFont", "0", "Yes\nNo\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    // Trace, InternetTimeout and EanSetup, like Version and Active, carry
                    // IID_ACTIVE. No SetProperty branch tests that id, so all five are stored as
                    // given.
                    _TypeFields.Add("Trace", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, "Trace", "0", null));
                    _TypeFields.Add("InternetTimeout", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, "InternetTimeout", "30", null));
                    _TypeFields.Add("EanSetup", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, "EanSetup", string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_OPER_ACTION:
                    // An operation action is a top-level item whose sub-actions are its children.
                    // ToString appends the children's one-line texts right after the Parameters
                    // entry's own text, on the same line.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "8", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oOperation1", null));
                    _TypeFields.Add(DIS_PARAMETERS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PARAMETERS, string.Empty, null));
                    // OnExit is a jump reference and is omitted from the written text while it
                    // equals its default.
                    _TypeFields.Add("OnExit", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_EXIT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnExit", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_TRANS_ACTION:
                    // The transaction action's RecvData is an ITT_OPERAND reference, and OnOK and
                    // OnError are jump references. All three drop out of the top-level text while
                    // unchanged, while SendData and RecvFRSH, being ITT_ACTION, are always
                    // written.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "9", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "tTransaction1", null));
                    _TypeFields.Add("SendData", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM_SD, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "SendData", string.Empty, null));
                    _TypeFields.Add("RecvData", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "RecvData", "(None)\n", null));
                    // The key "FRSH Format" contains a space. Its id, IID_RECV_TYPE, is also used
                    // by the edit box's LastSource.
                    _TypeFields.Add("FRSH Format", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_RECV_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "FRSH Format", "1", "Yes\nNo\n"));
                    _TypeFields.Add("RecvFRSH", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM_RD, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "RecvFRSH", string.Empty, null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_GET_REC_ACTION:
                    // GoToRecord is the only entry of this type that SetProperty converts. The
                    // Table entry is ITT_DB, which is not an omitted reference kind, so it is
                    // written even when unchanged.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "10", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oGetRec1", null));
                    _TypeFields.Add("Table", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DB, "Table", "(None)\n", null));
                    // GoToRecord is stored as an index into this list.
                    _TypeFields.Add(DIS_GOTORECORD, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_REC_MOVE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, DIS_GOTORECORD, "0", "First\nNext\nPrevious\nLast\nQuery\nQuery To List\n"));
                    _TypeFields.Add(DIS_PARAMETERS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PARAMETERS, string.Empty, null));
                    // Query is ITT_ACTION, so the top-level layout always writes it, even when
                    // empty.
                    _TypeFields.Add("Query", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM_SQL, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Query", string.Empty, null));
                    _TypeFields.Add("RecCount", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COUNT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "RecCount", "(None)\n", null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_DEL_REC_ACTION:
                    // The delete, edit and add record actions share Table, OnOK, OnError and
                    // Comments. Only the delete case lacks a Parameters entry, so
                    // this["Parameters"] throws for it.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "11", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oDelRec1", null));
                    _TypeFields.Add("Table", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DB, "Table", "(None)\n", null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_EDIT_REC_ACTION:
                    // The edit record action has the same entries as the add record action. Only
                    // the Type and Name texts differ.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "12", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oEditRec1", null));
                    _TypeFields.Add("Table", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DB, "Table", "(None)\n", null));
                    _TypeFields.Add(DIS_PARAMETERS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PARAMETERS, string.Empty, null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_ADD_REC_ACTION:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "13", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oAddRec1", null));
                    _TypeFields.Add("Table", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DB, "Table", "(None)\n", null));
                    _TypeFields.Add(DIS_PARAMETERS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PARAMETERS, string.Empty, null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_COMBO_BOX:
                    // The combo box has Width but no Height entry, so this["Height"] throws for
                    // it.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "15", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "bComboBox1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_COMBO_W, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    // Sorted carries IID_DATA_TYPE and is stored as given. Only the types listed
                    // in SetProperty convert choice text.
                    _TypeFields.Add("Sorted", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Sorted", "1", "No\nYes\n"));
                    // Data here is ITT_LIST_DATA, which is not an omitted reference kind, so it is
                    // always written.
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LIST_DATA, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_LIST_DATA, "Data", string.Empty, null));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add("GoOnChangeData", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_GO_ON_CHANGE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "GoOnChangeData", "0", "(None)\n"));
                    _TypeFields.Add("TabStop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABSTOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TabStop", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_LIST_BOX:
                    // The list box, unlike the combo box, has a Height entry, given the DIS_LIST_H
                    // text.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "16", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "bListBox1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_LIST_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_LIST_H, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    _TypeFields.Add("Sorted", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Sorted", "1", "No\nYes\n"));
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LIST_DATA, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_LIST_DATA, "Data", string.Empty, null));
                    // OnDoubleClick reuses IID_ON_PRESS, the id of a button's OnPress. As a jump
                    // reference it is omitted while it equals its default.
                    _TypeFields.Add("OnDoubleClick", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_PRESS, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnDoubleClick", "0", "(None)\n"));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add("TabStop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABSTOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TabStop", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_CHECK_BOX:
                    // The Type text here is DIS_CHECK_H, "17", rather than a literal. Editing that
                    // height constant also changes the check box's Type value.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, DIS_CHECK_H, null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "bCheckBox1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_CHECK_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_CHECK_H, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    // The check box keeps its label under "Check" (IID_TEXT) and its state under
                    // "Checked" (IID_DATA). The two keys differ by only two letters, so lookups
                    // must be exact.
                    _TypeFields.Add("Check", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TEXT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Check", "Check", null));
                    _TypeFields.Add("BkColor", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BkColor", "16", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta\nStandard"));
                    _TypeFields.Add("Font", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FONT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Font", string.Empty, null));
                    _TypeFields.Add("UseDefaultFont", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_USE_DEFAULT_FONT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "UseDefaultFont", "0", "Yes\nNo\n"));
                    // Checked is a No/Yes choice with no SetProperty conversion, so a caller's
                    // "Yes" is stored as the text "Yes".
                    _TypeFields.Add("Checked", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Checked", "0", "No\nYes\n"));
                    _TypeFields.Add("GoOnChangeData", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_GO_ON_CHANGE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "GoOnChangeData", "0", "(None)\n"));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add("TabStop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABSTOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TabStop", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_BITMAP:
                    // A bitmap has a position but no Width or Height entries.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "18", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "bBitmap1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    // File is a plain string entry and is always written in full.
                    _TypeFields.Add("File", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, "File", string.Empty, null));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_DB:
                    // The database table's Table entry is a plain editable string. The record
                    // actions' Table entries are instead ITT_DB choices.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "20", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "dTable1", null));
                    _TypeFields.Add("Provider", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PROVIDER, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Provider", string.Empty, null));
                    _TypeFields.Add("Table", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Table", "DBTABLE", null));
                    _TypeFields.Add(DIS_PARAMETERS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PARAMETERS, string.Empty, null));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_FRAME_RECT:
                    // Width and Height reuse the combo box width and list box height constants,
                    // "84" and "70".
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "21", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "rFrameRect1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_COMBO_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_LIST_H, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    // Thickness is a number entry that SetProperty never converts.
                    _TypeFields.Add("Thickness", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_THIKNESS, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Thickness", "1", null));
                    _TypeFields.Add("Color", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Color", "0", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_MSG_ACTION:
                    // Message and BoxTitle are ITT_OPERAND entries, so each is left out of the
                    // top-level text until it is changed.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "23", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "mMessage1", null));
                    _TypeFields.Add("Message", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Message", "(None)\n", null));
                    _TypeFields.Add("BoxTitle", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TEXT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "BoxTitle", "(None)\n", null));
                    _TypeFields.Add("BoxIcon", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PICTURE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BoxIcon", "2", "Error\nQuestion\nWarning\nInformation"));
                    // The "\\" is an escaped backslash, so the second choice reads Yes\No as a
                    // single entry. The list separator is the newline, not the backslash.
                    _TypeFields.Add("BoxType", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BoxType", "0", "OK\nYes\\No\n"));
                    // The key is "OnOK(Yes)", brackets included, unlike the plain "OnOK" of other
                    // actions.
                    _TypeFields.Add("OnOK(Yes)", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK(Yes)", "0", "(None)\n"));
                    _TypeFields.Add("OnNo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnNo", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_TIMER:
                    // Timeout(sec) and Run both carry IID_DATA and are ITT_OPERAND entries, so
                    // each is omitted while it equals its default.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "28", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "tTimer1", null));
                    _TypeFields.Add("Timeout(sec)", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Timeout(sec)", "(None)\n", null));
                    _TypeFields.Add("Run", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Run", "(None)\n", null));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_PORT:
                    // The port item's Configuration is given a different starting text from the
                    // port configuration sub-action's, so each case must be edited on its own.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "37", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oPort1", null));
                    // Port Type carries IID_TYPE. In the top-level layout it is written like any
                    // entry. In the sub-action layout, the same entry in IT_SUB_ACTION_PORT_CONFIG
                    // would be dropped by the id filter.
                    _TypeFields.Add("Port Type", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Port Type", "1", "COM\nTCP/IP\nFile\n"));
                    _TypeFields.Add("Configuration", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMAND, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, "Configuration", "NET,0.0.0.0,1000", null));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_EXPORT_TABLE_ACTION:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "29", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oExportTable1", null));
                    _TypeFields.Add("DBTable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DB, "DBTable", "(None)\n", null));
                    _TypeFields.Add("DelimiterChar", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DELIMITER, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "DelimiterChar", string.Empty, null));
                    _TypeFields.Add("TransparencyChar", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TAMPLATE, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "TransparencyChar", string.Empty, null));
                    // TextFileDir here is a free-text choice (PLI_CBOX_FREE) of kind
                    // ITT_OPERAND_WAS_STRING, which is not an omitted kind, so it is always
                    // written. The escapes give three characters: a quote, a backslash and a
                    // quote. The import action's TextFileDir is a plain string holding one
                    // backslash.
                    _TypeFields.Add("TextFileDir", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DIR, MIRAFENItemPlis.PLI_CBOX_FREE, MIRAFENItemPropTypes.ITT_OPERAND_WAS_STRING, "TextFileDir", "\"\\\"", null));
                    _TypeFields.Add("TextFileName", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PROVIDER, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "TextFileName", "(None)\n", null));
                    _TypeFields.Add("TextTable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM_TEXT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "TextTable", string.Empty, null));
                    // DeleteTextFileFirst, like the other No/Yes choices outside SetProperty's
                    // list, is stored as the caller passes it.
                    _TypeFields.Add("DeleteTextFileFirst", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CLEAR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "DeleteTextFileFirst", "1", "No\nYes\n"));
                    _TypeFields.Add("TablesLink", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "TablesLink", string.Empty, null));
                    _TypeFields.Add("Query", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM_SQL, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Query", string.Empty, null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_IMPORT_TABLE_ACTION:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "30", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "oImportTable1", null));
                    _TypeFields.Add("DBTable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_DB, "DBTable", "(None)\n", null));
                    _TypeFields.Add("DelimiterChar", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DELIMITER, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "DelimiterChar", string.Empty, null));
                    _TypeFields.Add("TransparencyChar", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TAMPLATE, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "TransparencyChar", string.Empty, null));
                    // Unlike the export action, the import action's TextFileDir is an editable
                    // ITT_STRING, so it is written as plain text.
                    _TypeFields.Add("TextFileDir", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DIR, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "TextFileDir", "\\", null));
                    _TypeFields.Add("TextFileName", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PROVIDER, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "TextFileName", "(None)\n", null));
                    // DeleteTextFileOnOK reuses IID_CLEAR_ON_ENTER, and ClearDBTable uses
                    // IID_CLEAR. Neither id drives any conversion.
                    _TypeFields.Add("DeleteTextFileOnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CLEAR_ON_ENTER, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "DeleteTextFileOnOK", "0", "No\nYes\n"));
                    _TypeFields.Add("ClearDBTable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CLEAR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "ClearDBTable", "0", "No\nYes\n"));
                    // SucPath and ErrPath reuse the coordinate ids IID_ORIGINX and IID_ORIGINY but
                    // hold plain strings.
                    _TypeFields.Add("SucPath", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "SucPath", string.Empty, null));
                    _TypeFields.Add("ErrPath", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "ErrPath", string.Empty, null));
                    _TypeFields.Add("TextTable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM_TEXT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "TextTable", string.Empty, null));
                    _TypeFields.Add("TablesLink", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "TablesLink", string.Empty, null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    _TypeFields.Add("OnError", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_ERROR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnError", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_RADIO_BTN:
                    // The radio button's Width and Height come from DIS_COMBO_W and DIS_CHECK_H,
                    // "84" and "17".
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "33", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "bRadioBtn1", null));
                    _TypeFields.Add("OriginX", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINX, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginX", "0", null));
                    _TypeFields.Add("OriginY", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ORIGINY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "OriginY", "0", null));
                    _TypeFields.Add("Width", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_WIDTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Width", DIS_COMBO_W, null));
                    _TypeFields.Add("Height", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_HEIGHT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Height", DIS_CHECK_H, null));
                    _TypeFields.Add("LockCoordinate", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FIXED_COORDINATE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "LockCoordinate", "0", "False\nTrue\n"));
                    _TypeFields.Add("Caption", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TEXT, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Caption", "RadioBtn", null));
                    _TypeFields.Add("BkColor", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COLOR, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "BkColor", "16", "Black\nWhite\nDarkGray\nGray\nRed\nDarkRed\nYellow\nDarkYellow\nGreen\nDarkGreen\nCyan\nDarkCyan\nBlue\nDarkBlue\nMagneta\nDarkMagneta\nStandard"));
                    _TypeFields.Add("Font", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FONT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Font", string.Empty, null));
                    _TypeFields.Add("UseDefaultFont", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_USE_DEFAULT_FONT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "UseDefaultFont", "0", "Yes\nNo\n"));
                    // Here Checked uses IID_CHECK, while the check box's Checked uses IID_DATA.
                    // Code that matches by id must tell the two apart.
                    _TypeFields.Add("Checked", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_CHECK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Checked", "0", "No\nYes\n"));
                    // GroupID is a number entry with IID_DATA and is stored as passed.
                    _TypeFields.Add("GroupID", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "GroupID", "1", null));
                    _TypeFields.Add("GoOnChangeData", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_GO_ON_CHANGE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "GoOnChangeData", "0", "(None)\n"));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    _TypeFields.Add("TabStop", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TABSTOP, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TabStop", "1", "False\nTrue\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_FOLDER:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "35", null));
                    // ParentFor and Parent are filled in from the child list and the parent at
                    // write time.
                    _TypeFields.Add(DIS_PARENT_FOR, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_PARENT_FOR, string.Empty, null));
                    _TypeFields.Add(DIS_PARENT, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ACTIVE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_PARENT, string.Empty, null));
                    // A folder's Name entry is given "Folder" with no trailing number, unlike the
                    // other kinds.
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "Folder", null));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_FILL_LABEL:
                    // The fill label's Label and Printer are parameter strings, and Data links is
                    // ITT_ACTION. All three are written even when empty.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "36", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "lFillLabel1", null));
                    _TypeFields.Add("Label", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LABEL, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, "Label", string.Empty, null));
                    _TypeFields.Add("Printer", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PRINTER, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, "Printer", string.Empty, null));
                    _TypeFields.Add("Data links", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_DATA, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, "Data links", string.Empty, null));
                    // Quantity is ITT_NUMBER but is given "(None)\n". As a number kind it is
                    // written even when unchanged.
                    _TypeFields.Add("Quantity", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_QUANTITY, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Quantity", "(None)\n", null));
                    _TypeFields.Add("OnOK", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ON_OK, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "OnOK", "0", "(None)\n"));
                    // Port is ITT_PORT and so is always written in the top-level layout.
                    _TypeFields.Add("Port", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PORT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_PORT, "Port", "0", "(None)\n"));
                    _TypeFields.Add(DIS_COMMENTS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMENT, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, DIS_COMMENTS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN:
                    // This is a sub-action, so its properties after Type and Name are written as
                    // one space-separated line in this Add order.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "50", null));
                    // Sub-action names are given empty texts. The sub-action layout skips every
                    // IID_NAME entry, so the name never reaches the written line.
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("Operand1", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand1", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_PLUS:
                    // In the sub-action layout the remaining values follow in Add order: AssignTo,
                    // Operand1, Operand2. With Type 51 and values r, a and b, the line reads "51 r
                    // a b", with no trailing space because Operand2 is the final entry.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "51", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("Operand1", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND1, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand1", "(None)\n", null));
                    _TypeFields.Add("Operand2", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND2, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand2", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_LEFT:
                    // In the sub-action layout, with Type 53, AssignTo s, String t and Length 3,
                    // the written line is "53 s t 3".
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "53", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("String", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "String", "(None)\n", null));
                    _TypeFields.Add("Length", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LENGTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Length", "1", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_MID:
                    // MID puts Start before Length, so its written order is AssignTo, String,
                    // Start, Length.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "55", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("String", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "String", "(None)\n", null));
                    _TypeFields.Add("Start", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_START, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Start", "1", null));
                    _TypeFields.Add("Length", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LENGTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Length", "1", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_IF:
                    // IF, ELSE_IF and WHILE share these three entries. SetProperty converts
                    // Expression for all three, so the stored index, not the operator text, sits
                    // between the two operands in the line.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "56", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Operand1", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND1, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand1", "(None)\n", null));
                    // Choice order matters here, because SetProperty stores the index of the
                    // chosen operator.
                    _TypeFields.Add(DIS_EXPRESSION, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_EXPRESSION, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, DIS_EXPRESSION, "0", "=\n<>\n>\n<\n>=\n<=\n"));
                    _TypeFields.Add("Operand2", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND2, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand2", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_IF_NUMBER:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "57", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    // The key "Number" names a property entry. this["Number"] reaches that entry,
                    // while the item's Number member is a separate field.
                    _TypeFields.Add("Number", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Number", "(None)\n", null));
                    _TypeFields.Add("Min", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_START, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Min", "0", null));
                    _TypeFields.Add("Max", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_LENGTH, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_NUMBER, "Max", "1", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_IF_TEMPLATE:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "58", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    // Template carries IID_START, the id MID uses for Start. Lookups use the key
                    // "Template", so the shared id does not affect them.
                    _TypeFields.Add("String", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "String", "(None)\n", null));
                    _TypeFields.Add("Template", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_START, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Template", string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "59", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Operand1", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND1, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand1", "(None)\n", null));
                    _TypeFields.Add(DIS_EXPRESSION, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_EXPRESSION, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, DIS_EXPRESSION, "0", "=\n<>\n>\n<\n>=\n<=\n"));
                    _TypeFields.Add("Operand2", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND2, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand2", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_ELSE:
                    // ELSE has only Type and Name, and the sub-action layout skips both. With Type
                    // 60 the line is the Type value and one space, "60 ".
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "60", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_END_IF:
                    // END_IF, like ELSE and END_WHILE, writes only its Type value and a trailing
                    // space in the sub-action layout.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "61", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_GOTO:
                    // GoTo is ITT_GOTO, but the sub-action layout has no omission rule, so its
                    // value is written even when it equals the default.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "62", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("GoTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_GO_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_GOTO, "GoTo", "0", "(None)\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_RESET:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "63", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    // Operand here is ITT_LIST. The sub-action layout writes it without checking
                    // its kind.
                    _TypeFields.Add("Operand", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_LIST, "Operand", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_EN_DIS:
                    // The Enable choice is False or True, with no SetProperty conversion, so it is
                    // written exactly as stored.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "66", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Operand", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_ENABLE_DISABLE, "Operand", "(None)\n", null));
                    _TypeFields.Add("Enable", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Enable", "1", "False\nTrue\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_START_STOP_TIMER:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "69", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Operand", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_ENABLE_DISABLE, "Operand", "(None)\n", null));
                    // Operation reuses IID_ENABLED with the choices Stop and Start. It has no
                    // conversion, so the stored value is written as passed.
                    _TypeFields.Add("Operation", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ENABLED, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Operation", "1", "Stop\nStart\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_LEN:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "73", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("Operand", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_TRIM:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "74", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("Operand", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand", "(None)\n", null));
                    // TrimType carries IID_TYPE, and the sub-action layout drops every IID_TYPE
                    // entry, so TrimType is not written. It is also the last entry, so Operand
                    // still gets its separator: with Type 74 and values x and y, the line is "74 x
                    // y " with a trailing space.
                    _TypeFields.Add("TrimType", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "TrimType", "0", "Right\nLeft\nBoth\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_OPERATION:
                    // In the sub-action layout, the written order is AssignTo, Operand1, the
                    // Operator index, then Operand2.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "78", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("Operand1", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND1, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand1", "(None)\n", null));
                    // Operator is stored as an index into this list.
                    _TypeFields.Add(DIS_OPERATOR, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_EXPRESSION, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, DIS_OPERATOR, "0", "+\n-\n*\n\\"));
                    _TypeFields.Add("Operand2", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND2, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand2", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_ACTION:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "80", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    // ACTION and IF_ACTION each hold one ITT_RUN_ACTION entry, written as stored.
                    _TypeFields.Add("Action", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_RUN_ACTION, "Action", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_IF_ACTION:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "81", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Action", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_RUN_ACTION, "Action", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_WRITE_FILE:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "83", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("FilePath", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "FilePath", "(None)\n", null));
                    // DeleteFileFirst and DataType both carry IID_TYPE, so the sub-action layout
                    // leaves them out. With Type 83 and values p and d, the line is "83 p d " with
                    // a trailing space. Data gets a separator because the final entry is DataType,
                    // not Data.
                    _TypeFields.Add("DeleteFileFirst", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "DeleteFileFirst", "0", "No\nYes\n"));
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Data", "(None)\n", null));
                    _TypeFields.Add("DataType", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "DataType", "0", "String\nBinary\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_FORMAT_STRING:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "84", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("String", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "String", "(None)\n", null));
                    // FormatType carries IID_TYPE and is left out of the sub-action line. String
                    // and Parameters remain, so the values s and q give "84 s q".
                    _TypeFields.Add("FormatType", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "FormatType", "0", "Extract\nConcatenate\n"));
                    _TypeFields.Add(DIS_PARAMETERS, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PARAM, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_ACTION, DIS_PARAMETERS, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_SH_HIDE:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "86", null));
                    // SH_HIDE gives its Name entry "Operand", but the sub-action layout never
                    // writes the Name entry.
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, "Operand", null));
                    _TypeFields.Add("Operand", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_SHOW_HIDE, "Operand", "(None)\n", null));
                    _TypeFields.Add("Visible", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_VISIBLE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Visible", "1", "False\nTrue\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_WHILE:
                    // WHILE has the same entries as IF and gets the same Expression conversion in
                    // SetProperty.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "88", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Operand1", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND1, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand1", "(None)\n", null));
                    _TypeFields.Add(DIS_EXPRESSION, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_EXPRESSION, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, DIS_EXPRESSION, "0", "=\n<>\n>\n<\n>=\n<=\n"));
                    _TypeFields.Add("Operand2", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND2, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Operand2", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_END_WHILE:
                    // END_WHILE writes only its Type value and a trailing space in the sub-action
                    // layout.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "89", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_PORT_CONFIG:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "90", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Port", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PORT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_PORT, "Port", "0", "(None)\n"));
                    // Port Type carries IID_TYPE, so the sub-action layout omits it. The line
                    // holds Port and Configuration, as in "90 p c".
                    _TypeFields.Add("Port Type", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NUMBER, "Port Type", "1", "COM\nTCP/IP\nFile\n"));
                    _TypeFields.Add("Configuration", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_COMMAND, MIRAFENItemPlis.PLI_PARAM, MIRAFENItemPropTypes.ITT_STRING, "Configuration", "NET,0.0.0.0,9100", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_CONFIG_PORT_DLG:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "91", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Port", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PORT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_PORT, "Port", "0", "(None)\n"));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_FORMULA:
                    // FORMULA's Namespace is ITT_NAMESPACE. In the sub-action layout it is written
                    // whatever its value, because that layout applies no omission rule.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "92", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("AssignTo", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_ASSIGN_TO, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "AssignTo", "(None)\n", null));
                    _TypeFields.Add("Formula", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_FORMULA, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, "Formula", string.Empty, null));
                    // The FORMULA case has four entries, so the sub-action line holds AssignTo,
                    // Formula and Namespace after the Type value.
                    _TypeFields.Add("Namespace", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAMESPACE, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_NAMESPACE, "Namespace", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_GET_PORT:
                    // GET_PORT and SET_PORT have identical entries. Only the Type value tells
                    // their lines apart.
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "95", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Port", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PORT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_PORT, "Port", "0", "(None)\n"));
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Data", "(None)\n", null));
                    break;
                case MIRAFENItemTypes.IT_SUB_ACTION_SET_PORT:
                    _TypeFields.Add(DIS_TYPE, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_TYPE, MIRAFENItemPlis.PLI_STATIC, MIRAFENItemPropTypes.ITT_STRING, DIS_TYPE, "96", null));
                    _TypeFields.Add(DIS_NAME, new OBRENEXItemProp(MIRAFENPropNameTypes.IID_NAME, MIRAFENItemPlis.PLI_EDIT, MIRAFENItemPropTypes.ITT_STRING, DIS_NAME, string.Empty, null));
                    _TypeFields.Add("Port", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_PORT, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_PORT, "Port", "0", "(None)\n"));
                    _TypeFields.Add("Data", new OBRENEXItemProp(MIRAFENPropNameTypes.IID_OPERAND, MIRAFENItemPlis.PLI_CBOX, MIRAFENItemPropTypes.ITT_OPERAND, "Data", "(None)\n", null));
                    break;

                // These kinds, and any enum value not listed above, get an empty map. Every
                // property access on them throws. The top-level layout returns an empty string,
                // and the sub-action layout throws from GetProperty(DIS_TYPE).
                case MIRAFENItemTypes.IT_EMPTY:
                case MIRAFENItemTypes.IT_SCREENS:
                case MIRAFENItemTypes.IT_SQL_ACTION:
                case MIRAFENItemTypes.IT_BITMAP_BTN:
                case MIRAFENItemTypes.IT_COPY_TABLE_ACTION:
                case MIRAFENItemTypes.IT_DRAWING:
                case MIRAFENItemTypes.IT_FTP_ACTION:
                case MIRAFENItemTypes.IT_RAS_ACTION:
                case MIRAFENItemTypes.IT_TIMERS:
                case MIRAFENItemTypes.IT_HTTP_ACTION:
                case MIRAFENItemTypes.IT_BITMAP_CHECK_BOX:
                case MIRAFENItemTypes.IT_CALENDAR:
                case MIRAFENItemTypes.IT_PORTS:
                case MIRAFENItemTypes.IT_SUB_ACTION_MINUS:
                case MIRAFENItemTypes.IT_SUB_ACTION_RIGHT:
                case MIRAFENItemTypes.IT_SUB_ACTION_CONFIGURE:
                case MIRAFENItemTypes.IT_SUB_ACTION_EXT_FUNC:
                case MIRAFENItemTypes.IT_SUB_ACTION_CLEAR:
                case MIRAFENItemTypes.IT_SUB_ACTION_SAVE:
                case MIRAFENItemTypes.IT_SUB_ACTION_DELETE_FILES:
                case MIRAFENItemTypes.IT_SUB_ACTION_SET_TIME:
                case MIRAFENItemTypes.IT_SUB_ACTION_IF_FILES_EXIST:
                case MIRAFENItemTypes.IT_SUB_ACTION_CASE:
                case MIRAFENItemTypes.IT_SUB_ACTION_IF_INSTRING:
                case MIRAFENItemTypes.IT_SUB_ACTION_COPY_FILES:
                case MIRAFENItemTypes.IT_SUB_ACTION_PLAY_SOUND:
                case MIRAFENItemTypes.IT_SUB_ACTION_READ_FILE:
                case MIRAFENItemTypes.IT_SUB_ACTION_FILE_ATTRIBUTES:
                case MIRAFENItemTypes.IT_SUB_ACTION_PING:
                case MIRAFENItemTypes.IT_SUB_ACTION_UPDATE:
                case MIRAFENItemTypes.IT_SUB_ACTION_WRITE_PORT:
                default:
                    break;
            }
        }

        /// <summary>
        /// Creating an item with a parent also appends it to the parent's child list. Creation
        /// order therefore becomes the written order of children. A null parent leaves the item
        /// unattached.
        /// </summary>
        public OBRENEXItem(MIRAFENItemTypes TypeItem, OBRENEXItem ParentItem)
            : this(TypeItem)
        {
            // A null parent skips both steps, so _Parent stays null and Parent returns null.
            if (ParentItem != null)
            {
                _Parent = ParentItem;
                // The parent is recorded before the child joins the parent's list. Nothing shown
                // removes an item from a list, so an item's place among its siblings is fixed when
                // it is created.
                _Parent.AddChildItem(this);
            }
        }

        /// <summary>
        /// Called from the two-argument constructor. It does not check for duplicates, so the same
        /// child added twice would be listed twice.
        /// </summary>
        protected void AddChildItem(OBRENEXItem childItem)
        {
            _ChildList.Add(childItem);
        }

        /// <summary>
        /// Writes the item in the project's text format. The layout depends on the item type's
        /// number. Below IT_SUB_ACTION_ASSIGN, each shown property goes on its own line ending in
        /// CRLF. From there upward, the whole item is one space-separated line that starts with its
        /// Type value.
        /// </summary>
        public override string ToString()
        {
            // Text is built by repeated concatenation. Each += makes a new string, so the cost
            // grows with the item and its nested sub-actions.
            string result = string.Empty;
            bool first;
            bool show;
            int fieldCnt;
            int lastField;

            // This threshold splits top-level items from sub-actions. Changing an item type's
            // number can move it between the two layouts.
            if (TypeItem < MIRAFENItemTypes.IT_SUB_ACTION_ASSIGN)
            {
                // Output follows the dictionary's enumeration order. For this add-only map that is
                // the order of the Add calls in the constructor, so reordering those calls changes
                // the file layout.
                foreach (OBRENEXItemProp fieldsProp in _TypeFields.Values)
                {
                    // show is reset to true for each entry. Only the reference branch can clear
                    // it, which decides whether this entry gets its CRLF.
                    show = true;
                    // Only the four reference kinds below can be omitted. Every other kind,
                    // ITT_ACTION included, is written through the entry's own ToString.
                    switch (fieldsProp.PropType)
                    {
                        // Value.Equals is object equality, so a value whose type differs from the
                        // default's, such as an int against a string, counts as changed and is
                        // written. Value must not be null here, or the call throws
                        // NullReferenceException.
                        case MIRAFENItemPropTypes.ITT_GOTO:
                        case MIRAFENItemPropTypes.ITT_OPERAND:
                        case MIRAFENItemPropTypes.ITT_DRAWING:
                        case MIRAFENItemPropTypes.ITT_NAMESPACE:
                            {
                                // A link or operand that still holds its default value is left out
                                // entirely, including its line break. Only changed references
                                // reach the file.
                                if (fieldsProp.Value.Equals(fieldsProp.DefaultValue))
                                {
                                    show = false;
                                    break;
                                }
                                else
                                {
                                    result += fieldsProp.ToString();
                                    show = true;
                                    break;
                                }
                            }
                        // ITT_ACTION entries are always written, exactly as in the default branch.
                        // The separate case makes no difference to the output.
                        case MIRAFENItemPropTypes.ITT_ACTION:
                            {
                                result += fieldsProp.ToString();
                                show = true;
                                break;
                            }
                        default:
                            {
                                result += fieldsProp.ToString();
                                show = true;
                                break;
                            }
                    }
                    // Some properties have generated text appended after their own text: child
                    // lists, the parent reference, or nested sub-actions.
                    switch (_TypeItem)
                    {
                        case MIRAFENItemTypes.IT_SCREEN:
                            // A screen lists its children by Number, comma separated, with no
                            // trailing comma. Numbers must be assigned before writing, or every
                            // child writes its current Number.
                            if (fieldsProp.Name.Equals(DIS_CHILDREN_PROP))
                            {
                                // first suppresses the comma before the first Number. Children
                                // numbered 4, 7 and 9 give "4,7,9", and a screen with no children
                                // adds nothing after the property text.
                                first = true;
                                foreach (OBRENEXItem tmpItem in _ChildList)
                                {
                                    if (first)
                                    {
                                        first = false;
                                    }
                                    else
                                    {
                                        result += ",";
                                    }
                                    // Concatenating an int appends its decimal text.
                                    result += tmpItem.Number;
                                }
                                break;
                            }
                            break;
                        case MIRAFENItemTypes.IT_FOLDER:
                            // A folder writes its children's Numbers under ParentFor and its own
                            // parent's Number under Parent.
                            if (fieldsProp.Name.Equals(DIS_PARENT_FOR))
                            {
                                // Same joining as for a screen: the children's Numbers, comma
                                // separated, in creation order.
                                first = true;
                                foreach (OBRENEXItem tmpItem in _ChildList)
                                {
                                    if (first)
                                    {
                                        first = false;
                                    }
                                    else
                                    {
                                        result += ",";
                                    }
                                    result += tmpItem.Number;
                                }
                                break;
                            }
                            if (fieldsProp.Name.Equals(DIS_PARENT))
                            {
                                // A folder without a parent writes nothing after the Parent
                                // property text.
                                if (_Parent != null)
                                {
                                    // The parent's Number is written as decimal text. If the
                                    // parent was never numbered, this writes 0.
                                    result += _Parent.Number;
                                    break;
                                }
                            }
                            break;
                        case MIRAFENItemTypes.IT_OPER_ACTION:
                            // An operation action embeds each child sub-action's one-line text in
                            // creation order, separated by single spaces.
                            if (fieldsProp.Name.Equals(DIS_PARAMETERS))
                            {
                                // Children are joined by one space. Children writing "50 a b" and
                                // "60 " give "50 a b 60 " after the Parameters text.
                                first = true;
                                foreach (OBRENEXItem tmpItem in _ChildList)
                                {
                                    if (first)
                                    {
                                        first = false;
                                    }
                                    else
                                    {
                                        result += " ";
                                    }
                                    // This calls the child's own ToString, so the layout depends
                                    // on the child's type. A child below the sub-action threshold
                                    // would bring its CRLF-separated lines into this text.
                                    result += tmpItem.ToString();
                                }
                                break;
                            }
                            break;
                    }

                    // Skipped references must not leave blank lines, so the line break is tied to
                    // show.
                    if (show)
                    {
                        // Every written top-level entry ends with CRLF, including the last, so a
                        // non-empty result ends with a line break.
                        result += "\r\n";
                    }
                }
            }
            else
            {
                // The sub-action line starts with the Type value. Type and Name are not repeated
                // in the fields that follow.
                result += GetProperty(DIS_TYPE) + " ";
                // fieldCnt counts every entry, written or skipped, so it can be compared with
                // lastField, the index of the final entry.
                fieldCnt = 0;
                // Count includes the Type and Name entries, so lastField is the position of the
                // final map entry, not of the final written value.
                lastField = _TypeFields.Count - 1;
                foreach (OBRENEXItemProp fieldsProp in _TypeFields.Values)
                {
                    if (!fieldsProp.PropNameType.Equals(MIRAFENPropNameTypes.IID_TYPE) &&
                        !fieldsProp.PropNameType.Equals(MIRAFENPropNameTypes.IID_NAME))
                    {
                        // The stored value is appended as is. A converted choice appears as its
                        // index number, and a null value appends nothing.
                        result += fieldsProp.Value;
                        // No separator is written after the dictionary's final entry. Counting
                        // runs over all entries, including the skipped Type and Name.
                        if (fieldCnt != lastField)
                        {
                            result += " ";
                        }
                    }
                    // Incremented outside the if, so skipped Type, Name and other IID_TYPE entries
                    // still advance the count.
                    fieldCnt++;
                }
            }
            // Neither layout adds a trailing CRLF beyond the per-entry breaks. A sub-action line
            // has no line break at all.
            return result;
        }

        /// <summary>
        /// Stores a value under the named property. An unknown name throws
        /// OBRENEXItemPropertyNotFoundException. Some properties are converted before they are
        /// stored.
        /// </summary>
        public void SetProperty(string propertyName, object propertyValue)
        {
            OBRENEXItemProp itemProp;
            // Dictionary.TryGetValue throws ArgumentNullException for a null propertyName before
            // the not-found check is reached. The itemProp null test turns a stored null entry
            // into the same not-found exception.
            if (!this._TypeFields.TryGetValue(propertyName, out itemProp) || itemProp == null)
            {
                throw new OBRENEXItemPropertyNotFoundException(string.Format("Property with name {0} not found", propertyName), propertyName);
            }

            // Properties that are picked from a choice list are stored as the index of the choice,
            // not its text.
            switch (_TypeItem)
            {
                // Conversions are chosen by item type first, then by key or id. A given value is
                // always taken as choice text, so passing back an index read through GetProperty
                // looks up the text of that number, not the index itself.
                case MIRAFENItemTypes.IT_PROJECT:
                    {
                        // The project case matches by id rather than key. In a project map,
                        // Password is the only IID_PASSWORD entry and ConnectWith the only
                        // IID_CONN entry.
                        if (itemProp.PropNameType.Equals(MIRAFENPropNameTypes.IID_PASSWORD))
                        {
                            // The project password is stored encoded. The value must be a boxed
                            // int, or the cast throws InvalidCastException.
                            propertyValue = CodePassword((int)propertyValue);
                        }
                        else if (itemProp.PropNameType.Equals(MIRAFENPropNameTypes.IID_CONN))
                        {
                            // ConnectWith is stored as the position of the chosen text in its
                            // choice list.
                            propertyValue = itemProp.GetVariantIndex(propertyValue.ToString());
                        }
                        break;
                    }
                // The three comparison types share one branch because they share the Expression
                // key and choice list.
                case MIRAFENItemTypes.IT_SUB_ACTION_IF:
                case MIRAFENItemTypes.IT_SUB_ACTION_ELSE_IF:
                case MIRAFENItemTypes.IT_SUB_ACTION_WHILE:
                    {
                        // The comparison operator is stored by its position in
                        // "=\n<>\n>\n<\n>=\n<=".
                        if (propertyName.Equals(DIS_EXPRESSION))
                        {
                            // A null value throws NullReferenceException at ToString. The lookup
                            // itself is done by OBRENEXItemProp.GetVariantIndex against the
                            // entry's own choice list.
                            propertyValue = itemProp.GetVariantIndex(propertyValue.ToString());
                        }
                        break;
                    }
                case MIRAFENItemTypes.IT_SUB_ACTION_OPERATION:
                    {
                        if (propertyName.Equals(DIS_OPERATOR))
                        {
                            // The four operator choices are +, -, * and a backslash, so "*" is the
                            // third entry.
                            propertyValue = itemProp.GetVariantIndex(propertyValue.ToString());
                        }
                        break;
                    }
                case MIRAFENItemTypes.IT_GET_REC_ACTION:
                    {
                        if (propertyName.Equals(DIS_GOTORECORD))
                        {
                            // GoToRecord is looked up in First, Next, Previous, Last, Query and
                            // Query To List, so "Last" is the fourth entry.
                            propertyValue = itemProp.GetVariantIndex(propertyValue.ToString());
                        }
                        break;
                    }

            }
            // Properties not handled by the cases above are stored as given, without conversion.
            itemProp.Value = propertyValue;
        }

        /// <summary>
        /// Returns the stored value, which may be an index rather than the displayed text. An
        /// unknown name throws the same exception as SetProperty.
        /// </summary>
        public object GetProperty(string propertyName)
        {
            OBRENEXItemProp itemProp;
            // Same lookup as SetProperty. A null name throws ArgumentNullException, and an unknown
            // name or a null entry throws OBRENEXItemPropertyNotFoundException.
            if (!this._TypeFields.TryGetValue(propertyName, out itemProp) || itemProp == null)
            {
                throw new OBRENEXItemPropertyNotFoundException(string.Format("Property with name {0} not found", propertyName), propertyName);
            }
            // Returns the stored object unchanged. That is an index for converted choices, the
            // encoded text for the project Password, and whatever was passed for everything else.
            return itemProp.Value;
        }
        
        /// <summary>
        /// Typed as the interface, so callers see the parent without this class's child list or
        /// property map. It is null for items created without a parent.
        /// </summary>
        public MIRAFEN.Interfaces.IIDEAMItem Parent
        {
            get
            {
                return _Parent;
            }  
        }

        /// <summary>
        /// Encodes each input character as two characters: its code plus NUM_SHIFT is split into a
        /// high and low base-16 digit, each digit is written as '0'-'9' or 'A'-'F', and CHAR_SHIFT
        /// is added. For 'A' (65): 67 gives 4 and 3, which become '4'+20 = 'H' and '3'+20 = 'G', so
        /// "A" becomes "HG". The output is always twice the input length. The size argument is not
        /// read.
        /// </summary>
        private string CodeString(string inputData, int size)
        {
            // Works on UTF-16 code units, so a character outside the Basic Multilingual Plane is
            // encoded as its two surrogate units, four output characters in all.
            string result = string.Empty;

            for (int i = 0; i < inputData.Length; i++)
            {
                // Codes of 254 and above give a sum of 256 or more. Then wyn is 16 or more, and
                // the high character falls beyond 'Z'. Only codes up to 253 keep both characters
                // within 'D' to 'M' or 'U' to 'Z'.
                int sum = inputData[i] + NUM_SHIFT;
                // For '0' (48), sum is 50, which gives wyn 3 and mod 2. These become '3'+20 = 'G'
                // and '2'+20 = 'F', so "0" encodes to "GF".
                int wyn = sum / 16;
                int mod = sum % 16;
                
                // High digit. Values 10 to 15 map from 'A' upward, so 14 becomes 'E'+20 = 'Y'.
                result += (char)(CHAR_SHIFT + (wyn < 10 ? wyn + '0' : wyn - 10 + 'A'));
                // Low digit, written the same way as the high digit.
                result += (char)(CHAR_SHIFT + (mod < 10 ? mod + '0' : mod - 10 + 'A'));
            }
            return result;
        }

        /// <summary>
        /// Builds the stored password text from three parts. The first is the encoded body length,
        /// written as a single character. The second is the encoded body. The third is the encoded
        /// decimal text of body length plus itemCount.
        /// </summary>
        private string CodePassword(int itemCount)
        {
            // itemCount is passed to CodeString as its size argument, which CodeString does not
            // read. itemCount therefore reaches the output only through the length-plus-count
            // tail.
            string nieUżywana = string.Empty;
            string kodowaHasło = CodeString(nieUżywana, itemCount);
            // Decimal length-plus-count text. With a 6-character body and itemCount 5 it is "11",
            // and each '1' (49) encodes to "GG", giving "GGGG".
            string dlaDlugosci = (kodowaHasło.Length+itemCount).ToString();
            // The result is assembled in three appends below, in a fixed order.
            string zwracanyString = string.Empty;
            // The length is stored as the character whose code equals it. For length 6, 6+2 = 8
            // has digits 0 and 8, so this part encodes to "DL".
            string pseudoHex = Convert.ToChar(kodowaHasło.Length).ToString();

            // The order of the parts is length, then body, then the length-plus-count tail. A
            // reader of the password text depends on this order.
            zwracanyString += CodeString(pseudoHex, 1);
            zwracanyString += kodowaHasło;
            // The tail is encoded one decimal digit at a time, two output characters per digit, so
            // a sum of 123 becomes six characters.
            zwracanyString += CodeString(dlaDlugosci, dlaDlugosci.Length);

            // The total length is two for the head, plus the body length, plus twice the number of
            // decimal digits in the tail.
            return zwracanyString;
        }
    }
}
