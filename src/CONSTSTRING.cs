/// <summary>
/// Holds only const and static members: display text, composite-format templates whose {n}
/// placeholders a caller fills through string.Format, a few short codes, a file name, two int
/// constants and several string arrays. Name prefixes group the members by screen or feature, and
/// the class contains no logic. The declaration kind decides how a change spreads. A const is
/// copied into each referencing assembly at compile time, a static readonly is read from this class
/// at run time after type initialization, and a plain static field or any array element can be
/// replaced by running code. A few readonly members are computed during type initialization, by a
/// string.Format call or by copying an earlier field, so the textual order of those initializers
/// matters.
/// </summary>
public class CONSTSTRING
{
    /// <summary>
    /// As a const, this value is copied into every assembly that references it when that assembly
    /// is compiled. Editing the text here reaches those assemblies only after they are rebuilt.
    /// </summary>
    public const string COMMON_OK = "O.K";

    public const string MESSAGE = "message";

    public const string KAKAO_OK = "OK";

    public const string KAKAO_CANCEL = "Cancel";

    /// <summary>
    /// Non-English text with four bracketed hex color tags, each closed by [-], and three \n
    /// escapes that split it into four lines. The tags are ordinary characters of the string, so
    /// editing the wording must leave each opening tag paired with its [-]. It has no braces, so
    /// passing it through string.Format leaves it unchanged.
    /// </summary>
    public const string KAKAO_GUEST_MESSAGE = "게스트 로그인을 통해 게임 이용 중[FF0000] ‘어플 삭제’[-] 또는 [FF0000]‘모바일[-]\n[FF0000]기기의 변경/개조/초기화’[-]시 게임 플레이 정보 및 구매 등의\n[FF0000]모든 기록이 삭제되어 복구 등의 CS 처리가 어렵습니다.[-]\n그래도 게스트 로그인으로 이용하시겠습니까?";

    /// <summary>
    /// static readonly fixes only the array reference. Code can still overwrite an element, for
    /// example UI_LOADING_TIP[0] = "x", and every later reader sees the new text. The array has six
    /// entries with indices 0 to 5, and index 6 throws IndexOutOfRangeException.
    /// </summary>
    public static readonly string[] UI_LOADING_TIP = new string[] { "Upgrade the Dragon's level is very important.", "All buildings need to link to roads.", "Build more Outposts can add troops you can use.", "Swordsmen can defeat Spearmen easily.", "Spearmen have a higher resistance to knights.", "Knights can easily defeat Swordsmen, Archers and Magicians." };

    /// <summary>
    /// Ten entries with indices 0 to 9. The first six are empty strings, and only indices 6 to 9
    /// hold words. The length comes from the initializer, so adding or removing an entry shifts the
    /// valid range for any code that indexes it.
    /// </summary>
    public static readonly string[] UI_LOADING_BOMBMAN_TIP = new string[] { "", "", "", "", "", "", "Hello!", "Hi!", "I'm a Bombman!", "Don't touch me!" };

    /// <summary>
    /// Eleven entries with indices 0 to 10, one more than UI_LOADING_BOMBMAN_TIP. An index that is
    /// valid here may therefore be out of range for that array.
    /// </summary>
    public static readonly string[] UI_LOADING_BOMBMAN_DIE = new string[] { "", "No~", "No~~~!!", "No~~", "Nooooo!!", "God bless you!!", "R.I.P...", "Boom~~!!!", "Is not my day...", "Thanks!", "No~ I'm blind!" };

    /// <summary>
    /// Each _TITLE const pairs with the body consts that follow it by name only. Nothing in this
    /// class links them, so renaming one side of a pair does not update the other.
    /// </summary>
    public const string CONNET_MESAGE_CONNETFAIL_TITLE = "Connecting Failed";

    public const string CONNET_MESAGE_CONNETFAIL = "Connection Error. Please try again!";

    public const string CONNET_MESAGE_CONNETFAIL_TIMES = "Server No Response. Please try again later!";

    public const string CONNET_MESAGE_RELOGIN = "Poor Connection. Please restart this game!";

    /// <summary>
    /// Same text as SYSTEM_MSSAGE_QUIT_TITLE, TITLE_TYPE_GET_AWARD and other "Message" titles, but
    /// each is its own member. Changing one leaves the others as they are.
    /// </summary>
    public const string CONNET_MESAGE_AUTORELOGIN_TITLE = "Message";

    public const string CONNET_MESAGE_AUTORELOGIN = "Poor Connection. System refresh.";

    public const string CONNET_MESAGE_LOGINFAIL_TITLE = "Login Error";

    /// <summary>
    /// Takes one argument. For example, string.Format with 503 gives "Login fail ErrorCode:503". A
    /// literal brace added to this text would have to be written doubled, as {{ or }}, or
    /// string.Format throws FormatException.
    /// </summary>
    public const string CONNET_MESAGE_LOGINFAIL = "Login fail ErrorCode:{0}";

    public const string CONNET_MESAGE_SERVERCLOSE = "Server Maintenance";

    public const string CONNET_MESAGE_LOCKACCOUNT = "Account Blocked!!";

    public const string CONNET_MESAGE_NEEDAES = "Please update game version!";

    public const string CONNET_MESAGE_LOGINFAIL_IP_ERROR = "This service is not available in your country/region.";

    public const string CONNET_MESAGE_LOGINFAIL_FILE_ERROR = "Please check your current version is correct and try again later.";

    /// <summary>
    /// Needs three arguments: a name, then minutes and seconds. A name X with 2 and 5 gives
    /// "...watched by  X .Please try again 2m5s later." The numbers are inserted unpadded, unlike
    /// the {1:00} time templates below. Passing fewer than three arguments throws FormatException.
    /// </summary>
    public const string CONNET_MESAGE_LOGINFAIL_BEING_ATTACKED = "You are under attack or being watched by  {0} .Please try again {1}m{2}s later.";

    public const string CONNET_MESAGE_LOGINFAIL_ACLOCKED = "Account blocked due to unacceptable behavior. Please contact the customer service.";

    public const string CONNET_MESAGE_SOCKETFAIL_TITLE = "Data Error";

    /// <summary>
    /// Same text as SYSTEM_MESAGE_MAPERROR, but the two are separate consts. Callers that use one
    /// are unaffected by an edit to the other.
    /// </summary>
    public const string CONNET_MESAGE_SOCKETFAIL = "ErrorCode:{0}";

    /// <summary>
    /// static readonly rather than const, so other assemblies read the current text at run time
    /// without recompiling. The same choice means it cannot appear where C# demands a constant,
    /// such as a case label or an attribute argument.
    /// </summary>
    public static readonly string SYS_EXCEPTION = "An exception occurred: {0}";

    public static readonly string SYS_ERRORCODE = "Error code: {0}";

    public static readonly string SYS_NETWORK_SERVERCONNECTIONFAILED = "Failure to connect to server!";

    public const string SYSTEM_MESAGE_MAPERROR_TITLE = "Player Map Error";

    public const string SYSTEM_MESAGE_MAPERROR = "ErrorCode:{0}";

    public const string SYSTEM_UPDATE_GAME_VERSION = "Please update the latest game version.";

    public const string SYSTEM_MSSAGE_QUIT_TITLE = "Message";

    public const string SYSTEM_MSSAGE_QUIT_CONTENT = "Confirm to leave this game?";

    /// <summary>
    /// A plain public static, neither const nor readonly. Any code may assign new text at run time,
    /// and every read after that returns the new value. What a reader sees therefore depends on
    /// whether such an assignment has already run.
    /// </summary>
    public static string UI_MAIN_LV = "{0}";

    /// <summary>
    /// The leading space is part of the value. Formatting with 120 gives " Exp:120", which keeps
    /// the text apart from anything placed directly before it.
    /// </summary>
    public static string UI_MAIN_EXP = " Exp:{0}";

    public static string UI_MAIN_NOSHIELD = "No Shield";

    /// <summary>
    /// Two arguments separated by a slash with no spaces: 3 and 10 give "3/10". Several other
    /// members hold the same template, but each is a separate field.
    /// </summary>
    public static string UI_MAIN_LVUP = "{0}/{1}";

    public static string UI_MAIN_GET = "GET";

    public static string UI_MAIN_MSG_GIFT_TITLE = "Timing gift";

    public static string UI_MAIN_MSG_GIFT_LIMIT = "Over limit";

    public static string UI_MAIN_MSG_GIFT_TIME = "It's not ready.";

    public static string UI_MAIN_HINT_DRAGON = "The Dragon can be upgraded now!";

    public static string UI_MAIN_HINT_CASTLE = "Upgrade the castle to raise the max storage.";

    /// <summary>
    /// A fixed literal with no placeholder. Every SYSTEM_TIMEGAP_ template from _S through
    /// _DHMS_WITHSPACE takes numeric arguments instead.
    /// </summary>
    public static string SYSTEM_NOTIMEGAP = "0s";

    /// <summary>
    /// One argument: 45 gives "45s".
    /// </summary>
    public static string SYSTEM_TIMEGAP_S = "{0}s";

    public static string SYSTEM_TIMEGAP_M = "{0}m";

    public static string SYSTEM_TIMEGAP_H = "{0}h";

    /// <summary>
    /// The custom "00" format pads only the seconds to at least two digits, and minutes stay
    /// unpadded. 5 and 7 give "5m 07s". A value wider than two digits is kept whole, so 125 seconds
    /// prints as "125".
    /// </summary>
    public static string SYSTEM_TIMEGAP_MS = "{0}m {1:00}s";

    /// <summary>
    /// 3 and 4 give "3h 04m", with hours unpadded and minutes padded to two digits.
    /// </summary>
    public static string SYSTEM_TIMEGAP_HM = "{0}h {1:00}m";

    /// <summary>
    /// Three arguments: 1, 5 and 9 give "1h 05m 09s".
    /// </summary>
    public static string SYSTEM_TIMEGAP_HMS = "{0}h {1:00}m {2:00}s";

    /// <summary>
    /// 2 and 3 give "2d 03h". The hours are padded here, unlike the hours in SYSTEM_TIMEGAP_DHMS.
    /// </summary>
    public static string SYSTEM_TIMEGAP_DH = "{0}d {1:00}h";

    /// <summary>
    /// Four arguments, and only minutes and seconds are padded. 2, 3, 4 and 5 give "2d 3h 04m 05s".
    /// </summary>
    public static string SYSTEM_TIMEGAP_DHMS = "{0}d {1}h {2:00}m {3:00}s";

    /// <summary>
    /// Unlike SYSTEM_TIMEGAP_MS, this pads the minutes as well. 5 and 7 give "05m 07s".
    /// </summary>
    public static string SYSTEM_TIMEGAP_MS_WITHSPACE = "{0:00}m {1:00}s";

    /// <summary>
    /// Holds exactly the same text as SYSTEM_TIMEGAP_HMS, but it is a separate mutable static, so
    /// reassigning one does not change the other.
    /// </summary>
    public static string SYSTEM_TIMEGAP_HMS_WITHSPACE = "{0}h {1:00}m {2:00}s";

    /// <summary>
    /// Has three placeholders: days, hours and padded minutes. 2, 3 and 4 give "2d 3h 04m".
    /// string.Format ignores arguments beyond the highest index used, so a fourth value passed here
    /// is dropped without error.
    /// </summary>
    public static string SYSTEM_TIMEGAP_DHMS_WITHSPACE = "{0}d {1}h {2:00}m";

    /// <summary>
    /// Has a leading space and no placeholder. Appended to a gap string, "5m 07s" becomes "5m 07s
    /// ago".
    /// </summary>
    public static string SYSTEM_TIMEGAP_AGO = " ago";

    /// <summary>
    /// A plain static array, so code can replace both the array reference and its elements. It has
    /// five entries with indices 0 to 4, and reordering them changes which label each index
    /// returns.
    /// </summary>
    public static string[] UI_MAIN_MENUITEM = new string[] { "Build", "War", "Troop", "Task", "..." };

    /// <summary>
    /// Seven entries with indices 0 to 6. Like UI_MAIN_MENUITEM, the array and its elements stay
    /// writable at run time.
    /// </summary>
    public static string[] UI_MAIN_OTHER_MENUITEM = new string[] { "Tech", "Item", "Explore", "Guild", "Rank", "Achieve", "Option" };

    public static string UI_MAIN_COMINGSOON = "Coming soon...";

    public static string UI_MAIN_BUY_BUILDS_TITLE = "Building Workers";

    /// <summary>
    /// Puts spaces around the slash: 3 and 10 give "3 / 10", unlike the many "{0}/{1}" templates.
    /// </summary>
    public const string UI_LOADING_PROGRESS = "{0} / {1}";

    /// <summary>
    /// The custom "0" format rounds to a whole number. 42.6 gives "LOADING...43%", and an int 42
    /// gives "LOADING...42%". The percent sign is outside the braces, so it is literal text and the
    /// value is not multiplied by 100.
    /// </summary>
    public const string UI_LOADING_LOADING = "LOADING...{0:0}%";

    /// <summary>
    /// Three arguments. Formatting with UI_LOADING_PREFIX, UI_LOADING_GAMEDATA and 57.3 gives
    /// "Loading...Game data...57%", with the third value rounded by the "0" format.
    /// </summary>
    public const string UI_LOADING_FORMATTER_PERCENTAGE = "{0}...{1}...{2:0}%";

    /// <summary>
    /// The same shape as UI_LOADING_FORMATTER_PERCENTAGE without the number. UI_LOADING_PREFIX and
    /// UI_LOADING_LOGIN give "Loading...Login...".
    /// </summary>
    public const string UI_LOADING_FORMATTER = "{0}...{1}...";

    public const string UI_LOADING_PREFIX = "Loading";

    public const string UI_LOADING_GAMEDATA = "Game data";

    public const string UI_LOADING_MISSION = "Mission data";

    public const string UI_LOADING_LOGIN = "Login";

    /// <summary>
    /// The \n is followed by a space, so the second line of the result starts with a space. The {0}
    /// takes whatever name the caller passes.
    /// </summary>
    public const string UI_LOADING_DOWNLOAD_ERROR = "Download {0} error.\n Please restart application.";

    public const string UI_LOADING_DOWNLOAD_ERROR_TRYAGAIN = "Poor Connection.\n Please try again.";

    public const string UI_LOADING_DOWNLOAD_ERROR_TITLE = "Download Error";

    public const string UI_LOADING_DOWNLOAD_FINISH = "Download Finish";

    public const string UI_LOADING_DOWNLOAD_START = "Wait Connect FTP ....";

    /// <summary>
    /// The five leading spaces are part of the value and count toward its Length. Trimming them
    /// changes the string that readers get.
    /// </summary>
    public const string UI_BEGINER_INPUT_NAME = "     Input English name here!";

    public const string UI_BEGINER_BUTTON_NAME = "Submit";

    public const string UI_BEGINER_HEAD_FIGURE = "Head Figure";

    public const string UI_BEGINER_CHANGE_NAME = "Change";

    public const string UI_BEGINER_CHANGE_OK_NAME = "OK";

    /// <summary>
    /// The number appears only in the text. Nothing in this class checks the length of a name.
    /// </summary>
    public const string UI_BEGINER_INPUT_CHINESE_NAME_WARNING = "14 Letters";

    public const string UI_BEGINER_INPUT_SAME_NAME = "This name has been used.";

    public const string UI_BEGINER_DIRTY_NAME = "Invalid name";

    /// <summary>
    /// The \n puts the inserted value on a second line after a color tag. A value X gives "FB Name
    /// :\n[D6ED85]X".
    /// </summary>
    public const string UI_BEGINER_FBNAME_NAME = "FB Name :\n[D6ED85]{0}";

    public const string UI_BEGINER_SKIP_MESSAGE = "Confirm to start tutorial？\n[FE4847](You can't get bonus if you skip!)";

    public const string UI_BEGINER_SKIP = "Skip";

    public const string UI_BEGINER_GO = "Go";

    public const string UI_BEGINER_COMPLETE = "Congratulation! You finished the tutorial. Go to Task to get reward!";

    public const string UI_BEGINER_RANDOM = "Random";

    public const string UI_BEGINER_FEED_BACK = "FeedBack";

    public const string UI_BEGINER_FEED_BACK_GET = "Get";

    public const string UI_BEGINER_FEED_BACK_FIVESTAR_NOW = "Give Feedback to get reward.";

    public const string UI_BEGINER_FEED_BACK_NOTHANKQ = "Not Now";

    public const string UI_MISSIONDETAIL_RETRY_EMPTY = "No Target";

    public const string UI_MISSIONDETAIL_RETRY = "No Target";

    public const string UI_MISSIONDETAIL_FORMAT = "{0}";

    public const string UI_MISSIONDETAIL_FORMATTROOP = "{0}/{1}";

    public const string UI_MISSIONDETAIL_CHANGEMAP_MISSION = "Mission";

    public const string UI_MISSIONDETAIL_CHANGEMAP_AREA = "Area";

    public const string UI_MISSIONDETAIL_PVP_NOT_ENOUGH_FOOD = "Not enough food";

    public const string UI_MISSIONDETAIL_RETRY_NOT_ENOUGH_FOOD = "Not enough food";

    public const string UI_MISSIONDETAIL_SHIELD_HINT = "Shield for resisting invaders will disappear";

    public const string UI_MISSIONDETAIL_TROOP_COIN = "Troop";

    public const string UI_MISSIONDETAIL_LIMIT_INFO = "Arrive here to get";

    public const string UI_MISSIONDETAIL_SLOGAN_PVP = "Attack";

    public const string UI_MISSIONDETAIL_VICE_SLOGAN_PVP = "Find a match";

    public const string UI_MISSIONDETAIL_SLOGAN_RETRY = "Retry";

    public const string UI_INVENTORY_EQI_ALLEQU = "{0}/{1}";

    /// <summary>
    /// Two placeholders, each inside its own color span. 500 and X give "You will use [FF0000]500
    /// golds[-] and several items to summon [FF0000]X[-]. \nAre you sure?"
    /// </summary>
    public const string UI_INVENTORY_SUMMON_REMINDER_CONTENT = "You will use [FF0000]{0} golds[-] and several items to summon [FF0000]{1}[-]. \nAre you sure?";

    /// <summary>
    /// Three arguments: a count and a name share the first color span, and the result name takes
    /// the second. 3, "Shard" and "Sword" give "...combine [FF0000]3 Shard[-] into
    /// [FF0000]Sword[-]...".
    /// </summary>
    public const string UI_INVENTORY_DEBRISCOMPOSE_REMINDER_CONTENT = "You will combine [FF0000]{0} {1}[-] into [FF0000]{2}[-]. \nAre you sure?";

    public const string UI_INVENTORY_HAVEENOUGH_DEBRIS = "Fragments are not enough.";

    public const string UI_INVENTORY_HAVE_NO_SUMMON = "Have no summon method.";

    public const string UI_INVENTORY_COMBINE_SUCCESS = "Combine Successfully";

    public const string UI_INVENTORY_SUMMON_SUCCESS = "Summon Successfully";

    public const string UI_INVENTORY_NON_SELT_EQI = "[FFEF7A]Please select the equipment to be Merged.";

    public static string UI_Inventory_TITLE = "Item";

    /// <summary>
    /// The UI_TAB_TITLE fields are five separate mutable statics numbered 1 to 5, not an array, so
    /// no index can overrun them. Each one is reassigned on its own.
    /// </summary>
    public static string UI_TAB_TITLE1 = "Artical";

    public static string UI_TAB_TITLE2 = "Equipment";

    public static string UI_TAB_TITLE3 = "Merge";

    public static string UI_TAB_TITLE4 = "Fragment";

    public static string UI_TAB_TITLE5 = "Summon";

    public static string UI_INVENTORY_EQI_SOURCE_BTN = "Source";

    public static string UI_INVENTORY_EQI_MERGE_BTN = "Merge";

    public static string UI_INVENTORY_EQI_ALL_BTN = "ALL";

    public static string UI_INVENTORY_EQI_COMPOSE_BTN = "Combine";

    public static string UI_INVENTORY_EQI_WEAR_BTN = "Wear";

    /// <summary>
    /// Contains one \n, which splits the text into two lines. It has no placeholder.
    /// </summary>
    public static string UI_INVENTORY_COMPOSE_DESR = "Summon the special character to join your troop as an equipment.\nEvery character can only be summoned one time.";

    public static readonly string UI_INVENTORY_EMPTY = "Item bag is empty.";

    public const string UI_BATTLETIME_BUTTON_REPLAY = "Replay End";

    public const string UI_BATTLETIME_BUTTON_VIEW = "Leave";

    public const string UI_BATTLETIME_BUTTON_BATTLE = "Give Up";

    /// <summary>
    /// Uses a fullwidth colon, U+FF1A, not the ASCII colon. A text search for "Order:" with the
    /// ASCII character does not match it.
    /// </summary>
    public const string UI_BATTLETIME_BUTTON_COLDDOWN_FORMAT = "Order：{0}";

    /// <summary>
    /// Only the seconds are padded. 2 and 5 give "2:05s", and 12 and 30 give "12:30s".
    /// </summary>
    public const string UI_BATTLETIME_BUTTON_TIME_FORMAT = "{0}:{1:00}s";

    public const string UI_BATTLETIME_BUTTON_ATTACK_FORMAT = "{0}";

    /// <summary>
    /// A literal H follows the number: 12 gives "12H".
    /// </summary>
    public const string UI_BATTLETIME_BUTTON_COMBO_FORMAT = "{0}H";

    public const string UI_BATTLETIME_BUTTON_MSGBOX_TITLE = "Give up battle";

    public const string UI_BATTLETIME_BUTTON_MSGGOX_MSG = "Confirm to give up?";

    public const string UI_BATTLE_FINDNEXT_NOT_ENOUGH_FOOD = "Not enough food";

    public const string UI_BATTLE_VS = "V.S";

    /// <summary>
    /// The color tag uses lowercase hex digits, and the space before "(BOSS)" sits inside the
    /// colored span.
    /// </summary>
    public const string UI_BATTLE_BOSS = "[ff0000] (BOSS)[-]";

    public const string UI_BATTLE_FINDNEXT = "Find Next";

    public const string UI_BATTLE_CANT_FINDNEXT = "Specify opponent";

    public const string UI_DEF_TEXT = "Defender";

    public const string UI_ATK_TEXT = "Attacker";

    /// <summary>
    /// The \n splits the label into two lines, as in UI_NORMAL_BATTLE below.
    /// </summary>
    public const string UI_TOUCH_START = "TOUCH\nSTART";

    public const string UI_NORMAL_BATTLE = "NORMAL\nBATTLE";

    public const string UI_ATTACK_TEXT = "ATTACK";

    public const string UI_FREE_TEXT = "FREE";

    public const string UI_BATTLEMESSAGE_BEGINER_REPLAY_RED = "HAHAHA You will Die!";

    public const string UI_BATTLEMESSAGE_BEGINER_REPLAY_BLUE = "Go away red dragon!";

    /// <summary>
    /// UI_BATTLECOUNT_RANK_SS and UI_BATTLECOUNT_RANK_S hold the same one-letter text, so a label
    /// built from either reads the same.
    /// </summary>
    public const string UI_BATTLECOUNT_RANK_SS = "S";

    public const string UI_BATTLECOUNT_RANK_S = "S";

    public const string UI_BATTLECOUNT_RANK_A = "A";

    public const string UI_BATTLECOUNT_RANK_B = "B";

    public const string UI_BATTLECOUNT_RANK_C = "C";

    public const string UI_BATTLECOUN_Time_NAME = "Time";

    public const string UI_BATTLECOUN_Send_NAME = "Survive";

    public const string UI_BATTLECOUN_Kill_NAME = "Destroy";

    public const string UI_BATTLECOUNT_RESOURCE_FORMAT = "{0}";

    /// <summary>
    /// The plus sign is literal text before the placeholder: 250 gives "+250".
    /// </summary>
    public const string UI_BATTLECOUNT_RESOURCE_FORMAT_PLUS = "+{0}";

    /// <summary>
    /// 1 and 3 give "1 x3", with no space between the x and the count.
    /// UI_MESSAGEBOX_TREASURE_ITEM_FORMAT holds the same template.
    /// </summary>
    public const string UI_BATTLECOUNT_ITEM_FORMAT_PLUS = "{0} x{1}";

    public const string UI_BATTLECOUNT_FORMAT_TROOP = "{0}/{1}";

    /// <summary>
    /// The color tag sits between the two values, so everything from " + " to the end is colored.
    /// 100 and 20 give "100[FFFF00] + 20".
    /// </summary>
    public const string UI_BATTLECOUNT_RESOURCE_MONEY_FORMAT = "{0}[FFFF00] + {1}";

    /// <summary>
    /// Same text as COMMON_OK and BUILDMODE_RECYCLE_OK, but each is its own member and keeps its
    /// own value.
    /// </summary>
    public const string UI_REPLAYCOUNT_BACK = "O.K";

    public const string UI_REPLAYCOUNT_PLAYAGAIN = "Play again";

    public const string UI_REPLAYCOUNT_PLAYASPEED = "Speed";

    /// <summary>
    /// Three arguments, in the order food, gold, medal. 10, 20 and 3 give "get win in Attack.
    /// Food+10, Gold+20, Medal+3."
    /// </summary>
    public const string UI_BATTLECOUNT_FORMAT_FB_DESCRIPTION = "get win in Attack. Food+{0}, Gold+{1}, Medal+{2}.";

    public const string UI_BATTLECOUNT_COMMUNITY_POST1 = "Share with friends";

    public const string UI_BATTLECOUNT_COMMUNITY_POST2 = "Share & Get";

    /// <summary>
    /// Among mostly const neighbours this one is static readonly. It is read at run time and cannot
    /// serve as a case label.
    /// </summary>
    public static readonly string MESSAGE_TYPE_ERROR = "Error";

    public const string MESSAGE_TYPE_SPACE_SHORTSTAGE = "Item space not enough,can not get award";

    public const string MESSAGE_TYPE_SPACE_FOOD = "Food space not enough.";

    public const string MESSAGE_TYPE_SPACE_STONE = "Gold space not enough.";

    public const string TITLE_TYPE_SPACE_SHORTSTAGE = "Item space not enough";

    public const string MESSAGE_TYPE_GET_AWARD = "Congratulation!! Get Award Successfully.";

    public const string TITLE_TYPE_GET_AWARD = "Message";

    public const string UI_BACK_BTNTEXT = "Back";

    public const string UI_NAME_UNKNOWN = "Unknown";

    public const string UI_MESSAGEBOX_TREASURE_ITEM_FORMAT = "{0} x{1}";

    public const string KAKAO_POLICY_TERMGAMES = "TERMS GAMES";

    public const string KAKAO_POLICY_PERSONAL_INFO = "PERSONAL INFO";

    public const string KAKAO_AGREE_USE = "AGREE USE";

    public const string KAKAO_MSG_TITLE = "Kakao";

    /// <summary>
    /// The trailing space after {1} is part of the value. X and "AB12" give "X's Invitation Code:
    /// AB12 " with the space at the end.
    /// </summary>
    public const string FB_INVITATIONCODE = "{0}'s Invitation Code: {1} ";

    public const string FB_INFO = "Guardian of Dragons is a new type game of TDA(Tower Defense Attack). You can build your city like Tower Defense but attack others' in a new way. Come to try and you will love it.";

    public const string TWIT_ACHIEVE_INFO = "I got an achievement in Guardian of Dragons!";

    public const string TWIT_BATTLE_INFO = "I got win in Guardian of Dragons!";

    public const string TWIT_INFO = "I am playing Guardian of Dragons!";

    public const string UI_ACHIEVE_TITLE = "Achievement";

    /// <summary>
    /// Same spaced-slash shape as UI_LOADING_PROGRESS: 4 and 10 give "4 / 10".
    /// </summary>
    public const string UI_ACHIEVE_PROGRESS = "{0} / {1}";

    public const string UI_ACHIEVE_INFO = "{0} /n {1:}{2:d6}{3:d6}";

    public const string UI_ACHIEVE_GET = "Get";

    /// <summary>
    /// The placeholder sits inside CJK corner brackets, which are literal characters. "First Win"
    /// gives "get achievement『First Win』.".
    /// </summary>
    public const string UI_ACHIEVEMESSAGE_ACHIEVE_INFO = "get achievement『{0}』.";

    public const string UI_ACHIEVEMESSAGE_CONGRATULATIONS = "Congratulations";

    public const string UI_ACHIEVEMESSAGE_OFFICIALSITE_TITLE = "Guardian of Dragon";

    public const string UI_ACHIEVEMESSAGE_FULL = "Not enough item space for getting award.！";

    public const string UI_ACHIEVEMESSAGE_COMMUNITY_POST1 = "Share with friends.";

    public const string UI_ACHIEVEMESSAGE_COMMUNITY_POST2 = "Share and Get";

    public const string UI_ENDBUILD_BUTTON_END = "Close Edit";

    public const string UI_ENDBUILD_BUTTON_CANCEL = "Cancel";

    public const string UI_ENDBUILD_BUTTON_BUILD = "Build";

    public const string UI_ENDBUILD_BUTTON_RECYCLE = "Remove";

    public const string UI_ENDBUILD_HAVE_TWO_DRAGON = "Over 1 Dragon";

    public const string UI_ENDBUILD_HAVE_TWO_CASTAL = "Over 1 Castal";

    public const string UI_ENDBUILD_NO_THIS_BUILDING = "There is no this Building";

    public const string UI_ENDBUILD_NO_THIS_TROOP_IN_BUILDING = "No This Troop in the Building";

    public const string UI_ENDBUILD_OVER_TROOP_IN_BUILDING = "Over Troop limit in the Building";

    public const string UI_ENDBUILD_BUILDING_Set_Map_ERROR = "Set Map Error";

    public const string UI_ENDBUILD_BUTTON_BACK = "Back";

    public const string UI_ENDBUILD_BUTTON_NEXT = "Next";

    public const string UI_ENDBUILD_BUTTON_OK = "OK";

    public const string UI_BUILDMENU_ROADCOUNT = "{0} / {1}";

    public const string UI_LVUP_FORMAT_VALUE = "{0}";

    /// <summary>
    /// 5 and 8 give "5~8". The tilde is literal text.
    /// </summary>
    public const string UI_LVUP_FORMAT_RANGE = "{0}~{1}";

    /// <summary>
    /// No space comes before the level number: "Farm" and 3 give "Farm Level3".
    /// </summary>
    public const string UI_LVUP_FORMAT_TITLE = "{0} Level{1}";

    /// <summary>
    /// Three arguments over two lines, with the new level in color. "Farm", 3 and 4 give
    /// "Farm\nLevel 3 → [FDCB1E]Level 4".
    /// </summary>
    public const string UI_LVUP_FORMAT_TITLELVUP = "{0}\nLevel {1} → [FDCB1E]Level {2}";

    public const string UI_LVUP_MAIN_TARGET = "Main Target";

    public const string UI_LVUP_BUILDING_INFO = "Building Info";

    public const string UI_LVUP_FORMAT_TIME = "Time:{0}";

    public const string UI_LVUP_FORMAT_TIME2 = "{0}";

    /// <summary>
    /// "Farm" and 3 give "Strengthen\nFarm Level3", with the same spacing as UI_LVUP_FORMAT_TITLE.
    /// </summary>
    public const string UI_LVUP_FORMAT_NAMELV = "Strengthen\n{0} Level{1}";

    /// <summary>
    /// 500 and 50 give "500 [FDCB1E]+50". The plus is text, and no addition is done.
    /// </summary>
    public const string UI_LVUP_FORMAT_HPPLUS = "{0} [FDCB1E]+{1}";

    public const string UI_LVUP_FORMAT_NAMELVUP = "Upgrade\nLevel {0} → [FDCB1E]Level {1}";

    /// <summary>
    /// 10 and 12 give "10 → [FDCB1E]12". The arrow is a literal Unicode character, U+2192.
    /// </summary>
    public const string UI_LVUP_FORMAT_VALUEUP = "{0} → [FDCB1E]{1}";

    /// <summary>
    /// Same text as UI_LVUP_FORMAT_PVPGOLDRUSH, but the two are independent consts.
    /// </summary>
    public const string UI_LVUP_FORMAT_LEADUP = "+{0} → [FDCB1E]+{1}";

    /// <summary>
    /// The [-] comes before "/hour", so the unit falls outside the colored span. 100 and 120 give
    /// "100 → [FDCB1E]120 [-]/hour".
    /// </summary>
    public const string UI_LVUP_FORMAT_OUTPUTUP = "{0} → [FDCB1E]{1} [-]/hour";

    public const string UI_LVUP_FORMAT_PVPGOLDRUSH = "+{0} → [FDCB1E]+{1}";

    /// <summary>
    /// Four arguments as two "count x value" pairs. 2, 3, 3 and 3 give "2 x 3 → [FDCB1E]3 x 3". It
    /// is static readonly while its neighbours are const.
    /// </summary>
    public static readonly string UI_LVUP_FORMAT_SCHEDULEUP = "{0} x {1} → [FDCB1E]{2} x {3}";

    public const string UI_LVUP_FLAG_ARMY_INFO = "Flag girl can mark new [FE4847]starting \npoint[-] when she fall down.。";

    public static string UI_LVUP_NONE_TITLE = "Message";

    public static string UI_LVUP_NONE_ERROR = "UI Data Error";

    public static string UI_LVUP_TECH_TITLE = "Technology";

    public static string UI_LVUP_TECH_ERROR_LOCK = "Technology is locked";

    public static string UI_LVUP_TECH_ERROR_DRAGONLV = "Not enough Dragon level";

    /// <summary>
    /// 5 gives "Dragon's level needs to be 5.". As a plain static, its text can be replaced at run
    /// time.
    /// </summary>
    public static string UI_LVUP_TECH_NEED_DRAGONLV = "Dragon's level needs to be {0}.";

    public static string UI_LVUP_TECH_ERROR_STONE = "Not enough Gold";

    public const string UI_LVUP_FINISH_UPGRADE_IMMEDIATELY = "Finish upgrade immediately";

    public const string UI_BATTLEINFO_FORMAT_VALUE = "{0}";

    public const string UI_BATTLEINFO_FORMAT_PLUSVALUE = "+{0}";

    public const string UI_MESSAGE_BOX_LIMIT_TREASURE = "Congratulations! You Got Limit Treasure";

    public const string UI_MESSAGE_BOX_CHALLENGE_TREASURE = "Congratulations! You Got Treasure!";

    public const string PREBATTLE_FULL_FOOD = "Your food is full.Can't get it from battle.\nPlease Upgrage this.";

    public const string PREBATTLE_FULL_STONE = "Your Gold is full.Can't get it from battle.\nPlease Upgrage this.";

    public const string PREBATTLE_FULL_FOOD_AND_STONE = "Your Gold and food is full.Can't get it from battle.Please Upgrage this.";

    public const string PREBATTLE_CONTINUE = "Skip";

    public const string PREBATTLE_GO_TO_UPGRADE = "Upgrade";

    /// <summary>
    /// Static readonly, so an edited text reaches other assemblies without recompiling them, unlike
    /// the PREBATTLE_ consts above it.
    /// </summary>
    public static readonly string PREBATTLE_RESFULLMSG = "Your Gold or food is full.Can't get it from battle.";

    /// <summary>
    /// A short code rather than readable text, like CASTLE_TEXURE_NANE below. The code in this
    /// class gives it no further meaning.
    /// </summary>
    public const string DRAGON_TEXTURE_NAME = "P103";

    public const string CASTLE_TEXURE_NANE = "P101";

    /// <summary>
    /// 5 gives "After Attack 5 round perday, cost of food per each Attack will keep increase.".
    /// </summary>
    public const string UI_HINT_PVP_OVERCOUNT = "After Attack {0} round perday, cost of food per each Attack will keep increase.";

    public const string UI_COMMUNITY_ACCOUNT_SWITCH_TITLE = "Switch Account";

    public const string UI_COMMUNITY_BIND_YET_MESSAGE = "No Community account bind";

    public const string UI_COMMUNITY_BIND_TITLE = "Community account";

    public const string UI_COMMUNITY_CHOOSE_BIND_MESSAGE = "Which account to bind?";

    public const string UI_COMMUNITY_FB_BIND_MESSAGE = "Confirm to bind Facebook account?";

    public const string UI_COMMUNITY_TWIT_BIND_MESSAGE = "Confirm to bind Twitter account?";

    public const string UI_COMMUNITY_ALREADY_BIND_MESSAGE = "Community account has bound.";

    public const string UI_COMMUNITY_LOGIN_TITLE = "Community account Login";

    public const string UI_COMMUNITY_LOGIN_FAIL_MESSAGE = "Login failed";

    public const string UI_COMMUNITY_LOGIN_UNKNOWN_MESSAGE = "Unknow";

    public const string UI_LVUP_HITPOINTS = "Hitpoints";

    public const string UI_LVUP_TROOPATK = "Unit Damages";

    public const string UI_LVUP_BUILDATK = "Building Damages";

    public const string UI_LVUP_RANGE = "Range";

    public const string UI_LVUP_HIT = "Hit";

    public const string UI_LVUP_SPEED = "Speed";

    public const string UI_TECHNOLOGY_TITLE = "Technology";

    public const string UI_TECHNOLOGY_BUILD = "BuildAnchor";

    public const string UI_TECHNOLOGY_TROOP = "TroopAnchor";

    public const string UI_TECHNOLOGY_SWORDSMEN = "Swordsmen";

    public const string UI_TECHNOLOGY_SPEARMEN = "Spearmen";

    public const string UI_TECHNOLOGY_KNIGHTS = "Knights";

    public const string UI_TECHNOLOGY_ARCHERS = "Archers";

    public const string UI_TECHNOLOGY_MAGICIANS = "Magicians";

    public const string UI_TECHNOLOGY_SAPPERS = "Sappers";

    public const string UI_TECHNOLOGY_BOMBERS = "Bombers";

    public const string UI_TECHNOLOGY_NOSHOW = "";

    public const string UI_MB_CONFIRM_TITLE = "Confirm";

    public const string UI_MB_FB_CONFIRM_INFO = "Confirm to share this message with friends?";

    public const string UI_TROOP_NO_SOLDIER = "Please train more troops";

    public const string UI_TROOP_TRAIN_BOOST_TITLE = "All works in process.";

    public const string UI_TROOP_TRAIN_BOOST_MESSAGE = "Finish one work immediately.";

    /// <summary>
    /// Uses a fullwidth colon, so it differs by one character from UI_LVUP_FORMAT_TIME, which uses
    /// an ASCII colon. The two are not interchangeable in string comparisons.
    /// </summary>
    public const string UI_TROOP_FORMAT_TIME = "Time：{0}";

    public const string UI_TROOP_FORMAT_COUNT = "{0}/{1}";

    public const string UI_TROOP_FORMAT_VALUE = "{0}";

    public const string UI_TROOP_TITEL_TRAIN = "Troop-Training";

    public const string UI_TROOP_TITEL_UPGRADE = "Troop-Upgrade";

    public const string UI_TROOP_TITLE_BUY_TRAIN_SLOT = "Add troop Schedule";

    public const string UI_TROOP_NOIMMEDIATE = "None";

    public const string UI_TROOP_FREE = "FREE";

    public const string UI_TROOP_FREE_Msg = "Dragon Lv before 4 immediate free";

    public const string UI_TROOP_ITEM_NOT_ENOUGH = "Not enough items";

    public const string UI_TROOP_OVERLIMIT = "Over the max unit limit";

    public const string UI_MAILBOX_TITLE = "Mail";

    public const string UI_BEGINER_INPUT_INVAIATION_TITLE = "Enter Inviation Code";

    /// <summary>
    /// The five leading spaces are part of the value, as in UI_BEGINER_INPUT_NAME.
    /// </summary>
    public const string UI_BEGINER_INPUT_INVAIATION = "     Input Inviation Code here!";

    public const string UI_BEGINER_INPUT_NO_INVIATION_CODE = "Invalid Inviation Code.";

    public const string UI_BEGINER_INPUT_FULL_MEMBER = "Target'team are full.";

    public const string UI_BEGINER_CANT_CHILD = "You can't add this.";

    /// <summary>
    /// A prefix with a trailing space. Joined with "AB12" it reads "ID : AB12".
    /// </summary>
    public const string INVITATIONCODE = "ID : ";

    public const string UI_BEGINER_INPUT_INVAIATION_SUMIT1 = "Submit & Get";

    /// <summary>
    /// The three trailing spaces are part of the value and count toward its Length.
    /// </summary>
    public const string UI_BEGINER_INPUT_INVAIATION_SUMIT2 = "Submit   ";

    public const string UI_BEGINER_INPUT_INVAIATION_LATER = "Later";

    public const string UI_MAILBOX_MONTHLYPASS_NAME = "[052d7a]VIP Card[-]";

    public const string UI_MAILBOX_MONTHLYPASS_CANGET = "[513637]Today gift : ";

    /// <summary>
    /// The inserted number gets its own color span between two other colors. 7 gives "[513637]※ VIP
    /// period :  [ad0000]7[-] days".
    /// </summary>
    public const string UI_MAILBOX_MONTHLYPASS_DUEDATE = "[513637]※ VIP period :  [ad0000]{0}[-] days";

    public const string UI_MAILBOX_MONTHLYPASS_TODAY_DUEDATE = "[513637]Time left {0} [-]";

    /// <summary>
    /// 3 gives "[052d7a]x3[-]".
    /// </summary>
    public const string UI_MAILBOX_MONTHLYPASS_ITEM_NUM = "[052d7a]x{0}[-]";

    public const string UI_MAILBOX_MONTHLYPASS_DONE = "Done";

    public const string UI_MAILBOX_FRIEND_MSG = "Send You a Gift";

    public const string UI_MAILBOX_FRIEND_GET = "Get";

    public const string UI_MAILBOX_FRIEND_LEFT_TIME = "Left Time : ";

    /// <summary>
    /// Non-English text with one placeholder, which is filled inside the parentheses.
    /// </summary>
    public const string UI_MAILBOX_KAKAO_MSG_GIFT_LIMIT = "收禮已達每日上限({0}個)";

    public const string UI_MAILBOX_KAKAO_MSG_GIFT_ERRORID = "此玩家不存在";

    /// <summary>
    /// 3 gives "Remaining time : 3 days". UI_MAILBOX_SQLMAIL_DISABLETIME2 below takes a
    /// preformatted value with no unit added.
    /// </summary>
    public const string UI_MAILBOX_SQLMAIL_DISABLETIME1 = "Remaining time : {0} days";

    public const string UI_MAILBOX_SQLMAIL_DISABLETIME2 = "Remaining time : {0}";

    public const string UI_MAILBOX_SQLMAIL_DELETED = "Timeout. This mail is invalid";

    public static readonly string UI_MAILBOX_TAB_ATTACK = "Attack";

    public static readonly string UI_MAILBOX_TAB_DEFEND = "Defence";

    public static readonly string UI_MAILBOX_MESSAGE = "Message";

    public static readonly string UI_MAILBOX_GIFT = "Gift";

    public static readonly string UI_MAILBOX_FACEBOOK = "Friend";

    public static readonly string UI_MAILBOX_ALLIANCE = "Research";

    public static readonly string UI_MAILBOX_CHOOSE = "Choose";

    public static readonly string UI_MAILBOX_REPLAY = "Replay";

    public static readonly string UI_MAILBOX_REVENGE = "Revenge";

    public static readonly string UI_MAILBOX_NOREPLAY = "No Replay";

    public static readonly string UI_MAILBOX_NOREVENGE = "No Revenge";

    public static readonly string UI_MAILBOX_CHALLENGE = "Challenge";

    public static readonly string UI_MAILBOX_CUP = "Cup";

    public static readonly string UI_MAILBOX_WIN = "Win";

    public static readonly string UI_MAILBOX_LOSE = "Lose";

    public static readonly string UI_MAILBOX_EARN = "Earn";

    public static readonly string UI_MAILBOX_LOST = "Lose";

    public static readonly string UI_MAILBOX_MESSAGE_CONFIRM = "Confirm";

    /// <summary>
    /// The runs of spaces between placeholders are part of the template. It takes three arguments.
    /// </summary>
    public static readonly string UI_MAILBOX_BATTLERECORD_FORMAT_1 = "{0}  Lv {1}      {2}";

    /// <summary>
    /// Four arguments: 120, 500, 300 and 2 give "PointS 120  Gold 500 Food 300 Star 2", keeping the
    /// double space after the first value.
    /// </summary>
    public static readonly string UI_MAILBOX_BATTLERECORD_FORMAT_2 = "PointS {0}  Gold {1} Food {2} Star {3}";

    public static readonly string UI_MAILBOX_BATTLERECORD_ATTACKWIN = "Your Attack Win";

    public static readonly string UI_MAILBOX_BATTLERECORD_ATTACKLOST = "Your Attack Lost";

    public static readonly string UI_MAILBOX_BATTLERECORD_DEFENSEWIN = "Your Defense Win";

    public static readonly string UI_MAILBOX_BATTLERECORD_DEFENSELOST = "Your Defense Lost";

    public static readonly string UI_MAILBOX_BATTLERECORD_ATTACK = "Attack";

    public static readonly string UI_MAILBOX_BATTLERECORD_DEFENSE = "Defense";

    public static readonly string UI_MAILBOX_BATTLERECORD_LEVEL = "{0}";

    public static readonly string UI_MAILBOX_BATTLERECORD_NO_REPLAY_DATA = "Sorry! This replay record has been deleted because of timeout.";

    /// <summary>
    /// 3 gives "Day 3".
    /// </summary>
    public static readonly string UI_MAILBOX_DAY_FORMAT = "Day {0}";

    /// <summary>
    /// The percent sign is outside the braces, so it is literal and the value is not scaled. 50
    /// gives "50%", and 0.5 gives "0.5%", not "50%".
    /// </summary>
    public static readonly string UI_MAILBOX_PERCENTAGE = "{0}%";

    public static readonly string UI_MAILBOX_EMPTYHINT = "Mail box is empty.";

    public static readonly string UI_MAILBOX_TARGET_SHIELD = "The target is online. You can not attack online enemies.";

    public static readonly string UI_MAILBOX_TARGET_SHIELD_NO_COLDTIME = "The target is online. You can not attack online enemies.";

    /// <summary>
    /// Same text as UI_MAILBOX_TARGET_SHIELD and UI_MAILBOX_TARGET_SHIELD_NO_COLDTIME, but each is
    /// a separate readonly field.
    /// </summary>
    public static readonly string UI_MAILBOX_TARGET_ONLINE = "The target is online. You can not attack online enemies.";

    public static readonly string COLLECTRESOURCE_FOOD_IS_FOOL = "Your Food is full.Please upgrade Castle Level to raise the max food caps.";

    public static readonly string COLLECTRESOURCE_GOLD_IS_FOOL = "Your Gold is full.Please upgrade Castle Level to raise the max gold caps.";

    public static readonly string COLLECTRESOURCE_GOLDANDFOOD_IS_FOOL = "Your Gold and Food are full. Please upgrade Castle Level to raise the max caps.";

    public static readonly string UI_MAILBOX_ALLIANCE_INVIATION_SUCCESS = "Join Team Success.";

    public static readonly string UI_MAILBOX_ALLIANCE_INVIATION_FAIL = "Join Team failure.";

    public static readonly string UI_MAILBOX_ALLIANCE_INPUT_INVIATION_CODE = "Invitation Code";

    public static readonly string UI_MAILBOX_ALLIANCE_ENTER_GIFT_CODE = "Enter Gift Code";

    public static readonly string UI_MAILBOX_ALLIANCE_MY_FRIEND = "My Friend:";

    public static readonly string UI_MAILBOX_ALLIANCE_MY_INVIATION_CODE = "Inviation Code";

    public static readonly string UI_MAILBOX_ALLIANCE_MEMBERS = "Partners";

    public static readonly string UI_MAILBOX_ALLIANCE_SUB_MEMBERS = "Researcher";

    public static readonly string UI_MAILBOX_ALLIANCE_EDIT = "Edit";

    public static readonly string UI_MAILBOX_ALLIANCE_DONE = "Done";

    public static readonly string UI_MAILBOX_ALLIANCE_GET = "Get";

    public static readonly string UI_MAILBOX_ALLIANCE_RECEIVE = "Receive";

    public static readonly string UI_MAILBOX_ALLIANCE_DELETE = "Remove";

    public static readonly string UI_MAILBOX_ALLIANCE_LEAVE = "Exit\nTeam";

    public static readonly string UI_MAILBOX_ALLIANCE_DELETE_DENY = "You can't remove your last partner.";

    public static readonly string UI_MAILBOX_ALLIANCE_DELETE_INFO = "Removering partner will lost their research points and can not hire the same people again. Confirm to remove?";

    public static readonly string UI_MAILBOX_ALLIANCE_DELETEING = "X";

    public static readonly string UI_MAILBOX_ALLIANCE_LEVY = "Research";

    public static readonly string UI_MAILBOX_ALLIANCE_NO_MEMBER = "Research points depend on partners get win in Attack. More partners join you team will let your research get faster.";

    /// <summary>
    /// 3 gives "LV 3", with a space, unlike UI_HINT_LV's "LV3".
    /// </summary>
    public static readonly string UI_MAILBOX_ALLIANCE_LEVEL = "LV {0}";

    /// <summary>
    /// Literal percent after the value: 80 gives "Process 80%".
    /// </summary>
    public static readonly string UI_MAILBOX_ALLIANCE_GET_HINT = "Process {0}%";

    public static readonly string UI_MAILBOX_ALLIANCE_LEVY_POINT = "Points";

    public static readonly string UI_MAILBOX_ALLIANCE_NO_RESEARCH = "Please select one research target";

    public static readonly string UI_MAILBOX_ALLIANCE_NOTHINGTOGET = "There is no research point.";

    public static readonly string UI_MAILBOX_RESEARCH_GIVE_UP = "Give up";

    public static readonly string UI_MAILBOX_RESEARCH_GIVE_UP_INFO = "If you give up the research, you need to select a new target. Confirm to do this？";

    public static readonly string UI_MAILBOX_RESEARCH_NO_GOAL = "No target";

    public static readonly string UI_MAILBOX_RESEARCH_SUCCESS_TITLE = "Research Success";

    public static readonly string UI_MAILBOX_RESEARCH_SUCCESS_INFO = "Research Success. You get the research item！";

    public static readonly string UI_MAILBOX_RESEARCH_FAIL_TITLE = "Research failure";

    public static readonly string UI_MAILBOX_RESEARCH_FAIL_INFO = "Research failure. Please select a new target！";

    public static readonly string UI_MAILBOX_RESEARCH_UNDERSHOOT_TITLE = "Warning";

    /// <summary>
    /// The percentage is text only. Nothing in this class compares any progress value with it.
    /// </summary>
    public static readonly string UI_MAILBOX_RESEARCH_UNDERSHOOT_INFO = "Research process needs to reach 80%.";

    public static readonly string UI_MAILBOX_RESEARCH_TITLE = "Please select one research target";

    /// <summary>
    /// The run of spaces before {0} is part of the value. 50 gives "Refresh      50".
    /// </summary>
    public static readonly string UI_MAILBOX_RESEARCH_REFRESH = "Refresh      {0}";

    public static readonly string UI_MAILBOX_RESEARCH_REFRESH_TITLE = "Retry";

    /// <summary>
    /// 50 gives "Spend 50 diamonds to refresh all research targets.".
    /// </summary>
    public static readonly string UI_MAILBOX_RESEARCH_REFRESH_INFO = "Spend {0} diamonds to refresh all research targets.";

    public static readonly string UI_MAILBOX_RESEARCH_RESULT_TITLE = "Research result";

    public static readonly string UI_MAILBOX_RESEARCH_RESULT_INFO = "If research process doesn't reach 100%, the research might be failed. Confirm to do this？";

    public static readonly string UI_MAILBOX_RESEARCH_GOAL_POINT = "Points： {0}";

    public static readonly string UI_MAILBOX_RESEARCH_GOAL = "Target";

    public static readonly string UI_MAILBOX_RESEARCH_REFRESH_TIME = "Refresh:";

    public static readonly string UI_MAILBOX_RESEARCH_JOIN_INFO_GET_DIAMONDS = "Join other player's research team can get some diamonds.";

    public static readonly string UI_MAILBOX_RESEARCH_JOIN_INFO_NO_DIAMONDS = "Confirm to join this research.";

    /// <summary>
    /// Non-English text with a single placeholder.
    /// </summary>
    public static readonly string UI_MAILBOX_RESEARCH_LIMIT_ITEM_NUM = "今日限量{0}次";

    public static readonly string UI_MAILBOX_LOGIN_DAYS_FORMAT = "{0} days";

    /// <summary>
    /// Only the first number varies, and "/30d" is fixed text in its own color span. 12 gives "12
    /// [FF8A00]/30d[-]".
    /// </summary>
    public static readonly string UI_MAILBOX_LOGIN_AddDAY_FORMAT = "{0} [FF8A00]/30d[-]";

    /// <summary>
    /// 5 gives "5d left to complete".
    /// </summary>
    public static readonly string UI_MAILBOX_LOGIN_15DAY_LEFT_TO_COMPLITE = "{0}d left to complete";

    public static readonly string UI_MAILBOX_LOGIN_LAST_DAY_IS_TODAY = "ends today";

    public static readonly string UI_MAILBOX_Alliance_RESFULLMSG = "Storage of Gold or Stone is full. You can't get it from contribution storage.";

    public static readonly string UI_MAILBOX_Alliance_STORAGE_HAS_FULL = "Research point has full.";

    public const string OPTION_UI_OPTION_TITLE = "Option";

    public const string OPTION_UI_CREDITS_TITLE = "The Credits";

    public const string OPTION_UI_OFFICIALSITE_TITLE = "Official Site";

    public const string OPTION_UI_SERVICEMAIL_TITLE = "Service Mail";

    public const string OPTION_UI_TUTORIAL_TITLE = "Tutorial";

    public const string OPTION_UI_BGM_TITLE = "BGM";

    public const string OPTION_UI_NOTIFY_TITLE = "Notification";

    public const string OPTION_UI_BULLETIN_TITLE = "Bulletin";

    public const string OPTION_UI_COUPON_TITLE = "Coupon";

    public const string OPTION_UI_REPORT_TITLE = "Report";

    /// <summary>
    /// The six OPTION_ ON/OFF consts hold the same two texts in three pairs. Each is its own const,
    /// so editing one changes only the readers of that name.
    /// </summary>
    public const string OPTION_BGM_ON = "ON";

    public const string OPTION_BGM_OFF = "OFF";

    public const string OPTION_NOTIFY_ON = "ON";

    public const string OPTION_NOTIFY_OFF = "OFF";

    public const string OPTION_MESSAGE_ON = "ON";

    public const string OPTION_MESSAGE_OFF = "OFF";

    public const string OPTION_WIKI_TITLE = "Tutorial";

    public const string OPTION_OFFICIAL_SUBJECT = "User question";

    public const string OPTION_OFFICIAL_BODY = "Hi! My question is:";

    public const string OPTION_UI_BindFB = "Binding FB";

    public const string OPTION_UI_SwitchAccount = "Switch Account";

    /// <summary>
    /// Three entries with indices 0 to 2. The order fixes which text each index returns, and the
    /// elements can be overwritten despite readonly.
    /// </summary>
    public static readonly string[] OPTION_BindFB = new string[] { "Success", "This facebook ID has been bound to another account. Once you login using facebook ID, your original character ID will be deleted. Confirm to switch login ID without saving?", "Not logged fb" };

    public const string OPTION_UI_GAME_ID = "GAME ID: ";

    public const string OPTION_UI_GAME_CODE = "Code: ";

    /// <summary>
    /// One argument with no padding: "AB12" gives "Kakao ID:AB12".
    /// </summary>
    public const string OPTION_UI_SOCIAL_ID = "Kakao ID:{0}";

    public const string OPTION_UI_SOCIAL_LOGOUT = "Logout";

    public const string OPTION_UI_SOCIAL_DEREGISTER = "Deregister";

    /// <summary>
    /// The \n puts the parenthesized note on a second line.
    /// </summary>
    public const string OPTION_UI_SOCIAL_DEREGISTER_EXPLATION = "Confirm to delet this character?\n(All game data will be deleted)";

    public const string OPTION_UI_SOCIAL_DEREGISTER_CONFIRM = "Confirm to delet all data?";

    public const string UI_POLICY_TITLE = "Terms and Conditions";

    public const string UI_POLICY_ACCEPTED = "I have read & accepted.";

    public const string UI_POLICY_AGREE = "Agree";

    public const string UI_STRENGTHEN_BUY_BUFF_TITLE = "Harvest booster";

    public const string UI_STRENGTHEN_REBUY_BUFF_MESSAGE = "You have to wait until one program finished.";

    public const string UI_STRENGTHEN_FOOD_IS_FULL = "Food storage has full.";

    public const string UI_STRENGTHEN_STONE_IS_FULL = "Gold storage has full.";

    public const string UI_STRENGTHEN_NOT_ENOUGH_DIAMONDS = "Not enough Diamonds";

    public const string UI_STRENGTHEN_DATA_ERROR = "DATA error";

    public const string UI_STRENGTHEN_NO_SPACE = "There is NO SPACE";

    public const string UI_STRENGTHEN_GET = "GET!!";

    public const string UI_STRENGTHEN_KEEPING = "Keeping...";

    public const string UI_STRENGTHEN_STRING = "{0}";

    /// <summary>
    /// The caller supplies the bare hex code, because the template adds the brackets and the
    /// closing [-]. "FF0000" and "Hi" give "[FF0000]Hi[-]".
    /// </summary>
    public const string UI_STRENGTHEN_STRING_WITH_COLOR = "[{0}]{1}[-]";

    public const string UI_STRENGTHEN_YOU_CAN_GET = "You can get...";

    public const string UI_PAYMENT_TITLE = "Payment Options";

    public const string UI_PAYMENT_GOOGLE_PLAY = "Google Play";

    public const string UI_PAYMENT_MY_CARD = "My Card";

    /// <summary>
    /// No space before "Points": 150 gives "(150Points)".
    /// </summary>
    public const string UI_PAYMENT_MY_CARD_POINT = "({0}Points)";

    public const string UI_ONLINESTORE_TITLE = "Title";

    public const string UI_ONLINESTORE_BUY = "Buy";

    public static readonly string UI_ONLINESTORE_PURCHASE = "Purchase";

    public const string UI_ONLINESTORE_SHOP = "Shop";

    public const string UI_ONLINESTORE_PURCHASEERROR_TITLE = "Purchase false";

    public const string UI_ONLINESTORE_PURCHASEERROR_STATE = "Purchase false Please Try Again";

    public const string UI_ONLINESTORE_COLD_DOWN = "ColdDown:";

    public const string UI_ONLINESTORE_DIAMONDS = "Diamonds";

    public const string UI_ONLINESTORE_LOADING = "Loading";

    public static readonly string UI_ONLINESTORE_EMPTYHINT = "No sale.";

    /// <summary>
    /// The \n splits the text into two lines. As static readonly, it is read at run time.
    /// </summary>
    public static readonly string UI_ONLINESTORE_IAPDISABLED = "Sorry. You can not make payments currently.\nPerhaps you disable the IAP function.";

    public static readonly string UI_ONLINESTORE_PURCHASING_SUCCESSFUL = "Purchasing Successful";

    public static readonly string UI_ONLINESTORE_PURCHASING_FAILED = "Purchasing Failed";

    public static readonly string UI_ONLINESTORE_PURCHASING_CANCELLED = "Purchasing Cancelled";

    /// <summary>
    /// Holds an ISO 4217 currency code, three letters, not a symbol. UI_ONLINESTORE_PRICE_SYMBOL
    /// holds a single sign character instead.
    /// </summary>
    public const string CURRENCY_COMMON = "USD";

    public const string BUYING_SUCCESS = "Buy Success";

    /// <summary>
    /// The UI_RIBON_KIND_ fields are six separate consts numbered 1 to 6. The numbers belong to the
    /// names and do not index anything.
    /// </summary>
    public const string UI_RIBON_KIND_1 = "New";

    public const string UI_RIBON_KIND_2 = "Time";

    public const string UI_RIBON_KIND_3 = "On sale";

    public const string UI_RIBON_KIND_4 = "Limit";

    public const string UI_RIBON_KIND_5 = "Gift";

    public const string UI_RIBON_KIND_6 = "First Double";

    public const string UI_ORI_PRIZE = "Price";

    public const string UI_SP_PRIZE = "Now";

    /// <summary>
    /// 3 gives "Today Limited:3". UI_ONLINE_LIMIT below has the same shape without "Today".
    /// </summary>
    public const string UI_ONLINE_DAILYLIMIT = "Today Limited:{0}";

    public const string UI_ONLINE_LIMIT = "Limited:{0}";

    public const string UI_FUDAI_ITEMNAME = "[fffce1]{0}[-]";

    /// <summary>
    /// 5 gives "[f4e056]x 5[-]", with a space after the x, unlike "{0} x{1}".
    /// </summary>
    public const string UI_FUDAI_ITEMDESR = "[f4e056]x {0}[-]";

    public const string UI_FUDAI_TITLE1 = "Get one item by random.";

    public const string UI_FUDAI_TITLE2 = "Get all";

    public const string UI_FUDAI_TITLE3 = "You Get this item.";

    /// <summary>
    /// The placeholder sits directly before "Space" with no separator. The caller's value and
    /// "Space" join into one word unless the value ends with a space.
    /// </summary>
    public const string UI_ONLINESTORE_PATCHMSG = "{0}Space not enough, please make some space and restart game.";

    public const string UI_ONLINESTORE_DEFAULT_DESR = "Tap icon to see the explanation.";

    public const string UI_ONLINESTORE_COUPON_DESR = "Enter Coupon Number to get the gift.";

    public const string UI_OSTORE_FEEDBACK_DESR1 = "Congratulation!";

    /// <summary>
    /// Spaces on both sides of the x: "Gem" and 3 give "Gem x 3", unlike
    /// UI_BATTLECOUNT_ITEM_FORMAT_PLUS.
    /// </summary>
    public const string UI_OSTORE_FEEDBACK_DESR2 = "{0} x {1}";

    public const string UI_ONLINESTORE_TAB1 = "Hot";

    public const string UI_ONLINESTORE_TAB2 = "Special";

    public const string UI_ONLINESTORE_TAB3 = "Present";

    public const string UI_ONLINESTORE_TAB4 = "MyCard";

    public const string UI_ONLINESTORE_TAB5 = "Coupon";

    public const string UI_ONLINESTORE_CD = "Cool Down";

    public const string UI_ONLINESTORE_OVER_CAPACITY = "Over Capacity";

    public const string UI_ONLINESTORE_STORAGE_FULL = "Storage Full";

    /// <summary>
    /// Four numbered paragraphs separated by \n escapes. The arrows and square brackets are plain
    /// characters, and with no braces the text passes through string.Format unchanged.
    /// </summary>
    public const string UI_ONLINESTORE_MYCARD_CONTENT = "1.MyCard's routine maintenance time is every Monday 8am to 9.30am, top-up will unable to use while maintenance.\n2.MyCard top-up : Please select [MyCard top-up/Micro Payment] → After select any amount, screen will be transform → Select [MyCard top-up] → Input card password to complete transaction.\n3.Micro Payment : Please select [MyCard top-up/Micro Payment] → After select any amount, screen will be transform, select payment methods to complete transaction.\n4.The price and MyCard value must be exactly same.";

    public const string UI_ONLINESTORE_MYCARD_PURCHASE = "MyCard Payment";

    public const string UI_COUPON_INPUT = "";

    public const string UI_COUPON_GET = "Get";

    public const string UI_COUPON_CANCEL = "Cancel";

    public const string COUPON_PASSWORD_ERROR = "Invalid Numbers";

    /// <summary>
    /// A single character, U+20A9 WON SIGN. It differs from CURRENCY_COMMON, which is a letter
    /// code.
    /// </summary>
    public const string UI_ONLINESTORE_PRICE_SYMBOL = "₩";

    public const string COUPON_ERROR = "Invalid Numbers";

    public const string COUPON_HAVE_BEEN_USED = "Coupon has been used";

    public const string COUPON_FAILURE = "Invalid Numbers";

    public const string UI_RANK_TITLE_RANK = "Rank";

    public const string UI_RANK_NOAVAILABLEUNITS = "No Rank";

    public const string UI_RANK_NOFRIENDS = "No Friends";

    public const string UI_RANK_LOADINGUNITS = "Loading...";

    /// <summary>
    /// 3 gives "Rank Lv3".
    /// </summary>
    public const string UI_RANK_TAB_GLOBAL = "Rank Lv{0}";

    public const string UI_RANK_TAB_FACEBOOK = "Facebook";

    public const string UI_RANK_TAB_TWITTER = "Twitter";

    public const string UI_RANK_TAB_RANKREWARD = "Rank Event";

    public const string UI_RANK_TAB_RULE = "Rule";

    public const string UI_RANK_LABLEVISITBUTTON = "Visit";

    public const string UI_RANK_NEXTPAGE = ">>";

    public const string UI_RANK_PREPAGE = "<<";

    /// <summary>
    /// Holds the same text that UI_RANKPAGE gives for the arguments 1 and 1.
    /// </summary>
    public const string UI_RANK_DEFAULT_PAGE = "1/1";

    public const string LVSTRING = "LV:";

    /// <summary>
    /// 2 and 5 give "2/5". UI_EVENTRANK_PAGE holds the same template as a separate const.
    /// </summary>
    public const string UI_RANKPAGE = "{0}/{1}";

    public const string UI_RANK_MYRANK = "My\nRank";

    public const string UI_RANK_GOLD_DRAGON = "Golden Dragon";

    public const string UI_RANK_GOLD_DRAGON_CAN_GET = "For Top 1";

    public const string UI_RANK_SILVER_DRAGON = "Silver Dragon";

    public const string UI_RANK_SILVER_DRAGON_CAN_GET = "For Top 2~5";

    public const string UI_RANK_BLACK_DRAGON = "Black Dragon";

    public const string UI_RANK_BLACK_DRAGON_CAN_GET = "For Top 6~10";

    public const string UI_RANK_RANKREWARD_COUNT = "※ Recalculate everyday";

    public const string UI_RANK_PRIZE_FOR = "Prize for";

    public const string UI_RANK_RANKREWARD_DASH = "-";

    /// <summary>
    /// These rank bounds are strings, not numbers. Arithmetic or comparison needs a parse first;
    /// int.Parse of UI_RANK_RANKREWARD_RANK_10 gives 10.
    /// </summary>
    public const string UI_RANK_RANKREWARD_RANK_2 = "2";

    public const string UI_RANK_RANKREWARD_RANK_5 = "5";

    public const string UI_RANK_RANKREWARD_RANK_6 = "6";

    public const string UI_RANK_RANKREWARD_RANK_10 = "10";

    /// <summary>
    /// The level number gets its own color span: 3 gives "Daily Rank Lv[FF0000]3[-] Top100 can get
    /// a gift.".
    /// </summary>
    public const string UI_RANK_DALLYREWARD_INFO = "Daily Rank Lv[FF0000]{0}[-] Top100 can get a gift.";

    public const string UI_RANK_LEVEL_MAX = "MAX";

    public const string UI_RANK_FIGHTSELF_TRY = "Try";

    public const string UI_RANK_CHOOSE_HEAD = "Choose Head Icon";

    public const string UI_RANK_JOINTEAM = "Join";

    public const string UI_EVENTMENU_TITLE = "Event";

    public const string UI_EVENTMENU_REFRESH = "Refresh";

    public const string UI_EVENTMENU_RETRY = "X";

    /// <summary>
    /// A digit held as a string in a static readonly field, not an int.
    /// UI_EVENTMENU_RETRYCOST_EMPTY below holds the same text.
    /// </summary>
    public static readonly string UI_EVENTMENU_RETRYCOST = "0";

    public static readonly string UI_EVENTMENU_RETRYCOST_EMPTY = "0";

    public const string UI_EVENTMENU_CHELLENGE = "Challenge:";

    public const string UI_EVENTMENU_AWARD = "Award:";

    public const string UI_EVENTMENU_SELECT = "Select Challenger:";

    public const string UI_EVENTMENU_INTRO = "Challenge opponents, have access to the legendary props army.";

    public const string UI_EVENTMENU_SCORE = "Score:";

    public const string UI_EVENTMENU_NOAVAILABLEEVENT = "No Available Event";

    public const string UI_EVENTMENU_GLORIOUSBATTLE_EVENT = "Glorious Battle";

    public const string UI_EVENTMENU_PRESET_EVENT = "PreSet";

    /// <summary>
    /// 3 gives "GO(3)".
    /// </summary>
    public const string UI_EVENTMENU_GO = "GO({0})";

    /// <summary>
    /// Needs eight arguments: indices 0 to 3 form the start and 4 to 7 the end, in the same order.
    /// 1, 2, 3, A, 4, 5, 6, B give "1/2/3 A ~ 4/5/6 B". Fewer than eight throws FormatException.
    /// </summary>
    public const string UI_EVENTMENU_DURINGTIME = "{0}/{1}/{2} {3} ~ {4}/{5}/{6} {7}";

    /// <summary>
    /// A short code rather than display text, like the three GLORY_ _SPRITE_NAME consts after it.
    /// </summary>
    public const string GLORY_RING_SPRITE_NAME = "EQ_c02";

    public const string GLORY_HEAD_DRESS_SPRITE_NAME = "EQ_b07";

    public const string GLORY_NECKLACE_SPRITE_NAME = "EQ_b02";

    public const string GLORY_TREASURE_SPRITE_NAME = "P223";

    public const string GLORY_REFRESH_TREASURE_TIME = "Please Wait 1s.";

    public const string GLORY_RING_NAME = "Ring";

    public const string GLORY_HEAD_DRESS_NAME = "Headdress";

    public const string GLORY_NECKLACE_NAME = "Necklace";

    public const string GLORY_TREASURE_NAME = "Treasure";

    /// <summary>
    /// The text in this group is non-English. Only UI_EVENTMENU_FIGHT_MEDALCOUNT takes an argument,
    /// which goes inside its color span.
    /// </summary>
    public const string UI_EVENTMENU_FIGHT_EVENT_CAPTION = "活動說明：";

    public const string UI_EVENTMENU_FIGHT_MEDALCOUNT = "目前勳章數量：[C11C00]{0}[-]個";

    public const string UI_EVENTMENU_FIGHT_ACTIVETIME = "活動時間：";

    public const string UI_EVENTRANK_TITLE_RANK = "Rank";

    public const string UI_EVENTRANK_NOAVAILABLEUNITS = "No Rank";

    public const string UI_EVENTRANK_TAB_GLORIOUSBATTLE = "Glorious Battle";

    public const string UI_EVENTRANK_TAB_PRESET = "Preset";

    public const string UI_EVENTRANK_LABLEVISITBUTTON = "Visit";

    /// <summary>
    /// UI_EVENTRANK_NEXTPAGE, _PREPAGE, _DEFAULT_PAGE and _PAGE repeat the UI_RANK_ paging texts as
    /// separate consts. An edit to one set does not carry over to the other.
    /// </summary>
    public const string UI_EVENTRANK_NEXTPAGE = ">>";

    public const string UI_EVENTRANK_PREPAGE = "<<";

    public const string UI_EVENTRANK_DEFAULT_PAGE = "1/1";

    public const string UI_EVENTRANK_PAGE = "{0}/{1}";

    public const string UI_EVENTRANK_MYRANK = "My\nRank";

    public const string UI_INVITE_TITLE = "Invite";

    public const string UI_INVITE_DEADLINE = "Time limit: ";

    public const string UI_INVITE_LIMIT = "Total:";

    public const string UI_INVITE_HINT = "Inviting more friends will give you a chance to increase alliances and get more resources.";

    public const string UI_INVITE_HINT_NO_FRIEND = "No friends need to be invited because all of them have already installed this game.";

    /// <summary>
    /// "Friends" gives "Loading Friends List...".
    /// </summary>
    public const string UI_INVITE_HINT_LOADING = "Loading {0} List...";

    /// <summary>
    /// Two color tags with no [-] between them, so the second tag switches the color partway
    /// through the label.
    /// </summary>
    public const string UI_INVITE_BTN_GET = "[445E04]Invite [FFFFFF]Get";

    public const string UI_INVITE_BTN_GET_NO_MONEY = "[445E04]Invite";

    public const string UI_INVITE_BTN_GET_DONE = "[0A2D06]Done";

    public const string UI_INVITE_SHARE_FB_TITLE = "Welcome to Guardian Of Dragons";

    /// <summary>
    /// A fullwidth colon comes before the code: "AB12" gives "...invitation code：AB12.".
    /// </summary>
    public const string UI_INVITE_SHARE_FB_MSG = "Come to join us. This is my invitation code：{0}.";

    public const string UI_EXPLORE_TITLE = "Explore";

    public const string UI_EXPLORE_MSGBOX_TITLE = "You find something.";

    /// <summary>
    /// 2 and 5 give "Send troop to this place. 2/5".
    /// </summary>
    public const string UI_EXPLORE_MSGBOX_DESCRIPTION = "Send troop to this place. {0}/{1}";

    public const string UI_EXPLORE_MSGBOX_FREE = "FREE";

    public const string UI_EXPLORE_DESCRIPTION = "Tap to explore the map and find some treasure...";

    public const string UI_EXPLORE_TODAY = "Today:";

    public const string UI_EXPLORE_NOTREASURE = "Explore failure";

    public const string UI_EXPLORE_NO_ENOUGH_FOOD = "Not enough Food";

    public const string UI_EXPLORE_NO_ENOUGH_GOLD = "Not enough Gold. You can not explore now.";

    public const string UI_EXPLORE_NO_ENOUGH_DIAMOND = "Not enough Diamonds";

    public const string UI_EXPLORE_FULL_TIMES = "Come Back Tomorrow";

    public const string UI_EXPLORE_FREE = "[FFFF66]OK[-]";

    public const string UI_EXPLROE_SPECIAL_MAP = "Special Map";

    public const string UI_EXPLORE_NORMAL_MAP = "Normal Map";

    public const string UI_EXPLORE_FREEHINT = "(Once FREE)";

    public const string UI_EXPLORE_MESSAGEBOX_HINT = "Message";

    /// <summary>
    /// The text ends with \n, so anything appended to it starts on a new line.
    /// </summary>
    public const string UI_EXPLORE_MESSAGEBOX__ERROR_DIAMONDS = "Not enough Food.\n Use diamonds to buy Food?\n";

    public const string UI_EXPLORE_RARE_TITLE = "Rare";

    public const string UI_KAKAO_TITLE = "Kakao";

    public const string UI_KAKAO_NO_RANK = "No Rank.";

    public const string UI_KAKAO_FRIENDS_TAB = "Friends";

    public const string UI_KAKAO_INVITE_TAB = "Invite";

    public const string UI_KAKAO_GIFT = "Gift";

    public const string UI_KAKAO_VISIT = "Visit";

    public const string UI_KAKAO_NO_INVITATION_FRIENDS = "There is no friends.";

    public const string UI_KAKAO_INVITATION_TITLE = "Invite number";

    public const string UI_KAKAO_MSG_TITLE = "Kakao";

    /// <summary>
    /// The square brackets are literal text around the inserted value. string.Format treats only
    /// braces as special, so X gives "Confirm to invite [X]?".
    /// </summary>
    public const string UI_KAKAO_MSG_INVITATION = "Confirm to invite [{0}]?";

    public const string UI_KAKAO_MSG_GIFTCHECK = "Send gift to [{0}]?";

    /// <summary>
    /// Non-English text in this group with no placeholders.
    /// </summary>
    public const string UI_KAKAO_FROM_KAKAO = "通過KakaoTalk發送內容";

    public const string UI_KAKAO_MSG_GIFT_LIMIT = "送禮已達上限(30個)";

    public const string UI_KAKAO_MSG_GIFT_SAMEID = "不能重複送同一個玩家";

    public const string UI_KAKAO_MSG_GIFT_ERRORID = "此玩家非你的好友";

    /// <summary>
    /// Same text as UI_KAKAO_BTN_GET_NO_MONEY, but each const is edited separately.
    /// </summary>
    public const string UI_KAKAO_BTN_GET = "[440101]Invite";

    public const string UI_KAKAO_BTN_GET_NO_MONEY = "[440101]Invite";

    public const string UI_KAKAO_BTN_GET_DONE = "[0A2D06]Done";

    public const string UI_KAKAO_MSG_HINT_OPTION = "Setting gift message ON / OFF in Option.";

    /// <summary>
    /// Computed by string.Format during type initialization, which a const cannot hold, hence
    /// static readonly. The result is fixed once the class is initialized.
    /// </summary>
    public static readonly string KAKAO_INVITE_MSG_TITLE = string.Format("{0} 초대", "Kakao");

    public static readonly string KAKAO_GIFT_MSG_TITLE = string.Format("{0} 선물", "Kakao");

    public static readonly string KAKAO_ERROR_MSG_14 = "메시지 수신을 차단한 사용자입니다.";

    /// <summary>
    /// Static field initializers run in textual order, so this copies the already set
    /// KAKAO_ERROR_MSG_14. If it were moved above that declaration it would read null.
    /// KAKAO_ERROR_MSG_17 depends on the same order.
    /// </summary>
    public static readonly string KAKAO_ERROR_MSG_16 = KAKAO_ERROR_MSG_14;

    public static readonly string KAKAO_ERROR_MSG_17 = KAKAO_ERROR_MSG_14;

    public static readonly string KAKAO_ERROR_MSG_31 = "초대메시지를 보낼 수 없는 사용자입니다. 초대메시지는 같은 수신자에게는 30일에 1번만 보낼 수 있습니다.";

    public static readonly string KAKAO_ERROR_MSG_32 = "초대 메세지 1일 쿼터 초과";

    public static readonly string KAKAO_DELETE_ROLE_MESSAGE_ERROR_1 = "Please leave guild first.";

    /// <summary>
    /// Non-English text with no placeholder. It is static readonly.
    /// </summary>
    public static readonly string PUPUAPI_GUESTLOGIN_FAIL = "MiriNix訪客登入失敗";

    public const string NOTIFY_TITLE = "Guardian of Dragon";

    /// <summary>
    /// Two arguments followed by a fullwidth exclamation mark. "Farm" and 3 give "Farm has upgrade
    /// to Lv3！".
    /// </summary>
    public const string NOTIFY_BUILD_LVUP = "{0} has upgrade to Lv{1}！";

    public const string NOTIFY_BUILD_RESOURCEFULL = "Your resources can be harvested now！";

    public const string NOTIFY_OFFLINE_TWODAYS = "We need your lead！Please come back！";

    public const string NOTIFY_TRANING_FINISHED = "Training Finished!!";

    /// <summary>
    /// A file name, not display text. The .dat extension is part of the value.
    /// </summary>
    public const string NOTIFY_SAVE_NAME = "localNotification.dat";

    /// <summary>
    /// "Knights" and 4 give "Knights has update to Level4!!".
    /// </summary>
    public const string NOTIFY_TROOP_UPDATE = "{0} has update to Level{1}!!";

    public const string NOTIFY_EXPLORATION = "Exploration is once free now. Come to try!!";

    public const string CASH_FLOW_PURCHASE_PRODUCT_TITLE = "Purchase";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_DATA_FAIL = "Purchase data error";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_ORDERS_ALREADY_EXIST = "Your order has existed.";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_NOT_SUPPORT = "Your device does't support this service.";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_PRODUCT_NOT_CURRENT = "Product data error";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_SERVER_MAINTENANCE = "Cash Server Maintance";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_STORED_VALUE_FAILURE = "Deposit Failed";

    /// <summary>
    /// 7 gives "Purchase failed (error code:7)".
    /// </summary>
    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_PURCHASE_FAIL = "Purchase failed (error code:{0})";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_PURCHASE_CANCELLED = "Purchase cancelled";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_PURCHASE_RETRY = "Please try again.";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_PURCHASING = "Processing";

    public const string CASH_FLOW_PURCHASE_PRODUCT_MESSAGE_PARAMETER_ERROR = "Data Error";

    public const string UI_BUILD_NAME_MINE = "Mine";

    public const string UI_BUILD_NAME_FARM = "Farm";

    public const string UI_BUILD_NAME_LEVEL = "Level";

    public const string UI_RETRIEVE_TITLE = "Surpise Today";

    public const string UI_RETRIEVE_SUBTITLE = "Choose one to retrieve lost resources.";

    public const string UI_CHALLENGE_TITLE = "Challenge";

    public const string UI_CHALLENGE_INFO = "Your choose and opponents' strength \neffect the bonus.";

    public const string UI_CHALLENGE_CAREFUL_TITLE = "Cautiously";

    public const string UI_CHALLENGE_BRAVE_TITLE = "Bravely";

    public const string UI_CHALLENGE_IF_WIN = "If you win...";

    public const string UI_CHALLENGE_ITEM_ERROR = "Not Enough Flags";

    public const string UI_CHALLENGE_ERROR = "Challenge Error";

    /// <summary>
    /// The BUILDMODE_ fields from here are plain mutable statics. Any code can reassign them at run
    /// time, unlike the const groups before them.
    /// </summary>
    public static string BUILDMODE_TITLE = "Edit mode";

    public static string BUILDMODE_ERROR_NOSTART = "There must be roads linking to the entrance.";

    public static string BUILDMODE_ERROR_ROADCOUNT = "The number of roads over the limit.";

    public static string BUILDMODE_ERROR_ROADCONNECT = "There are still some roads not linking to the entrance.";

    public static string BUILDMODE_ERROR_BUILD = "There are still some buildings not linking to roads. Please let red builgings link to roads.";

    public static string BUILDMODE_ERROR_NODRAGON = "Please set the Dragon in your city.";

    public static string BUILDMODE_ERROR_NOCASTLE = "Please set the Castle in your city.";

    public static string BUILDMODE_ERROR_NOIDENTIFY = "Unidentified thing.";

    public static string BUILDMODE_ERROR_NEWBUILDTROOP = "Under edit mode \n New building can not set troops.";

    public static string BUILDMODE_RECYCLEALL_COMFIRM = "Confirm to recycle all buildings and roads.";

    public static string BUILDMODE_REFUSE_RECYCLE_START_ROAD = "You can't recycle the first road.";

    public static string BUILDMODE_REFUSE_MOVE_START_ROAD = "You can't move the first road";

    public static string BUILDMODE_REFUSE_BARRIER_SET_START_ROAD = "You can't set any block on the first road.";

    public static string BUILDMODE_REFUSE_DRAGON_SET_START_ROAD = "You can't set the Dragon on the first road!";

    public static string BUILDMODE_CANCEL_COMFIRM = "Your current building layout will be restored to original, Confirm to exit?";

    public static string BUILDMODE_ERROR_COST = "Editing Data Error";

    public static string BUILDMODE_ERROR_NOTENOUGHRES = "Not enough Gold";

    /// <summary>
    /// This message and the three below it each end with \n, so text joined after them begins on a
    /// new line.
    /// </summary>
    public static string BUILDMODE_ERROR_DIAMONDS = "Not enough Gold.\n Finish building immediately?\n";

    public static string UPGRADEMODE_ERROR_DIAMONDS = "Not enough Gold.\n Use diamonds to buy gold?\n";

    public static string UNLOCKTECH_ERROR_DIAMONDS = "Not enough Gold.\n Unlock this technology immediately?\n";

    public static string RESOURCE_ERROR_DIAMONDS = "Not enough Resource.\n Use diamonds to buy gold?\n";

    public static string BUILDMODE_ERROR_ROADCONNECT_TALK = "Roads should link\n to magic start point.";

    public static string BUILDMODE_ERROR_BUILDCONNECT_TALK = "Need Unused Road.";

    /// <summary>
    /// 3 gives "LV3".
    /// </summary>
    public static string UI_MENUBUILD_RECYCLEBUILD = "LV{0}";

    public static string BUILDMODE_RECYCLE_OK = "O.K";

    public static string BUILDMODE_RECYCLE_CANCEL = "Cancel";

    public static string BUILMODE_DRAG_TITLE = "Drag mode";

    public static string BUILDMODE_DELETE_TITLE = "Delete mode";

    public static readonly string UI_HINT_COMMON_TITLE = "Message";

    public static readonly string UI_HINT_LV = "LV{0}";

    public static readonly string UI_HINT_CAP_HP = "Hitpoints";

    public static readonly string UI_HINT_HP = "{0}";

    /// <summary>
    /// The plus is literal. 500 and 50 give "500 + 50", and no sum is computed.
    /// </summary>
    public static readonly string UI_HINT_HP_PLUS = "{0} + {1}";

    public static readonly string UI_HINT_CAP_ATK = "Unit Damages";

    public static readonly string UI_HINT_ATK = "{0}";

    public static readonly string UI_HINT_MAX_FOOD = "Max Food";

    public static readonly string UI_HINT_CAP_FOOD = "Food";

    public static readonly string UI_HINT_FOOD = "{0}/hour";

    /// <summary>
    /// Only the number is colored, and "/hour" follows the [-]. 100 gives "[FDCB1E]100[-]/hour".
    /// </summary>
    public static readonly string UI_HINT_FOOD_COLOR = "[FDCB1E]{0}[-]/hour";

    public static readonly string UI_HINT_CAP_FOODCAP = "Capacity";

    public static readonly string UI_HINT_FOODCAP = "{0}";

    public static readonly string UI_HINT_FOODCAP_COLOR = "[FDCB1E]{0}";

    public static readonly string UI_HINT_MAX_METAL = "Max Gold";

    public static readonly string UI_HINT_CAP_METAL = "Gold";

    public static readonly string UI_HINT_METAL = "{0}/hour";

    public static readonly string UI_HINT_METAL_COLOR = "[FDCB1E]{0}[-]/hour";

    public static readonly string UI_HINT_CAP_METALCAP = "Capacity";

    public static readonly string UI_HINT_METALCAP = "{0}";

    public static readonly string UI_HINT_METALCAP_COLOR = "[FDCB1E]{0}";

    public static readonly string UI_HINT_CAP_STATIONTROOP = "Max Unit";

    public static readonly string UI_HINT_STATIONTROOP = "+{0}";

    public static readonly string UI_HINT_CAP_LEAD = "Troop-used";

    public static readonly string UI_HINT_LEAD = "+{0}";

    public static readonly string UI_HINT_CAP_TROOPSCHEDULE = "Troop Schedule";

    /// <summary>
    /// 2 and 3 give "2 x 3".
    /// </summary>
    public static readonly string UI_HINT_TROOPSCHEDULE = "{0} x {1}";

    public static readonly string UI_HINT_CAP_ACTDIS = "Range";

    /// <summary>
    /// 1 and 4 give "1 - 4", with spaces around the hyphen, unlike UI_LVUP_FORMAT_RANGE's "1~4".
    /// </summary>
    public static readonly string UI_HINT_MAX_ACTDIS = "{0} - {1}";

    public static readonly string UI_HINT_CAP_ACTNUM = "Hit";

    public static readonly string UI_HINT_MAX_ACTNUM = "{0}";

    public static readonly string UI_HINT_CAP_ROAD = "Max Road";

    public static readonly string UI_HINT_ROAD = "{0}";

    public static readonly string UI_HINT_CAP_PVPGOLDRUSH = "Attack Gold Rush";

    public static readonly string UI_HINT_PVPGOLDRUSH = "+{0}";

    public static readonly string UI_HINT_BTN_UPGRADE = "Upgrade";

    public static readonly string UI_HINT_BTN_HPPLUS = "Strengthen";

    public static readonly string UI_HINT_BTN_REMOVE = "Remove";

    public static readonly string UI_HINT_BTN_UPGRADECANCEL = "Cancel";

    public static readonly string UI_HINT_BTN_UPGRADENOW = "Finish Now";

    public static readonly string UI_HINT_UPGRADECLICK_TITLE = "Upgrade";

    /// <summary>
    /// The numeric suffixes in these UI_HINT_UPGRADECLICK_ names are part of each identifier. They
    /// do not form an array or index.
    /// </summary>
    public static readonly string UI_HINT_UPGRADECLICK_001 = "Building is upgrading";

    public static readonly string UI_HINT_UPGRADECLICK_002 = "Building upgrades already full schedule";

    public static readonly string UI_HINT_UPGRADECLICK_003 = "Not enough Gold";

    public static readonly string UI_HINT_UPGRADECLICK_004 = "Not enough Dragon level";

    public static readonly string UI_HINT_UPGRADECLICK_005 = "Not enough Crystal";

    public static readonly string UI_HINT_UPGRADECLICK_006 = "Not enough Diamonds";

    public static readonly string UI_HINT_UPGRADECLICK_009 = "Message";

    public static readonly string UI_HINT_UPGRADECLICK_010 = string.Empty;

    public static readonly string UI_HINT_UPGRADECLICK_011 = "The building's Level has reached max. ";

    public static readonly string UI_HINT_CANCELUPGRADE_TITLE = "Cancel upgrading";

    /// <summary>
    /// The \n puts the no-refund notice on a second line.
    /// </summary>
    public static readonly string UI_HINT_CANCELUPGRADE_CONTENT = "Confirm to cancel upgrade?\nSorry, it is no refund.";

    public static readonly string UI_HINT_HPPLUS_TITLE = "Strengthen";

    public static readonly string UI_HINT_HPPLUS_FULL = "No longer be able to strengthen";

    public static readonly string UI_HINT_HPPLUSCLICK_001 = "Strengthen data error";

    public static readonly string UI_HINT_HPPLUSCLICK_002 = "Not enough Gold";

    /// <summary>
    /// These four pieces have no placeholders. The second holds only an opening color tag, and the
    /// third holds only a line break.
    /// </summary>
    public static readonly string UI_BEGINER_PVP_LOSE_MESSAGE_1 = "   We are defeated by ";

    public static readonly string UI_BEGINER_PVP_LOSE_MESSAGE_2 = "[ff0000]";

    public static readonly string UI_BEGINER_PVP_LOSE_MESSAGE_3 = "\n";

    public static readonly string UI_BEGINER_PVP_LOSE_MESSAGE_4 = "   Please revenge for us.";

    public static readonly string UI_MB_UNTITLED = "Message";

    public static readonly string UI_MB_SYSTEM_REFRESH = "System refresh";

    /// <summary>
    /// A static readonly "OK", while KAKAO_OK and UI_ENDBUILD_BUTTON_OK hold the same text as
    /// consts. They differ in how a changed value reaches callers.
    /// </summary>
    public static readonly string UI_COMMON_OK = "OK";

    public static readonly string UI_COMMON_CANCEL = "Cancel";

    public static readonly string UI_COMMON_RETURN = "Return";

    public static readonly string UI_TROOP_IMMEDIATE = "Boost";

    public static readonly string UI_TROOP_TRAIN = "Train";

    public static readonly string UI_TROOP_UPGRADE = "Upgrade";

    public static readonly string UI_TROOP_MELEE = "Melee";

    public static readonly string UI_TROOP_RANGE = "Range";

    public static readonly string UI_TROOP_SUPPORT = "Support";

    public static readonly string UI_TROOP_LEGEND = "Legend";

    public static readonly string UI_TROOP_TRAINING = "Training";

    public static readonly string UI_TROOP_UPGRADING = "Upgrade";

    public static readonly string UI_TROOP_TRAIN_INFO1_ADD = "[ffd58c]{0}[-]   ";

    public static readonly string UI_TROOP_TRAIN_INFO1_ADD2 = "Level：[00569D]{0}[-]";

    /// <summary>
    /// Three label rows joined by \n. The INFO2 values below also have three rows, and each row of
    /// values lines up with one label.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO1 = "[3e3428]Hitpoint\nUnit Damage\nBuilding Damage";

    /// <summary>
    /// Gives the first row the 27690D color and switches back to 3e3428 for the rest. The
    /// _UNITDAMAGE and _BUILDINGDAMAGE variants move this highlight to the second and third rows.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO1_HITPOINT = "[27690D]Hitpoint \n[3e3428]Unit Damage\nBuilding Damage";

    public static readonly string UI_TROOP_TRAIN_INFO1_UNITDAMAGE = "[3e3428]Hitpoint\n[27690D]Unit Damage\n[3e3428]Building Damage";

    public static readonly string UI_TROOP_TRAIN_INFO1_BUILDINGDAMAGE = "[3e3428]Hitpoint\nUnit Damage\n[27690D]Building Damage";

    /// <summary>
    /// Starts with \n, so the first value lands on the second line. 120, 30 and 45 give
    /// "\n：[00569D]120[-]\n：[00569D]30[-]\n  ：[00569D]45[-]", and the third row keeps two leading
    /// spaces.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO2 = "\n：[00569D]{0}[-]\n：[00569D]{1}[-]\n  ：[00569D]{2}[-]";

    /// <summary>
    /// Same rows as UI_TROOP_TRAIN_INFO2, except the first value uses 27690D. This matches the
    /// highlighted row in UI_TROOP_TRAIN_INFO1_HITPOINT.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO2_HITPOINT = "\n：[27690D]{0}[-]\n：[00569D]{1}[-]\n  ：[00569D]{2}[-]";

    public static readonly string UI_TROOP_TRAIN_INFO2_UNITDAMAGE = "\n：[00569D]{0}[-]\n：[27690D]{1}[-]\n  ：[00569D]{2}[-]";

    public static readonly string UI_TROOP_TRAIN_INFO2_BUILDINGDAMAGE = "\n：[00569D]{0}[-]\n：[00569D]{1}[-]\n  ：[27690D]{2}[-]";

    /// <summary>
    /// Adds three more label rows. The leading \n separates them from text placed before.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO3 = "\nSpeed\nRange\nHit";

    public static readonly string UI_TROOP_TRAIN_INFO3_HIT = "\nSpeed\nRange\n[27690D]Hit";

    /// <summary>
    /// The value rows for UI_TROOP_TRAIN_INFO3. Unlike INFO2, the third row has no leading spaces.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO4 = "\n：[00569D]{0}[-]\n：[00569D]{1}[-]\n：[00569D]{2}[-]";

    /// <summary>
    /// Highlights the third value with 27690D, matching the colored Hit label in
    /// UI_TROOP_TRAIN_INFO3_HIT.
    /// </summary>
    public static readonly string UI_TROOP_TRAIN_INFO4_HIT = "\n：[00569D]{0}[-]\n：[00569D]{1}[-]\n：[27690D]{2}[-]";

    public static readonly string UI_TROOP_UPGRADE_INFO1_ADD = "[ffd58c]{0}[-]   ";

    /// <summary>
    /// 3 and 4 give "Level：3 → [00569D]4[-]", with a fullwidth colon after "Level".
    /// </summary>
    public static readonly string UI_TROOP_UPGRADE_INFO1_ADD2 = "Level：{0} → [00569D]{1}[-]";

    public static readonly string UI_TROOP_UPGRADE_INFO1 = "[3e3428]Hitpoint\nUnit Damage\nBuilding Damage";

    public static readonly string UI_TROOP_UPGRADE_INFO1_HITPOINT = "[27690D]Hitpoint \n[3e3428]Unit Damage\nBuilding Damage";

    public static readonly string UI_TROOP_UPGRADE_INFO1_UNITDAMAGE = "[3e3428]Hitpoint\n[27690D]Unit Damage\n[3e3428]Building Damage";

    public static readonly string UI_TROOP_UPGRADE_INFO1_BUILDINGDAMAGE = "[3e3428]Hitpoint\nUnit Damage\n[27690D]Building Damage";

    /// <summary>
    /// Six arguments, taken as before and after pairs for three rows. 100, 120, 10, 12, 5 and 6
    /// give rows reading 100 → 120, 10 → 12 and 5 → 6 inside their color tags. Fewer than six
    /// throws FormatException.
    /// </summary>
    public static readonly string UI_TROOP_UPGRADE_INFO2 = "\n[3e3428]：{0} → [00569D]{1}[-]\n[3e3428]：{2} → [00569D]{3}[-]\n  [3e3428]：{4} → [00569D]{5}[-]";

    /// <summary>
    /// Wraps only the first current value in 27690D, then restores 3e3428 before the arrow. The new
    /// value keeps the usual 00569D.
    /// </summary>
    public static readonly string UI_TROOP_UPGRADE_INFO2_HITPOINT = "\n[3e3428]：[27690D]{0}[3e3428] → [00569D]{1}[-]\n[3e3428]：{2} → [00569D]{3}[-]\n  [3e3428]：{4} → [00569D]{5}[-]";

    public static readonly string UI_TROOP_UPGRADE_INFO2_UNITDAMAGE = "\n[3e3428]：{0} → [00569D]{1}[-]\n[3e3428]：[27690D]{2}[3e3428] → [00569D]{3}[-]\n  [3e3428]：{4} → [00569D]{5}[-]";

    public static readonly string UI_TROOP_UPGRADE_INFO2_BUILDINGDAMAGE = "\n[3e3428]：{0} → [00569D]{1}[-]\n[3e3428]：{2} → [00569D]{3}[-]\n  [3e3428]：[27690D]{4}[3e3428] → [00569D]{5}[-]";

    /// <summary>
    /// 5 gives "Dragon Lv5".
    /// </summary>
    public static readonly string UI_TROOP_DRAGONREQUIREMENT = "Dragon Lv{0}";

    public static readonly string UI_TROOP_REQUIRE = "More resources are required";

    public static readonly string UI_TROOP_REQUIREGOLD = "More ruby is required.\nDo you want to purchase ruby?";

    public static readonly string UI_TROOP_CANCELUPGRADE_TITLE = "Cancel upgrading";

    public static readonly string UI_TROOP_CANCELUPGRADE_CONTENT = "Do you really want to cancel the upgrading?\nThis operation can not be undo.";

    public static readonly string UI_TROOP_IMMEDIATE_TITLE = "Confirm immediately finish";

    /// <summary>
    /// The \" escapes put literal double quotes into the value: Click "OK" to finish all of the
    /// training.
    /// </summary>
    public static readonly string UI_TROOP_IMMEDIATE_TRAIN_CONTENT = "Click \"OK\" to finish all of the training.";

    public static readonly string UI_TROOP_IMMEDIATE_UPGRADE_CONTENT = "Click \"OK\" to finish upgrade.";

    public static readonly string UI_TROOP_NOAVAILABLEUNITS = "No available units.";

    public static readonly string UI_TROOP_ZZZ = "Zzzzzzzzzzzzz~~~";

    public static readonly string UI_TROOP_NUMBEROFFORMAT = "{0}/{1}";

    public static readonly string UI_IMMTCREATETROOP = "More troop spaces are required.";

    public static readonly string UI_IMMTCREATE_HINT = "Hint";

    public static readonly string UI_CHANGTROOP_MASSAGE = "Training at the same time.";

    public static readonly string UI_CHANGTROOP_TITLE = "Second Training Schedule";

    /// <summary>
    /// A single character, U+25B2, with no color code despite the member's name.
    /// </summary>
    public static readonly string UI_TROOP_EQUIPMENT_DAMAGE_COLOR = "▲";

    public const string UI_MyCardStore_Money_Count = "MyCardPoints : {0}";

    public const string UI_MyCardStore_Diamond_Count = "Diamonds : {0}";

    public const string UI_MyCardStore_Title = "Please choose";

    public const string UI_MyCardStore_SpecialOffer = "On Sale";

    /// <summary>
    /// The trailing space is part of the value: 100 gives "Diamonds 100 ".
    /// </summary>
    public const string UI_MyCardStore_ItemName = "Diamonds {0} ";

    public const string UI_HeroCoin_Tutorial_Disable_Title = "Sleeping";

    /// <summary>
    /// The text in this group is non-English. Only UI_HeroCoinBattle_HeroGet takes an argument.
    /// </summary>
    public const string UI_HeroCoin_Tutorial_Disable_Content = "處於沉睡狀態的龍紋硬幣。";

    public const string UI_HeroCoin_Tutorial_Enable_Title = "Usable";

    public const string UI_HeroCoin_Tutorial_Enable_Content = "已進駐英靈的龍紋硬幣。\n蒐集越多，則越強大。";

    public const string UI_HeroCoin_Tutorial_Equip_Title = "Equiped";

    public const string UI_HeroCoin_Tutorial_Equip_Content = "撥動至鏡內即可裝備使用，亦可觀看詳細功用與狀態。";

    public const string UI_HeroCoinBattle_HeroGet = "恭喜您取得了「{0}」之魂";

    public const string UI_Task_Title = "Task";

    public const string UI_Task_Kind_EVENT = "EX";

    public const string UI_Task_Kind_WEEK = "Week";

    public const string UI_Task_Kind_DAY = "Day";

    public const string UI_TASK_Page_Daily = "Daily";

    public const string UI_TASK_Page_Once = "Once";

    public const string UI_TASK_Page_Limited = "Time Limited";

    public const string UI_TASK_MAS_COMPLETE = "Complete";

    public const string UI_FOUNDTREASURE_CONTENT = "Find a time-limited chest!";

    public const string UI_Guild_Guild = "Guild";

    public const string UI_Guild_CreateGuild = "Create Guild";

    public const string UI_Guild_CreateGuild_CheckName = "Name search";

    public const string UI_Guild_CreateGuild_EnterName = "＊Enter Guild Name";

    public const string UI_Guild_CreateGuild_EnterIntro = "＊Enter Guild Brief";

    public const string UI_Guild_CreateGuild_Condition = "Requirement :";

    /// <summary>
    /// A literal ≧ sign comes before the value: 10 gives "≧10". UI_Guild_CG_Need_Res below gives
    /// "x500" for 500.
    /// </summary>
    public const string UI_Guild_CG_Need_Lv = "≧{0}";

    public const string UI_Guild_CG_Need_Res = "x{0}";

    public const string UI_Guild_CreateGuild_Lv = "Level not enough";

    public const string UI_Guild_CreateGuild_Food = "Not enough Food";

    public const string UI_Guild_CreateGuild_Stone = "Not enough Gold";

    public const string UI_Guild_CreateGuild_Gold = "Not enough Diamonds";

    public const string UI_Guild_CreateGuildError_104 = "This name has been used.";

    /// <summary>
    /// The letter count is text only. Nothing in this class checks the length of a name.
    /// </summary>
    public const string UI_Guild_CreateGuildError_Name = "Can't over 10 letters";

    public const string UI_Guild_CreateGuildError_5 = "You already joined a guild.";

    public const string UI_Guild_SelectGuildError_103 = "This name has been used.";

    public const string UI_Guild_CreateGuildError_151 = "Already joined another guild.";

    public const string UI_Guild_SearchGuild_Input = "Enter Guild Name";

    public const string UI_Guild_SearchGuild_People = "{0} People";

    /// <summary>
    /// Non-English guild texts with no placeholders.
    /// </summary>
    public const string UI_Guild_DemiseCheck = "確認要將權力的寶座交給他人?";

    public const string UI_Guild_QuitCheck = "確認要解散公會?";

    public const string UI_Guild_Title_Board = "Board";

    public const string UI_Guild_Title_Skill = "技能";

    public const string UI_Guild_Title_Activity = "活動";

    public const string UI_Guild_Title_Rank = "RANK";

    public const string UI_Guild_JoinGuild = "Applicants";

    /// <summary>
    /// Plain static arrays, so both the references and their elements can be replaced at run time.
    /// This one has two entries, and UI_Guild_LeftSide_Boss has four.
    /// </summary>
    public static string[] UI_Guild_LeftSide_NoGuild = new string[] { "Create", "Search" };

    /// <summary>
    /// The fullwidth parentheses around 50 are literal label text, not a placeholder. Its first two
    /// entries repeat in UI_Guild_LeftSide_Member as separate strings.
    /// </summary>
    public static string[] UI_Guild_LeftSide_Boss = new string[] { "Message", "Member（50）", "Apply", "Brief" };

    /// <summary>
    /// Three entries, indices 0 to 2. UI_Guild_LeftSide_Skill has two entries and
    /// UI_Guild_LeftSide_Activity has one.
    /// </summary>
    public static string[] UI_Guild_LeftSide_Rank = new string[] { "積分", "強度", "人口" };

    public static string[] UI_Guild_LeftSide_Member = new string[] { "Message", "Member（50）" };

    public static string[] UI_Guild_LeftSide_Skill = new string[] { "主動技能", "被動技能" };

    public static string[] UI_Guild_LeftSide_Activity = new string[] { "鍊金龍魂" };

    /// <summary>
    /// One of only two int members in the class. As a const, its value is compiled into callers,
    /// and this class states no unit for it.
    /// </summary>
    public const int UI_Guild_Msg_CD = 30;

    /// <summary>
    /// The other int const. Changing it likewise takes effect in other assemblies only after they
    /// are rebuilt.
    /// </summary>
    public const int UI_Guild_Member_Offline = 60;

    public const string UI_Guild_GuildFull = "This guild has full.";

    public const string UI_Guild_JoinFull = "This guild has full.";

    public const string UI_Guild_GuildTitle = "Guild Message";

    public const string UI_Guild_NoGuild = "This guild is not exist";

    public const string UI_Guild_AddGuild_Apply = "Apply";

    public const string UI_Guild_AddGuild_Cancel = "Cancel";

    public const string UI_Guild_AddGuild_ConfirmCancel = "Confirm to give this application？";

    public const string UI_Guild_AddGuild_ApplyFull = "Reach the application limit!";

    public const string UI_Guild_IntroTitle = "Brief";

    public const string UI_Guild_MemberCount = "Member {0}";

    public const string UI_Guild_JoinCount = "Apply {0}";

    /// <summary>
    /// 12 gives "Please wait for 12s to leave message.".
    /// </summary>
    public const string UI_Guild_MsgCooldown = "Please wait for {0}s to leave message.";

    public const string UI_Guild_CheckLeave = "Confirm to leave this guild?";

    public const string UI_Guild_CheckNorAccess = "Confirm to kickout this member?";

    public const string UI_Guild_Member_CheckRemove = "Confirm to remove {0}?";

    public const string UI_Guild_Member_Challenge = "Pratice";

    public const string UI_Guild_Member_Leave = "Leave";

    public const string UI_Guild_Member_Demise = "Demise";

    public const string UI_Guild_Member_Quit = "Quit";

    public const string UI_Guild_Member_Remove = "Remove";

    public const string UI_Guild_Member_Complete = "Done";

    /// <summary>
    /// 250 gives "Contribution : 250".
    /// </summary>
    public const string UI_Guild_Member_Offer = "Contribution : {0}";

    /// <summary>
    /// Three unpadded values: 1, 2 and 30 give "Offline : 1d 2h 30m".
    /// </summary>
    public const string UI_Guild_Member_OffLine = "Offline : {0}d {1}h {2}m";

    /// <summary>
    /// The four UI_Guild_Input_ consts all hold "Input" but are separate members.
    /// </summary>
    public const string UI_Guild_Input_Ann_Intro = "Input";

    public const string UI_Guild_Input_C_Intro = "Input";

    public const string UI_Guild_Input_C_Name = "Input";

    public const string UI_Guild_Input_Msg = "Input";

    public const string UI_Guild_Skill_Error = "公會技能升級失敗";

    public const string UI_Guild_Skill_Error_NoSoul = "龍魂不足";

    public const string UI_Guild_Act_Error = "公會活動訊息";

    public const string UI_Guild_Act_Error_NoStone = "金礦不足";

    public const string UI_Guild_Ann_BulletinDefault = "Welcome to join us";

    public const string UI_Equipment_Title = "Equipment";

    public const string HAVE_NO_EQUIPMENT = "Have no equipments for this troop.";

    public const string UI_EQUIPMENT_TWO_EQI_MSG = "Already equip two items. Please remove one of them.";

    public const string UI_Equipment_TakeOff = "Take Off";

    public const string UI_Equipment_Set = "Set";

    public const string UI_Equipment_Change = "Change";

    /// <summary>
    /// The percent sign is literal: 15 gives "Damage + 15%". UI_Equipment_PlusHp works the same
    /// way.
    /// </summary>
    public const string UI_Equipment_PlusDmg = "Damage + {0}%";

    public const string UI_Equipment_PlusHp = "Hitpoint + {0}%";

    /// <summary>
    /// The leading space is part of the value: 5 gives " + 5".
    /// </summary>
    public const string UI_Equipment_PlusArmor = " + {0}";

    public const string UI_EQUIPMENT_NONEQUIP_TITLE_MSG = "Press [Set] buttom to put on the equipment.";

    public const string UI_EQUIPMENT_NONEQUIP_MSG = "Try to find more!";

    public const string UI_MERGE_TITLE = "Merge";

    public const string UI_MERGE_HAVE_NO_DEBRIS = "There is no suitable fragment ";

    public const string UI_MERGE_REMINDER_TITLE = "Reminder";

    /// <summary>
    /// Same shape as UI_INVENTORY_SUMMON_REMINDER_CONTENT, with the second span naming what is
    /// created. It takes two arguments.
    /// </summary>
    public const string UI_MERGE_REMINDER_CONTENT = "You will use [FF0000]{0} golds[-] and several items to create [FF0000]{1}[-]. \nAre you sure?";

    public const string UI_MERGE_NON_SELT_DEBRIS = "[423A3E]Please select one fragment.";

    public const string UI_MERGE_NOT_ENOUGH_MATERIAL = "The materials are not enough.";

    public const string UI_MERGE_SUCCESS = "Merge Success";

    /// <summary>
    /// Holds only a color tag and a plus sign, with no placeholder.
    /// </summary>
    public const string UI_MERGE_DEBRIS_PLUS = "[FF2626]+";

    /// <summary>
    /// The argument order is reversed: the second argument prints first. 3 and 10 give "10/3".
    /// </summary>
    public const string UI_MERGE_ITEM_NUMS = "{1}/{0}";

    /// <summary>
    /// Each UI_MERGE_ color wrapper here only puts a color tag before the value. "Sword" gives
    /// "[423A3E]Sword".
    /// </summary>
    public const string UI_MERGE_BI_NAME = "[423A3E]{0}";

    public const string UI_MERGE_BI_PLUSAT = "[423A3E]{0}";

    public const string UI_MERGE_BI_DESR = "[423A3E]{0}";

    public const string UI_MERGE_MI_NAME = "[42393D]{0}";

    public const string UI_MERGE_RI_NAME = "[0033CC]{0}";

    public const string UI_MERGE_RI_PLUSAT = "[0033CC]{0}";

    public const string UI_MERGE_RI_DESR = "[0033CC]{0}";

    public const string UI_MERGE_SUMMOM_FALSE = "Not enough items";

    public const string UI_MERGE_REMINDER_FALSE = "Not enough Fragments";

    public const string UI_MERGE_SUMMOM_SELECT_FALSE = "Please select a target";

    public const string UI_MERGE_MATERIALDESR = "Merge Materials";

    public const string UI_MERGE_SOURCEFROM = "{0}";

    public const string UI_BACKHOME_RANK = "Rank";

    public const string UI_BATTLEFINISHHINT_DONTWORRY = "Don't Worry";

    public const string UI_BATTLEFINISHHINT_TITLE = "Tips to get stronger";

    public const string UI_BATTLEFINISHHINT_BUILDBARRACKS_TITLE = "Build Outpost";

    public const string UI_BATTLEFINISHHINT_BUILDBARRACKS_CONTENT = "can Increase the number of troops you can use.";

    public const string UI_BATTLEFINISHHINT_UPGRADETROOPS_TITLE = "Upgrade troops";

    public const string UI_BATTLEFINISHHINT_UPGRADETROOPS_CONTENT = "can make them more powerful.";

    public const string UI_Discount_String = "Discount";

    public const string UI_Discount_ShortenTime = "Shorten Time";

    /// <summary>
    /// 20 gives "(20%off)", with no space before "off".
    /// </summary>
    public const string UI_Discount_Off_String = "({0}%off)";

    /// <summary>
    /// 15 gives "+15%". UI_Discount_Rate below gives "15%" without the plus.
    /// </summary>
    public const string UI_Discount_UpRate = "+{0}%";

    public const string UI_Discount_Rate = "{0}%";

    /// <summary>
    /// The eight leading spaces are part of the value: 5 gives "        Please wait 5s.".
    /// </summary>
    public const string UI_Chat_CDStr = "        Please wait {0}s.";

    /// <summary>
    /// "Gold" gives "Gold is not enough.".
    /// </summary>
    public const string UI_Chat_NoItem = "{0} is not enough.";

    public const string UI_Chat_Tab01 = "World";

    public const string UI_Chat_Tab02 = "Guild";

    public const string UI_Chat_ViewCity = "View City";

    public const string UI_Chat_ViewGuild = "View Guild";

    public const string UI_Chat_GuildApply = "Apply";

    public const string UI_Chat_UseColorBoard = "Use color board";

    public const string UI_Chat_EnChannelOnly = "English Only";

    public const string UI_Chat_ChannelChgTitle = "Choose Channel";

    /// <summary>
    /// 5 gives "Upgrade to Level 5".
    /// </summary>
    public const string UI_HELPER_TITLE = "Upgrade to Level {0}";

    public const string UI_HELPER_TITLE_DESCRIPTION = "Congratulations! Some projects have been unlocked!";

    public const string UI_HELPER_TECH = "Technology";

    public const string UI_HELPER_TECH_DESCRIPTION = "Unlock";

    public const string UI_HELPER_UP = "Upgrade";

    /// <summary>
    /// Two values, each shown in parentheses inside a color span. 2 and 3 give "The building
    /// [f00000](2)[-] and troops [f00000](3)[-] can be upgraded!".
    /// </summary>
    public const string UI_HELPER_UP_DESCRIPTION = "The building [f00000]({0})[-] and troops [f00000]({1})[-] can be upgraded!";

    public const string UI_HELPER_BUILD = "Build";

    /// <summary>
    /// 4 gives "Increased [f00000]4[-] available roads!".
    /// </summary>
    public const string UI_HELPER_BUILD_DESCRIPTION = "Increased [f00000]{0}[-] available roads!";

    public const string UI_HELPER_SYSTEM = "System";

    public const string UI_HELPER_TASK = "Task";

    public const string UI_Btn_Allelopathy = "Explanation";

    public const string UI_BIG_Label_title = "Mutual Restriction";

    /// <summary>
    /// The double space before "important" is part of the value.
    /// </summary>
    public const string BIG_Label_word = "Be careful! Mutual Restriction is  important. You can use it to fight enemies easily!";
}
