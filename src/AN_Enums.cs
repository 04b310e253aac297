/// <summary>
/// Declares plain enumerations and nothing else, grouping named constants for social providers,
/// dialogs, purchases, game sessions, matches, analytics hits, plist values and music playback.
/// Where a member has an explicit value, casting that integer to the enum or back gives exactly
/// that number. Where it has none, C# numbers it from zero, or one more than the member before it.
/// Several sets reuse the same names with different numbers, so values cannot be swapped between
/// enums just because the names match.
/// </summary>
public enum AN_SoomlaSocialProvider
{
	FACEBOOK = 1,
	TWITTER,
	GOOGLE,
	INSTAGRAM
}
/// <summary>
/// Starts at 1, so the default value 0 of an unset field of this type matches no member; the later
/// members follow as 2, 3 and 4.
/// </summary>
public enum AN_SoomlaEventType
{
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED,
	SOOMLA_EVENT_CNACELED,
	SOOMLA_EVENT_FAILED
}
public enum AN_CameraCaptureType
{
	Thumbnail,
	FullSizePhoto
}
/// <summary>
/// Yes is 0 and No is 1, here and in ISN_Bool, so a 0/1 flag does not line up with false/true by
/// position.
/// </summary>
public enum AN_Bool
{
	Yes,
	No
}
public enum AN_PlusBtnSize
{
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
public enum AN_PlusBtnAnnotation
{
    ANNOTATION_NONE,
    ANNOTATION_BUBBLE,
    ANNOTATION_INLINE
}
public enum AN_InAppType
{
	Consumable,
	NonConsumable,
	Subscription
}
public enum AN_PushNotificationService
{
	Google,
	OneSignal,
	Parse
}
/// <summary>
/// Granted is 0 and denied is -1; any other integer still casts without error but names no member.
/// </summary>
public enum AN_PermissionState
{
	PERMISSION_GRANTED = 0,//Granted access
	PERMISSION_DENIED = -1 //Denied access
}
/// <summary>
/// Every value is written out, so the numbers stay fixed even if members are reordered.
/// </summary>
public enum AN_LicenseRequestResult
{
	RESULT_LICENSED = 0,
	RESULT_RETRY = 1,
	RESULT_NOT_LICENSED = 2,
	ERROR_CHECK_IN_PROGRESS = 3,
	ERROR_INVALID_PACKAGE_NAME = 4,
	ERROR_INVALID_PUBLIC_KEY = 5,
	ERROR_MISSING_PERMISSION = 6,
	ERROR_NON_MATCHING_UID = 7,
	ERROR_NOT_MARKET_MANAGED = 8,
	ERROR_UNKNOWN = 9
}
/// <summary>
/// OK is -1 and canceled is 0, so a zero result code means canceled, not success.
/// </summary>
public enum AdroidActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
public enum AndroidCameraImageFormat
{
	JPG,
	PNG
}
public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
public enum GADBannerSize
{
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}
public enum GADInAppResolution
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
}
public enum GK_CollectionType
{
	FRIENDS = 0,
	GLOBAL
}
public enum GK_InviteRecipientResponse
{
	Accepted = 0,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
public enum GK_MatchSendDataMode
{
	RELIABLE = 0,
	UNRELIABLE
}
public enum GK_MatchType
{
	TurnBased = 0,
	RealTime = 1
}
public enum GK_PhotoSize
{
	GKPhotoSizeSmall = 0,
	GKPhotoSizeNormal = 1
}
public enum GK_PlayerConnectionState
{
	Unknown = 0,
	Connected = 1,
	Disconnected = 2
}
public enum GK_TimeSpan
{
	TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}
public enum GK_TurnBasedMatchStatus
{
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3
}
public enum GK_TurnBasedParticipantStatus
{
	Unknown = 0,
	Invited = 1,
	Declined = 2,
	Matching = 3,
	Active = 4,
	Done = 5
}
public enum GPAchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED,
    STATE_HIDDEN
}
public enum GPAchievementType
{
    TYPE_STANDARD = 0,
    TYPE_INCREMENTAL
}
public enum GPBoardTimeSpan
{
    TODAY = 0,
    WEEK,
    ALL_TIME
}
/// <summary>
/// The order is the reverse of GK_CollectionType and UM_CollectionType, where FRIENDS is 0, so
/// converting between them must go by name, not by number.
/// </summary>
public enum GPCollectionType
{
    GLOBAL = 0,
    FRIENDS,
}
public enum GPConnectionState
{
    STATE_UNCONFIGURED = 0,
    STATE_DISCONNECTED = 1,
    STATE_CONNECTING = 2,
    STATE_CONNECTED = 3
}
public enum GPGameRequestType
{
    TYPE_GIFT = 1,
    TYPE_WISH
}
public enum GPLogLevel
{
    VERBOSE = 0,
    INFO,
    WARNING,
    ERROR
}
/// <summary>
/// Adds values from 10001 to 10008 on top of the three activity codes; any code from 2 to 10000
/// matches no member.
/// </summary>
public enum GP_GamesActivityResultCodes
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
	RESULT_RECONNECT_REQUIRED = 10001,
	RESULT_SIGN_IN_FAILED = 10002,
	RESULT_LICENSE_FAILED = 10003,
	RESULT_APP_MISCONFIGURED = 10004,
	RESULT_LEFT_ROOM = 10005,
	RESULT_NETWORK_FAILURE = 10006,
	RESULT_SEND_REQUEST_FAILED = 10007,
	RESULT_INVALID_ROOM = 10008
}
public enum GP_InvitationType
{
    INVITATION_TYPE_REAL_TIME = 0,
    INVITATION_TYPE_TURN_BASED
}
public enum GP_QuestSortOrder
{
    SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
    SORT_ORDER_ENDING_SOON_FIRST
}
/// <summary>
/// Starts at 1, so STATE_FAILED is 6 and the default 0 is no state.
/// </summary>
public enum GP_QuestState
{
    STATE_UPCOMING = 1,
    STATE_OPEN,
    STATE_ACCEPTED,
    STATE_COMPLETED,
    STATE_EXPIRED,
    STATE_FAILED
}
public enum GP_RTM_MessageType
{
    Reliable = 0,
    Unreliable
}
public enum GP_RTM_PackageType
{
    RELIABLE = 0,
    UNRELIABLE
}
public enum GP_RTM_ParticipantStatus
{
    STATUS_NOT_INVITED_YET = 0,
    STATUS_INVITED = 1,
    STATUS_JOINED = 2,
    STATUS_DECLINED = 3,
    STATUS_LEFT = 4,
    STATUS_FINISHED = 5,
    STATUS_UNRESPONSIVE = 6
}
/// <summary>
/// Begins at -1, so the default value 0 of an unset field is MATCH_RESULT_WIN, not
/// MATCH_RESULT_UNINITIALIZED.
/// </summary>
public enum GP_TBM_ParticipantResult
{
    MATCH_RESULT_UNINITIALIZED = -1,
    MATCH_RESULT_WIN = 0,
    MATCH_RESULT_LOSS = 1,
    MATCH_RESULT_TIE = 2,
    MATCH_RESULT_NONE = 3,
    MATCH_RESULT_DISCONNECT = 4,
    MATCH_RESULT_DISAGREED = 5
}
/// <summary>
/// The numbers have gaps: nothing is defined for 8 to 13 or for 16 to 1999.
/// </summary>
public enum GP_AppStateStatusCodes
{
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	STATUS_DEVELOPER_ERROR = 7,
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003
}
/// <summary>
/// The -1 variant sits before the status values, which run from 0 to 3.
/// </summary>
public enum GP_RTM_RoomStatus
{
    ROOM_VARIANT_DEFAULT = -1,
    ROOM_STATUS_INVITING = 0,
    ROOM_STATUS_AUTO_MATCHING = 1,
    ROOM_STATUS_CONNECTING = 2,
    ROOM_STATUS_ACTIVE = 3
}

public enum GP_TBM_MatchesSortOrder
{
    SORT_ORDER_MOST_RECENT_FIRST = 0,
    SORT_ORDER_SOCIAL_AGGREGATION
}
public enum GP_TBM_MatchStatus
{
    MATCH_STATUS_AUTO_MATCHING = 0,
    MATCH_STATUS_ACTIVE,
    MATCH_STATUS_COMPLETE,
    MATCH_STATUS_EXPIRED,
    MATCH_STATUS_CANCELED
}
public enum GP_TBM_MatchTurnStatus
{
    MATCH_TURN_STATUS_INVITED = 0,
    MATCH_TURN_STATUS_MY_TURN,
    MATCH_TURN_STATUS_THEIR_TURN,
    MATCH_TURN_STATUS_COMPLETE
}
public enum GoogleAnalyticsHitType
{
	PAGEVIEW,
	APPVIEW,
	EVENT,
	TRANSACTION,
	ITEM,
	SOCIAL,
	EXCEPTION,
	TIMING,
	SCREENVIEW

}
public enum GoogleGender
{
    Unknown,
    Male,
    Female
}
public enum GooglePurchaseState
{
    PURCHASED = 0,
    CANCELED = 1,
    REFUNDED = 2
}
/// <summary>
/// Starts at 1, so the default 0 of this type is none of the modes.
/// </summary>
public enum IOSDateTimePickerMode
{
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4
}
/// <summary>
/// Matches AndroidDialogResult and MNDialogResult by name and number from YES (0) to DECLINED (4),
/// but has no CLOSED member.
/// </summary>
public enum IOSDialogResult
{
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4
}
public enum IOSGalleryLoadImageFormat
{
	PNG,
	JPEG
}
public enum ISD_PlistValueTypes
{
    String,
    Integer,
    Float,
    Boolean,
    Array,
    Dictionary
}
public enum ISN_SoomlaEvent
{
    STARTED = 1,
    FINISHED,
    CANCELLED,
    FAILED
}
public enum ISN_SoomlaAction
{
    UPDATE_STATUS = 0,
    UPDATE_STORY,
    UPLOAD_IMAGE,
    GET_CONTACTS,
    GET_FEED
}
public enum ISN_InAppType
{
    Consumable,
    NonConsumable
}
public enum InAppPurchaseState
{
    Purchased = 0,
    Failed = 1,
    Deferred = 2,
    Restored = 3
}
public enum ScreenPosition
{
    UpperLeft = 0,
    UpperMiddle = 1,
    UpperRight = 2,
    Left = 3,
    Middle = 4,
    Right = 5,
    LowerLeft = 6,
    LowerMiddle = 7,
    LowerRight = 8
}
public enum UM_CollectionType
{
    FRIENDS = 0,
    GLOBAL
}
public enum ISN_ImageSource
{
    Library = 0,
    Album = 1,
    Camera = 2
}
public enum UM_ConnectionState
{
    UNDEFINED = 0,
    CONNECTING,
    CONNECTED,
    DISCONNECTED
}
public enum ISN_Bool
{
    Yes = 0,
    No = 1
}
public enum ISN_InterfaceIdiom
{
    /// <summary>
    /// Undefined is -1, so the default 0 of an unset field is Phone.
    /// </summary>
    Phone        = 0,
    Pad            = 1,
    Undefined    = -1
}
public enum MP_MusicPlaybackState
{
    Stopped = 0,
    Playing = 1,
    Paused = 2,
    MPMInterrupted = 3,
    SeekingForward = 4,
    SeekingBackward = 5
}
public enum MP_MusicRepeatMode
{
    Default = 0,
    None = 1,
    One = 2,
    All = 3
}
public enum MNDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}
public enum MNT_ConnectionType
{
    Bluetooth,
    WiFi
}
public enum MNT_DataType
{
    Reliable = 0,
    Unreliable = 1
}
public enum MNT_PeerType
{
    NotDefined = 0,
    Client = 1,
    Server = 2
}
public enum MNT_PlayerState
{
    Connecting = 0,
    Connected = 1,
    Disconnected = 2
}
public enum MNT_RoomState
{
    EMPTY = 0,
    CREATED,
    CONNECTED,
    GAME_STARTED,
    CLOSED
}
public enum MP_MusicShuffleMode
{
    Default = 0,
    Off = 1,
    Songs = 2,
    Albums = 3
}
