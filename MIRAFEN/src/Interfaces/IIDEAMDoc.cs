/*
 * Declares the document contract that OBRENEXDoc implements, along with the numeric enums shared
 * by items and their properties. A caller creates named items, optionally under a parent, then
 * looks them up by name or by position and asks for an item's link number. In OBRENEXDoc,
 * positions, links and counts cover only items whose type is below IT_SUB_ACTION_ASSIGN, so
 * sub-action items are stored but never reachable through these lookups. Every enum member carries
 * an explicit value, so the numbers stay the same if members are reordered.
 */
using System;

namespace MIRAFEN.Interfaces
{
  public interface IIDEAMDoc
  {
      /// <summary>
      /// Creates an item with no parent; OBRENEXDoc forwards to the three-argument overload with a
      /// null parent.
      /// </summary>
      IIDEAMItem CreateItem(MIRAFENItemTypes itemType, String name);
      /// <summary>
      /// In OBRENEXDoc the parent must be an OBRENEXItem or null because it is cast to that type,
      /// and the result is null when a non-sub-action item already holds the name.
      /// </summary>
      IIDEAMItem CreateItem(MIRAFENItemTypes itemType, String name, IIDEAMItem parent);
      /// <summary>
      /// Returns the first item with that name, or null; sub-action items are never returned.
      /// </summary>
      IIDEAMItem GetItem(String name);
      /// <summary>
      /// The index is zero-based over non-sub-action items in insertion order: with A (screen), B
      /// (sub-action) and C (button) added in that order, index 1 gives C. Any index out of range,
      /// including a negative one, gives null.
      /// </summary>
      IIDEAMItem GetItem(int index);
      /// <summary>
      /// Gives the same zero-based position that GetItem(int) accepts, or -1 when no non-sub-action
      /// item has that name.
      /// </summary>
      int GetItemLink(String name);
      /// <summary>
      /// OBRENEXDoc reads the Number stored at creation instead of searching, so the item passed in
      /// must be an OBRENEXItem.
      /// </summary>
      int GetItemLink(IIDEAMItem item);
      /// <summary>
      /// Counts only non-sub-action items, so the valid indexes for GetItem(int) run from 0 to this
      /// count minus one.
      /// </summary>
      int GetItemCount();      
  }
}

namespace MIRAFEN
{
      /// <summary>
      /// Each OBRENEXItemProp receives one of these values in its constructor and keeps it in a
      /// private field.
      /// </summary>
      public enum MIRAFENItemPlis
    {
        PLI_NOT_USED = 0,
        PLI_CBOX = 1,
        PLI_EDIT = 2,
        PLI_EDIT_PAS = 3,
        PLI_STATIC = 4,
        PLI_PARAM = 5,
        PLI_CBOX_SORTED = 6,
        PLI_CBOX_FREE = 7
    }

    /// <summary>
    /// OBRENEXItemProp exposes this value as PropType, next to its PropNameType.
    /// </summary>
    public enum MIRAFENItemPropTypes
    {
        ITT_NOT_USED = 0,
        ITT_NUMBER = 1,
        ITT_STRING = 2,
        ITT_GOTO = 3,
        ITT_ACTION = 4,
        ITT_OPERAND = 5,
        ITT_DB = 6,
        ITT_LIST_DATA = 7,
        ITT_LIST = 8,
        ITT_ENABLE_DISABLE = 9,
        ITT_DRAWING = 10,
        ITT_TIMER = 11,
        ITT_RUN_ACTION = 12,
        ITT_SHOW_HIDE = 13,
        ITT_PORT = 14,
        ITT_NAMESPACE = 15,
        ITT_OPERAND_WAS_STRING = 16
    }

    /// <summary>
    /// OBRENEXDoc splits items on this enum: types below IT_SUB_ACTION_ASSIGN are listed, counted
    /// and found by name, while types from it upward are only stored in the list.
    /// </summary>
    public enum MIRAFENItemTypes
    {
        IT_EMPTY = 0,
        IT_SCREEN = 1,
        IT_EDIT = 2,
        IT_STATIC = 3,
        IT_BUTTON = 4,
        IT_VARIABLE = 5,
        IT_PROJECT = 6,
        IT_SCREENS = 7,
        IT_OPER_ACTION = 8,
        IT_TRANS_ACTION = 9,
        IT_GET_REC_ACTION = 10,
        IT_DEL_REC_ACTION = 11,
        IT_EDIT_REC_ACTION = 12,
        IT_ADD_REC_ACTION = 13,
        IT_SQL_ACTION = 14,
        IT_COMBO_BOX = 15,
        IT_LIST_BOX = 16,
        IT_CHECK_BOX = 17,
        IT_BITMAP = 18,
        IT_BITMAP_BTN = 19,
        IT_DB = 20,
        IT_FRAME_RECT = 21,
        IT_COPY_TABLE_ACTION = 22,
        IT_MSG_ACTION = 23,
        IT_DRAWING = 24,
        IT_FTP_ACTION = 25,
        IT_RAS_ACTION = 26,
        IT_TIMERS = 27,
        IT_TIMER = 28,
        IT_EXPORT_TABLE_ACTION = 29,
        IT_IMPORT_TABLE_ACTION = 30,
        IT_HTTP_ACTION = 31,
        IT_BITMAP_CHECK_BOX = 32,
        IT_RADIO_BTN = 33,
        IT_CALENDAR = 34,
        IT_FOLDER = 35,
        IT_FILL_LABEL = 36,
        IT_PORT = 37,
        IT_PORTS = 38,

        /// <summary>
        /// This value is the cut-off that OBRENEXDoc compares item types against.
        /// </summary>
        IT_SUB_ACTION_ASSIGN = 39,
        /// <summary>
        /// Every member from here to the end is above the cut-off, so a new type added after
        /// IT_SUB_ACTION_SET_PORT stays hidden from OBRENEXDoc lookups, while one numbered below 39
        /// would become visible.
        /// </summary>
        IT_SUB_ACTION_PLUS = 40,
        IT_SUB_ACTION_MINUS = 41,
        IT_SUB_ACTION_LEFT = 42,
        IT_SUB_ACTION_RIGHT = 43,
        IT_SUB_ACTION_MID = 44,
        IT_SUB_ACTION_IF = 45,
        IT_SUB_ACTION_IF_NUMBER = 46,
        IT_SUB_ACTION_IF_TEMPLATE = 47,
        IT_SUB_ACTION_ELSE_IF = 48,
        IT_SUB_ACTION_ELSE = 49,
        IT_SUB_ACTION_END_IF = 50,
        IT_SUB_ACTION_GOTO = 51,
        IT_SUB_ACTION_RESET = 52,
        IT_SUB_ACTION_CONFIGURE = 53,
        IT_SUB_ACTION_EXT_FUNC = 54,
        IT_SUB_ACTION_EN_DIS = 55,
        IT_SUB_ACTION_CLEAR = 56,
        IT_SUB_ACTION_SAVE = 57,
        IT_SUB_ACTION_START_STOP_TIMER = 58,
        IT_SUB_ACTION_DELETE_FILES = 59,
        IT_SUB_ACTION_SET_TIME = 60,
        IT_SUB_ACTION_IF_FILES_EXIST = 61,
        IT_SUB_ACTION_LEN = 62,
        IT_SUB_ACTION_TRIM = 63,
        IT_SUB_ACTION_CASE = 64,
        IT_SUB_ACTION_IF_INSTRING = 65,
        IT_SUB_ACTION_COPY_FILES = 66,
        IT_SUB_ACTION_OPERATION = 67,
        IT_SUB_ACTION_PLAY_SOUND = 68,
        IT_SUB_ACTION_ACTION = 69,
        IT_SUB_ACTION_IF_ACTION = 70,
        IT_SUB_ACTION_READ_FILE = 71,
        IT_SUB_ACTION_WRITE_FILE = 72,
        IT_SUB_ACTION_FORMAT_STRING = 73,
        IT_SUB_ACTION_FILE_ATTRIBUTES = 74,
        IT_SUB_ACTION_SH_HIDE = 75,
        IT_SUB_ACTION_PING = 76,
        IT_SUB_ACTION_WHILE = 77,
        IT_SUB_ACTION_END_WHILE = 78,
        IT_SUB_ACTION_PORT_CONFIG = 79,
        IT_SUB_ACTION_CONFIG_PORT_DLG = 80,
        IT_SUB_ACTION_FORMULA = 81,
        IT_SUB_ACTION_UPDATE = 82,
        IT_SUB_ACTION_WRITE_PORT = 83,
        IT_SUB_ACTION_GET_PORT = 84,
        IT_SUB_ACTION_SET_PORT = 85
    }

    /// <summary>
    /// Values fall into three groups, 1 to 90, 100 to 113 and 150 to 167; OBRENEXItemProp exposes
    /// one of them as PropNameType.
    /// </summary>
    public enum MIRAFENPropNameTypes
    {
        IID_NOT_USED = 0,
        IID_NAME = 1,
        IID_DATA = 2,
        IID_ORIGINX = 3,
        IID_ORIGINY = 4,
        IID_WIDTH = 5,
        IID_HEIGHT = 6,
        IID_DATA_TYPE = 7,
        IID_TAMPLATE = 8,
        IID_SIZEX = 9,
        IID_SIZEY = 10,
        IID_ACTIVE = 11,
        IID_PARAM = 12,
        IID_ON_EXIT = 13,
        IID_PLATFORMA = 14,
        IID_DOWNLOAD = 15,
        IID_ON_PRESS = 16,
        IID_OPERAND = 17,
        IID_ON_OK = 18,
        IID_ON_ERROR = 19,
        IID_RECV_TYPE = 20,
        IID_PARAM_SD = 21,
        IID_PARAM_RD = 22,
        IID_PROVIDER = 23,
        IID_TABLE = 24,
        IID_PARAM_SQL = 25,
        IID_REC_MOVE = 26,
        IID_VALIDATION = 27,
        IID_HEIGHTFIT = 28,
        IID_COLOR = 29,
        IID_THIKNESS = 30,
        IID_LIST_DATA = 31,
        IID_TEXT = 32,
        IID_COMMAND = 33,
        IID_DIRECTION = 34,
        IID_TYPE = 35,
        IID_COMMENT = 36,
        IID_CLEAR_ON_ENTER = 37,
        IID_GO_ON_ENTER = 38,
        IID_ENABLED = 39,
        IID_GO_ON_CHANGE = 40,
        IID_COUNT = 41,
        IID_USER = 42,
        IID_PASSWORD = 43,
        IID_DIR = 44,
        IID_SHOW = 45,
        IID_INPUT = 46,
        IID_CHECK = 47,
        IID_LINK = 48,
        IID_DELIMITER = 49,
        IID_PARAM_TEXT = 50,
        IID_CLEAR = 51,
        IID_PICTURE = 52,
        IID_STAY_ON_TOP = 53,
        IID_PROXY_USER = 54,
        IID_PROXY_PASSWORD = 55,
        IID_CURSIZEX = 56,
        IID_CURSIZEY = 57,
        IID_BITMAP1 = 58,
        IID_BITMAP2 = 59,
        IID_ACTIVE_MASK = 60,
        IID_ROTATE = 61,
        IID_VISIBLE = 62,
        IID_BC_FIELD = 63,
        IID_FTPSERVER = 64,
        IID_TARGET = 65,
        IID_CHECK_LIBS = 66,
        IID_FONT = 67,
        IID_USE_DEFAULT_FONT = 68,
        IID_CONN = 69,
        IID_HOST = 70,
        IID_TIMEOUT = 71,
        IID_SEND_BUFFER_SIZE = 72,
        IID_SEND_ECHO_REQUEST = 73,
        IID_RECEIVE_ECHO_REQUEST = 74,
        IID_EAN128 = 75,
        IID_FIXED_COORDINATE = 76,
        IID_MASK = 77,
        IID_FILES = 78,
        IID_FILES_COUNT = 79,
        IID_ON_CHECK = 80,
        IID_ON_UNCHECK = 81,
        IID_TABSTOP = 82,
        IID_FASTKEY = 83,
        IID_LABEL = 84,
        IID_MODE = 85,
        IID_QUANTITY = 86,
        IID_DEFAULTVALUE = 87,
        IID_FILE = 88,
        IID_PRINTER = 89,
        IID_PORT = 90,

        /// <summary>
        /// A second group starts at 100; no member takes 91 to 99.
        /// </summary>
        IID_START = 100,
        IID_LENGTH = 101,
        IID_ASSIGN_TO = 102,
        IID_OPERAND1 = 103,
        IID_OPERAND2 = 104,
        IID_EXPRESSION = 105,
        IID_GO_TO = 106,
        IID_OPERAND3 = 107,
        IID_OPERAND4 = 108,
        IID_OPERAND5 = 109,
        IID_OPERAND6 = 110,
        IID_OPERAND7 = 111,
        IID_FORMULA = 112,
        IID_NAMESPACE = 113,

        /// <summary>
        /// A third group starts at 150; no member takes 114 to 149.
        /// </summary>
        IID_KEY_F1 = 150,
        IID_KEY_F2 = 151,
        IID_KEY_F3 = 152,
        IID_KEY_F4 = 153,
        IID_KEY_F5 = 154,
        IID_KEY_F6 = 155,
        IID_KEY_F7 = 156,
        IID_KEY_F8 = 157,
        IID_KEY_F9 = 158,
        IID_KEY_F10 = 159,
        IID_KEY_F11 = 160,
        IID_KEY_F12 = 161,
        IID_KEY_LEFT = 162,
        IID_KEY_RIGHT = 163,
        IID_KEY_UP = 164,
        IID_KEY_DOWN = 165,
        IID_KEY_ESC = 166,
        IID_KEY_ENTER = 167
    }

}
