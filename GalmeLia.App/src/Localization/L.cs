/*
 * Holds the string keys for the application's interface texts as compile-time constants of one
 * static class, grouped by the screen or feature named in the section comments. Each constant's
 * value is its own identifier spelled character for character, so a key read in a log, a
 * translation table or a debugger can be matched to its declaration by text search. The class has
 * no methods, no state and no call order. Because the members are const, C# copies their values
 * into every call site at build time, and declaration order has no effect on them.
 */
namespace GalmeLia.App.Localization;

// Идентификаторы строк. Только константы: тип ключа фиксируется компилятором,
// а опечатка в имени ключа — ошибка компиляции, а не пустая подпись в UI.
public static class L
{
    // ── Общее ─────────────────────────────────────────────────────────────────
    public const string Common_On = "Common_On";
    /// <summary>
    /// Common_On and Common_Off form an on/off pair. Every value in this class equals its
    /// identifier, and C# forbids two members with the same name, so no two keys can share a value.
    /// A copied line that is renamed but whose value is not edited would break that link, and the
    /// compiler would not catch it, because two constants with equal values are legal.
    /// </summary>
    public const string Common_Off = "Common_Off";

    // ── Настройки ─────────────────────────────────────────────────────────────
    public const string Settings_Title = "Settings_Title";
    /// <summary>
    /// Five tab keys share the Settings_Tab_ prefix: General, Sounds, Ladder, Diagnostics and
    /// Cloud. The controls inside those tabs use their own prefixes further down (Sound_, Ladder_,
    /// Diagnostics_, Cloud_) rather than Settings_. Searching for the tab name alone finds both the
    /// tab key and its content keys.
    /// </summary>
    public const string Settings_Tab_General = "Settings_Tab_General";
    public const string Settings_Tab_Sounds = "Settings_Tab_Sounds";
    public const string Settings_Tab_Ladder = "Settings_Tab_Ladder";
    public const string Settings_Tab_Diagnostics = "Settings_Tab_Diagnostics";
    public const string Settings_Tab_Cloud = "Settings_Tab_Cloud";
    public const string Settings_Stock_Empty = "Settings_Stock_Empty";
    /// <summary>
    /// Settings_Relayer is a label with a Hint partner, followed by three outcome keys, Stored,
    /// Invalid and NoStore. Each outcome has its own string, so a translation can word each of the
    /// three cases separately.
    /// </summary>
    public const string Settings_Relayer = "Settings_Relayer";
    public const string Settings_Relayer_Hint = "Settings_Relayer_Hint";
    public const string Settings_Relayer_Stored = "Settings_Relayer_Stored";
    public const string Settings_Relayer_Invalid = "Settings_Relayer_Invalid";
    public const string Settings_Relayer_NoStore = "Settings_Relayer_NoStore";
    /// <summary>
    /// Settings_Save and Settings_Delete are distinct from Common_ keys, so these two buttons can
    /// be translated apart from generic Yes, No or Cancel wording.
    /// </summary>
    public const string Settings_Save = "Settings_Save";
    public const string Settings_Delete = "Settings_Delete";
    // ── Settings.Language ─────────────────────────────────────────────────────
    public const string Settings_Language = "Settings_Language";
    public const string Settings_Language_Hint = "Settings_Language_Hint";
    // ── Settings.Sounds ───────────────────────────────────────────────────────
    public const string Sound_Enable = "Sound_Enable";
    public const string Sound_Enable_Hint = "Sound_Enable_Hint";
    /// <summary>
    /// Three column headers for the sounds table: Event, On and Volume. Sound_Column_On has a
    /// different value from Common_On, so the column title and a generic on switch can carry
    /// different wording.
    /// </summary>
    public const string Sound_Column_Event = "Sound_Column_Event";
    public const string Sound_Column_On = "Sound_Column_On";
    public const string Sound_Column_Volume = "Sound_Column_Volume";
    // ── Настройки вкладки «Лестница» ──────────────────────────────────────────
    public const string Ladder_Weight = "Ladder_Weight";
    public const string Ladder_Weight_Hint = "Ladder_Weight_Hint";
    public const string Ladder_Traded = "Ladder_Traded";
    public const string Ladder_Traded_Hint = "Ladder_Traded_Hint";
    // ── Кнопки ставок правее лестницы ─────────────────────────────────────────
    public const string Ladder_StakeButtons = "Ladder_StakeButtons";
    public const string Ladder_StakeButtons_Hint = "Ladder_StakeButtons_Hint";
    /// <summary>
    /// Besides its label and hint, the stake-buttons setting has a Placeholder key. It is followed
    /// by three Ladder_TickOffset_ values, Off, SameStake and EqualProfit, which name three
    /// mutually distinct choices with one string each.
    /// </summary>
    public const string Ladder_StakeButtons_Placeholder = "Ladder_StakeButtons_Placeholder";
    public const string Ladder_TickOffset_Off = "Ladder_TickOffset_Off";
    public const string Ladder_TickOffset_SameStake = "Ladder_TickOffset_SameStake";
    public const string Ladder_TickOffset_EqualProfit = "Ladder_TickOffset_EqualProfit";
    // ── Трейлинг: подтяжка ставки за лучшей ценой ─────────────────────────────
    public const string Ladder_Trailing = "Ladder_Trailing";
    /// <summary>
    /// These Diagnostics_ keys sit in the block that follows the trailing header, but a key's group
    /// is set by its prefix, not its position, since order has no effect on constants. More
    /// Diagnostics_ keys appear from Diagnostics_ReportFailed onward.
    /// </summary>
    public const string Diagnostics_WriteLog = "Diagnostics_WriteLog";
    public const string Diagnostics_WriteLog_Hint = "Diagnostics_WriteLog_Hint";
    public const string Diagnostics_Report = "Diagnostics_Report";
    public const string Diagnostics_Report_Hint = "Diagnostics_Report_Hint";
    public const string Diagnostics_SaveReport = "Diagnostics_SaveReport";
    public const string Diagnostics_OpenLogFolder = "Diagnostics_OpenLogFolder";

    // ── Вход ──────────────────────────────────────────────────────────────────
    public const string Connect_Title = "Connect_Title";
    public const string Connect_Welcome = "Connect_Welcome";
    public const string Connect_Version = "Connect_Version";
    public const string Connect_ExportFromMagic = "Connect_ExportFromMagic";
    public const string Connect_NonCustodial = "Connect_NonCustodial";
    public const string Link_Down = "Link_Down";
    public const string Link_Connecting = "Link_Connecting";
    /// <summary>
    /// Credential field labels: PrivateKey, AppId, Wallet and ApiKey. The Remember/Forget pairs
    /// come in two forms, RememberKey/ForgetKey here and RememberLogin/ForgetLogin further down.
    /// They are four separate strings.
    /// </summary>
    public const string Connect_PrivateKey = "Connect_PrivateKey";
    public const string Connect_AppId = "Connect_AppId";
    public const string Connect_Wallet = "Connect_Wallet";
    public const string Connect_ApiKey = "Connect_ApiKey";
    public const string Connect_RememberKey = "Connect_RememberKey";
    public const string Connect_ForgetKey = "Connect_ForgetKey";
    public const string Connect_Balance = "Connect_Balance";
    /// <summary>
    /// Connect_HideWallet and Connect_HideBalance are separate from Main_HideBalance further down.
    /// Hiding the balance on the sign-in screen and in the main window uses two keys that can be
    /// translated differently.
    /// </summary>
    public const string Connect_HideWallet = "Connect_HideWallet";
    public const string Connect_HideBalance = "Connect_HideBalance";
    public const string Connect_Login = "Connect_Login";
    public const string Connect_Terms = "Connect_Terms";
    public const string Connect_UserGuide = "Connect_UserGuide";
    public const string Connect_Username = "Connect_Username";
    public const string Connect_Password = "Connect_Password";
    public const string Connect_Jurisdiction = "Connect_Jurisdiction";
    public const string Connect_Account = "Connect_Account";
    /// <summary>
    /// Subscription has a label and four state keys: Active, None, Expired and Unknown. A caller
    /// mapping a subscription state to text needs one of these four. Any further state would need a
    /// new key here.
    /// </summary>
    public const string Connect_Subscription = "Connect_Subscription";
    public const string Connect_SubscriptionActive = "Connect_SubscriptionActive";
    public const string Connect_SubscriptionNone = "Connect_SubscriptionNone";
    public const string Connect_SubscriptionExpired = "Connect_SubscriptionExpired";
    public const string Connect_SubscriptionUnknown = "Connect_SubscriptionUnknown";
    public const string Connect_EnterLogin = "Connect_EnterLogin";
    public const string Connect_Code = "Connect_Code";
    public const string Connect_CodeShort = "Connect_CodeShort";
    public const string Connect_RememberLogin = "Connect_RememberLogin";
    public const string Connect_ForgetLogin = "Connect_ForgetLogin";

    // ── Оформление лицензии ───────────────────────────────────────────────────
    public const string License_Title = "License_Title";
    public const string License_Intro = "License_Intro";
    public const string License_Email = "License_Email";
    public const string License_SendCode = "License_SendCode";
    /// <summary>
    /// License_ResendIn and License_Elapsed name time-related captions. Only the keys are defined
    /// here; the wording and any placeholders live wherever the text for each key is kept.
    /// </summary>
    public const string License_ResendIn = "License_ResendIn";
    public const string License_Code = "License_Code";
    public const string License_CodeSent = "License_CodeSent";
    public const string License_StepEmail = "License_StepEmail";
    public const string License_StepIssue = "License_StepIssue";
    public const string License_StepActivate = "License_StepActivate";
    public const string License_Sending = "License_Sending";
    public const string License_CheckingCode = "License_CheckingCode";
    public const string License_Issuing = "License_Issuing";
    public const string License_Activating = "License_Activating";
    public const string License_Waiting = "License_Waiting";
    public const string License_Elapsed = "License_Elapsed";
    public const string License_Done = "License_Done";
    public const string License_Back = "License_Back";
    public const string License_Retry = "License_Retry";
    /// <summary>
    /// Eleven failure keys run from InvalidEmail to Timeout, one per distinct outcome of the
    /// licence request. They include Throttled and TooMany as separate keys, and TryLater next to
    /// Timeout.
    /// </summary>
    public const string License_InvalidEmail = "License_InvalidEmail";
    public const string License_Blocked = "License_Blocked";
    public const string License_Throttled = "License_Throttled";
    public const string License_AskFirst = "License_AskFirst";
    public const string License_Expired = "License_Expired";
    public const string License_TooMany = "License_TooMany";
    public const string License_WrongCode = "License_WrongCode";
    public const string License_VendorDown = "License_VendorDown";
    public const string License_BetfairRefused = "License_BetfairRefused";
    public const string License_TryLater = "License_TryLater";
    public const string License_Timeout = "License_Timeout";

    /// <summary>
    /// These Common_ keys have no section header of their own. Common_ keys are scattered through
    /// the class: On/Off at the top, Yes/No/Retry/Loading here, Search/Reload, Cancel among the
    /// Orders_ keys, and Reset in the grid block.
    /// </summary>
    public const string Common_Yes = "Common_Yes";
    public const string Common_No = "Common_No";
    /// <summary>
    /// Common_Retry, License_Retry and Cloud_Retry are three different keys. Changing the text of
    /// one leaves the other two screens unchanged.
    /// </summary>
    public const string Common_Retry = "Common_Retry";
    public const string Common_Loading = "Common_Loading";

    // ── Пользовательское соглашение ───────────────────────────────────────────
    public const string Terms_Title = "Terms_Title";
    /// <summary>
    /// Terms_ keys for the agreement screen: heading, acceptance checkbox, scroll hint, and
    /// Decline/Accept. The load-failure pair for this screen is declared further down as
    /// Terms_LoadFailed_Title and Terms_LoadFailed_Body.
    /// </summary>
    public const string Terms_Heading = "Terms_Heading";
    public const string Terms_Accept_Check = "Terms_Accept_Check";
    public const string Terms_ScrollHint = "Terms_ScrollHint";
    public const string Terms_Decline = "Terms_Decline";
    public const string Terms_Accept = "Terms_Accept";

    // ── Обновление ────────────────────────────────────────────────────────────
    public const string Update_Title = "Update_Title";
    public const string Update_Later = "Update_Later";
    public const string Update_Install = "Update_Install";

    // ── Заявка ────────────────────────────────────────────────────────────────
    public const string Order_LiabilityTip = "Order_LiabilityTip";
    public const string Order_StakeTip = "Order_StakeTip";

    // ── Общее ─────────────────────────────────────────────────────────────────
    public const string Common_Search = "Common_Search";
    public const string Common_Reload = "Common_Reload";

    // ── Полноэкранное окно ────────────────────────────────────────────────────
    public const string Main_BackToConnect = "Main_BackToConnect";
    public const string Main_Settings = "Main_Settings";
    public const string Main_Bot = "Main_Bot";

    // ── Боты: заголовки колонок ───────────────────────────────────────────────
    public const string Bot_Col_Id = "Bot_Col_Id";
    public const string Bot_Col_Name = "Bot_Col_Name";
    public const string Bot_Col_Type = "Bot_Col_Type";
    public const string Bot_Col_Status = "Bot_Col_Status";
    public const string Bot_Col_Workers = "Bot_Col_Workers";
    public const string Bot_Col_Pnl = "Bot_Col_Pnl";
    public const string Bot_Col_Market = "Bot_Col_Market";
    public const string Bot_Col_Outcome = "Bot_Col_Outcome";
    // ── Заголовки колонок вкладки «Свойства» боковой панели ──────────────────
    public const string Bot_Col_Property = "Bot_Col_Property";
    public const string Bot_Col_Value = "Bot_Col_Value";
    /// <summary>
    /// Bot_Prop_ row labels for the properties panel. Reason and LastError are added in a later
    /// block. Bot_Prop_Side is a label, while Bot_Side_Back and Bot_Side_Lay further down are its
    /// two values.
    /// </summary>
    public const string Bot_Prop_Side = "Bot_Prop_Side";
    public const string Bot_Prop_Price = "Bot_Prop_Price";
    public const string Bot_Prop_Size = "Bot_Prop_Size";
    public const string Bot_Prop_Event = "Bot_Prop_Event";
    public const string Bot_Prop_Start = "Bot_Prop_Start";
    public const string Bot_Prop_MarketStatus = "Bot_Prop_MarketStatus";
    public const string Bot_Prop_InPlay = "Bot_Prop_InPlay";

    // ── Боты: состояния, исходы, сторона ──────────────────────────────────────
    public const string Bot_Status_Active = "Bot_Status_Active";
    public const string Bot_Status_Completed = "Bot_Status_Completed";
    public const string Bot_Status_Hold = "Bot_Status_Hold";
    public const string Bot_Status_Cancelling = "Bot_Status_Cancelling";
    public const string Bot_Status_Cancelled = "Bot_Status_Cancelled";
    public const string Bot_Status_Failed = "Bot_Status_Failed";
    /// <summary>
    /// Six market-state keys: Unknown, Inactive, Open, Live, Suspended and Closed.
    /// Bot_Market_Closed and Bot_Status_Closed are different keys, one for the market and one for
    /// the task.
    /// </summary>
    public const string Bot_Market_Unknown = "Bot_Market_Unknown";
    public const string Bot_Market_Inactive = "Bot_Market_Inactive";
    public const string Bot_Market_Open = "Bot_Market_Open";
    public const string Bot_Market_Live = "Bot_Market_Live";
    public const string Bot_Market_Suspended = "Bot_Market_Suspended";
    public const string Bot_Market_Closed = "Bot_Market_Closed";
    public const string Bot_Side_Back = "Bot_Side_Back";
    public const string Bot_Side_Lay = "Bot_Side_Lay";

    // ── Боты: задачи и действия ───────────────────────────────────────────────
    public const string Bot_Task_Limit = "Bot_Task_Limit";
    public const string Bot_Task_PingPong = "Bot_Task_PingPong";
    public const string Bot_Task_Unknown = "Bot_Task_Unknown";
    /// <summary>
    /// Bot_EngineOn and Bot_EngineOff are a dedicated on/off pair, distinct from Common_On and
    /// Common_Off, so the engine switch can use its own wording.
    /// </summary>
    public const string Bot_EngineOn = "Bot_EngineOn";
    public const string Bot_EngineOff = "Bot_EngineOff";
    public const string Bot_Summary = "Bot_Summary";
    public const string Bot_CopyToDraft = "Bot_CopyToDraft";
    public const string Bot_TaskFinished = "Bot_TaskFinished";

    // ── Боты: лента воркера ───────────────────────────────────────────────────
    public const string Bot_Event_Error = "Bot_Event_Error";

    // ── Боты: заголовки колонок ленты воркера ─────────────────────────────────
    public const string Bot_Col_Error = "Bot_Col_Error";
    public const string Bot_Col_Level = "Bot_Col_Level";
    public const string Bot_Col_Source = "Bot_Col_Source";
    public const string Bot_Col_Message = "Bot_Col_Message";

    // ── Боты: свойства карточки ───────────────────────────────────────────────
    public const string Bot_Prop_Reason = "Bot_Prop_Reason";
    public const string Bot_Prop_LastError = "Bot_Prop_LastError";

    // ── Боты: внутренние коды остановки ───────────────────────────────────────
    public const string Bot_StopReason_NoBalance = "Bot_StopReason_NoBalance";
    public const string Bot_StopReason_ApiInactive = "Bot_StopReason_ApiInactive";
    public const string Bot_StopReason_UserPaused = "Bot_StopReason_UserPaused";
    public const string Bot_StopReason_UserStopped = "Bot_StopReason_UserStopped";
    public const string Bot_StopReason_Error = "Bot_StopReason_Error";
    public const string Bot_StopReason_Risk = "Bot_StopReason_Risk";

    // ── Боты: черновики задач ─────────────────────────────────────────────────
    public const string Bot_NewTask = "Bot_NewTask";
    public const string Bot_Start = "Bot_Start";
    public const string Bot_DeleteDraft = "Bot_DeleteDraft";
    public const string Bot_Status_Draft = "Bot_Status_Draft";
    public const string Bot_NoLadder = "Bot_NoLadder";
    public const string Bot_DraftInvalid = "Bot_DraftInvalid";
    public const string Bot_StartFailed = "Bot_StartFailed";

    // ── Боты: колонки ленты событий задачи ────────────────────────────────────
    public const string Bot_Col_Time = "Bot_Col_Time";
    public const string Bot_Col_Task = "Bot_Col_Task";
    public const string Bot_Col_Worker = "Bot_Col_Worker";
    public const string Bot_Col_Role = "Bot_Col_Role";
    public const string Bot_Col_Matched = "Bot_Col_Matched";
    public const string Bot_Col_Event = "Bot_Col_Event";
    public const string Bot_Status_Closed = "Bot_Status_Closed";
    /// <summary>
    /// Bot_Role_ has four values: None, Enter, Exit and Close.
    /// </summary>
    public const string Bot_Role_None = "Bot_Role_None";
    public const string Bot_Role_Enter = "Bot_Role_Enter";
    public const string Bot_Role_Exit = "Bot_Role_Exit";
    public const string Bot_Role_Close = "Bot_Role_Close";

    // ── Боты: режимы размещения пары ──────────────────────────────────────────
    public const string Bot_Order_Pending = "Bot_Order_Pending";
    public const string Bot_Order_Placing = "Bot_Order_Placing";
    public const string Bot_Order_Canceling = "Bot_Order_Canceling";
    public const string Bot_Order_Replacing = "Bot_Order_Replacing";
    public const string Bot_Order_Updating = "Bot_Order_Updating";
    public const string Bot_Order_Accepted = "Bot_Order_Accepted";
    public const string Bot_Order_Rejected = "Bot_Order_Rejected";
    public const string Bot_Order_CancelRejected = "Bot_Order_CancelRejected";
    public const string Bot_Order_Executable = "Bot_Order_Executable";
    public const string Bot_Order_Traded = "Bot_Order_Traded";
    public const string Bot_Order_Completed = "Bot_Order_Completed";
    public const string Bot_Order_Cancelled = "Bot_Order_Cancelled";
    public const string Bot_Order_Lapsed = "Bot_Order_Lapsed";
    public const string Bot_Order_Voided = "Bot_Order_Voided";

    // ── Боты: причины остановки воркера ───────────────────────────────────────
    public const string Bot_Reason_Exception = "Bot_Reason_Exception";
    public const string Bot_Reason_Canceled = "Bot_Reason_Canceled";
    public const string Bot_Reason_Completed = "Bot_Reason_Completed";
    public const string Bot_Reason_TakeProfit = "Bot_Reason_TakeProfit";
    public const string Bot_Reason_StopLoss = "Bot_Reason_StopLoss";
    public const string Bot_Reason_Settled = "Bot_Reason_Settled";
    public const string Bot_Reason_Manual = "Bot_Reason_Manual";
    public const string Bot_Reason_Restore = "Bot_Reason_Restore";
    public const string Bot_Reason_Error = "Bot_Reason_Error";
    public const string Bot_Reason_SerializeError = "Bot_Reason_SerializeError";
    public const string Bot_Reason_PhaseError = "Bot_Reason_PhaseError";
    public const string Bot_Reason_NoScore = "Bot_Reason_NoScore";
    public const string Bot_Reason_MarketClosed = "Bot_Reason_MarketClosed";
    public const string Bot_Reason_SizeError = "Bot_Reason_SizeError";
    public const string Bot_Reason_EmptyPosition = "Bot_Reason_EmptyPosition";
    public const string Bot_Reason_MandateError = "Bot_Reason_MandateError";
    public const string Bot_Reason_Closed = "Bot_Reason_Closed";
    public const string Bot_Reason_Aborted = "Bot_Reason_Aborted";
    public const string Bot_Reason_MarketVersion = "Bot_Reason_MarketVersion";
    /// <summary>
    /// Deviation, MaxAttempts, OrderFinished and ReconcileMiss sit among the stop reasons.
    /// DataBaseError keeps its capital B inside the value, so a text lookup with Database in it
    /// would not match.
    /// </summary>
    public const string Bot_Reason_Deviation = "Bot_Reason_Deviation";
    public const string Bot_Reason_MaxAttempts = "Bot_Reason_MaxAttempts";
    public const string Bot_Reason_OrderFinished = "Bot_Reason_OrderFinished";
    public const string Bot_Reason_ReconcileMiss = "Bot_Reason_ReconcileMiss";
    public const string Bot_Reason_LoopCrash = "Bot_Reason_LoopCrash";
    public const string Bot_Reason_DataBaseError = "Bot_Reason_DataBaseError";
    public const string Bot_Reason_BetNotFound = "Bot_Reason_BetNotFound";
    public const string Bot_Reason_ApiError = "Bot_Reason_ApiError";
    public const string Bot_Reason_ReplaceError = "Bot_Reason_ReplaceError";
    public const string Bot_Reason_PlaceError = "Bot_Reason_PlaceError";
    public const string Bot_Reason_WorkerFinished = "Bot_Reason_WorkerFinished";
    public const string Bot_Reason_MinBetSize = "Bot_Reason_MinBetSize";
    public const string Bot_Reason_BetRecovery = "Bot_Reason_BetRecovery";

    // ── Боты: события воркера ─────────────────────────────────────────────────
    public const string Bot_Event_Worker = "Bot_Event_Worker";
    public const string Bot_Event_Market = "Bot_Event_Market";
    public const string Bot_Event_Executor = "Bot_Event_Executor";
    public const string Bot_Event_Order = "Bot_Event_Order";
    public const string Bot_Event_Reconciled = "Bot_Event_Reconciled";
    public const string Bot_Event_Matched = "Bot_Event_Matched";
    public const string Bot_Event_Reason = "Bot_Event_Reason";

    // ── Боты: группы параметров карточки ──────────────────────────────────────
    public const string Setting_Category_Task = "Setting_Category_Task";
    public const string Setting_Category_Market = "Setting_Category_Market";
    public const string Setting_Category_Order = "Setting_Category_Order";
    // ── Боты: общие поля задачи ───────────────────────────────────────────────
    public const string Setting_Name = "Setting_Name";
    public const string Setting_EventId = "Setting_EventId";
    public const string Setting_MarketId = "Setting_MarketId";
    public const string Setting_RunnerId = "Setting_RunnerId";
    public const string Setting_Side = "Setting_Side";
    public const string Setting_Price = "Setting_Price";
    public const string Setting_Size = "Setting_Size";
    public const string Setting_KeepInPlay = "Setting_KeepInPlay";

    // ── Боты: группы параметров карточки ──────────────────────────────────────
    public const string Setting_Category_Entry = "Setting_Category_Entry";
    public const string Setting_Category_Exit = "Setting_Category_Exit";
    public const string Setting_Category_Model = "Setting_Category_Model";
    // ── Поля тенниса ──────────────────────────────────────────────────────────
    public const string Setting_AsMaker = "Setting_AsMaker";
    public const string Setting_MinOdds = "Setting_MinOdds";
    public const string Setting_MaxOdds = "Setting_MaxOdds";
    public const string Setting_MaxSpreadTicks = "Setting_MaxSpreadTicks";
    public const string Setting_MinEdgeTicks = "Setting_MinEdgeTicks";
    public const string Setting_ServeOnly = "Setting_ServeOnly";
    public const string Setting_TargetOffsetTicks = "Setting_TargetOffsetTicks";
    public const string Setting_ServeBase = "Setting_ServeBase";
    public const string Setting_BestOfFive = "Setting_BestOfFive";

    // ── Боты: общие кнопки плитки ─────────────────────────────────────────────
    public const string Bot_Stop = "Bot_Stop";

    // ── Теннисный бот: плитка и подсказки ─────────────────────────────────────
    public const string Tennis_Bot_NoEngine = "Tennis_Bot_NoEngine";
    /// <summary>
    /// Tennis_Bot_ keys for the tile: three condition messages (NoEngine, NoScore, NoFavourite) and
    /// a Pnl caption. Tennis_Bot_NoScore differs from Bot_Reason_NoScore.
    /// </summary>
    public const string Tennis_Bot_NoScore = "Tennis_Bot_NoScore";
    public const string Tennis_Bot_NoFavourite = "Tennis_Bot_NoFavourite";
    public const string Tennis_Bot_Pnl = "Tennis_Bot_Pnl";

    // ── Окно свойств (сетка) ──────────────────────────────────────────────────
    public const string Grid_Name = "Grid_Name";
    public const string Grid_Properties = "Grid_Properties";
    public const string Grid_All = "Grid_All";
    public const string Grid_Search = "Grid_Search";
    public const string Grid_ExpandAll = "Grid_ExpandAll";
    public const string Grid_CollapseAll = "Grid_CollapseAll";
    public const string Grid_Copy = "Grid_Copy";

    // ── Главное окно ──────────────────────────────────────────────────────────
    public const string Main_HideBalance = "Main_HideBalance";
    /// <summary>
    /// Three main-window tab keys: Markets, Portfolio and Favourites.
    /// </summary>
    public const string Main_Tab_Markets = "Main_Tab_Markets";
    public const string Main_Tab_Portfolio = "Main_Tab_Portfolio";
    public const string Main_Tab_Favourites = "Main_Tab_Favourites";

    // ── Вкладка «Заявки» ──────────────────────────────────────────────────────
    // Заголовки колонок вкладки «Заявки».
    public const string Orders_Tab_Positions = "Orders_Tab_Positions";
    public const string Orders_Tab_Open = "Orders_Tab_Open";
    public const string Orders_Tab_History = "Orders_Tab_History";
    public const string Common_Cancel = "Common_Cancel";
    public const string Orders_Cancel = "Orders_Cancel";
    // Проблемы: отменить не дали, обновить не получилось.
    public const string Orders_CancelFailed_Title = "Orders_CancelFailed_Title";
    public const string Orders_LoadFailed_Title = "Orders_LoadFailed_Title";
    public const string Orders_Empty = "Orders_Empty";
    // Заголовки колонок вкладки «Позиции» и её пустое состояние.
    public const string Orders_Pnl = "Orders_Pnl";
    public const string Orders_PositionsEmpty = "Orders_PositionsEmpty";
    // Вывод проигранных позиций.
    public const string Orders_Redeem = "Orders_Redeem";
    public const string Orders_Redeem_Done_Title = "Orders_Redeem_Done_Title";
    public const string Orders_Redeem_Done_Body = "Orders_Redeem_Done_Body";
    public const string Orders_Redeem_NoKey_Title = "Orders_Redeem_NoKey_Title";
    public const string Orders_Redeem_NoKey_Body = "Orders_Redeem_NoKey_Body";
    public const string Orders_Redeem_Failed_Title = "Orders_Redeem_Failed_Title";
    public const string Orders_Redeem_Failed_Body = "Orders_Redeem_Failed_Body";
    public const string Orders_Redeem_Nothing_Body = "Orders_Redeem_Nothing_Body";
    public const string Orders_Redeem_NotSupported_Body = "Orders_Redeem_NotSupported_Body";
    public const string Orders_HistoryEmpty = "Orders_HistoryEmpty";
    /// <summary>
    /// OneDay and AllDays are a two-way period choice for the history view. FillCount and
    /// HistoryLoadFailed_Title close the Orders_ family.
    /// </summary>
    public const string Orders_OneDay = "Orders_OneDay";
    public const string Orders_AllDays = "Orders_AllDays";
    public const string Orders_FillCount = "Orders_FillCount";
    public const string Orders_HistoryLoadFailed_Title = "Orders_HistoryLoadFailed_Title";
    // ── Вкладка «Заявки», окно истории ────────────────────────────────────────
    // Колонки журнала сделок на бирже.
    public const string History_Time = "History_Time";
    public const string History_Price = "History_Price";
    public const string History_Size = "History_Size";
    public const string History_Type = "History_Type";
    public const string History_Fee = "History_Fee";
    public const string History_Trades = "History_Trades";
    public const string History_Win = "History_Win";
    public const string History_Lose = "History_Lose";
    public const string History_Avg = "History_Avg";
    public const string History_Total = "History_Total";
    public const string History_Locked = "History_Locked";
    public const string History_Maker = "History_Maker";
    public const string History_Taker = "History_Taker";

    // ── Вкладка «Избранное» ───────────────────────────────────────────────────
    public const string Favourites_Remove = "Favourites_Remove";
    /// <summary>
    /// Favourites_Remove and Favourites_Empty are the two keys for the favourites tab. Empty-list
    /// messages elsewhere use Orders_Empty, Orders_PositionsEmpty, Orders_HistoryEmpty and
    /// Markets_Empty.
    /// </summary>
    public const string Favourites_Empty = "Favourites_Empty";

    // ── Вкладка «Матчи» ───────────────────────────────────────────────────────
    public const string Markets_Matched = "Markets_Matched";
    public const string Markets_Empty = "Markets_Empty";
    public const string Markets_AllSports = "Markets_AllSports";
    public const string Markets_AllCompetitions = "Markets_AllCompetitions";
    public const string Markets_AllCountries = "Markets_AllCountries";
    // Фильтры вкладки «Матчи», полные подписи для списков.
    public const string Markets_InPlay_All = "Markets_InPlay_All";
    public const string Markets_InPlay_Yes = "Markets_InPlay_Yes";
    public const string Markets_InPlay_No = "Markets_InPlay_No";
    public const string Markets_Turn_All = "Markets_Turn_All";
    public const string Markets_Turn_Yes = "Markets_Turn_Yes";
    public const string Markets_Turn_No = "Markets_Turn_No";
    public const string Markets_Period_2h = "Markets_Period_2h";
    public const string Markets_Period_4h = "Markets_Period_4h";
    public const string Markets_Period_8h = "Markets_Period_8h";
    public const string Markets_Period_12h = "Markets_Period_12h";
    public const string Markets_Period_Yesterday = "Markets_Period_Yesterday";
    public const string Markets_Period_Today = "Markets_Period_Today";
    public const string Markets_Period_Tomorrow = "Markets_Period_Tomorrow";
    public const string Markets_AllMarkets = "Markets_AllMarkets";
    public const string Markets_MainLines = "Markets_MainLines";
    public const string Markets_Volume_Off = "Markets_Volume_Off";
    public const string Markets_Volume_Min = "Markets_Volume_Min";
    // Сокращения фильтров на кнопках: вместо «В игре» — «В», и так везде.
    public const string Markets_InPlay_AllShort = "Markets_InPlay_AllShort";
    public const string Markets_InPlay_YesShort = "Markets_InPlay_YesShort";
    public const string Markets_InPlay_NoShort = "Markets_InPlay_NoShort";
    public const string Markets_Turn_AllShort = "Markets_Turn_AllShort";
    public const string Markets_Turn_YesShort = "Markets_Turn_YesShort";
    public const string Markets_Turn_NoShort = "Markets_Turn_NoShort";
    public const string Markets_Period_2hShort = "Markets_Period_2hShort";
    public const string Markets_Period_4hShort = "Markets_Period_4hShort";
    public const string Markets_Period_8hShort = "Markets_Period_8hShort";
    public const string Markets_Period_12hShort = "Markets_Period_12hShort";
    public const string Markets_Volume_OffShort = "Markets_Volume_OffShort";
    public const string Markets_Volume_MinShort = "Markets_Volume_MinShort";
    // Короткие подписи счёта на плитках и в настройках.
    public const string Game_SetsShort = "Game_SetsShort";
    public const string Game_Sets = "Game_Sets";
    public const string Game_PointsShort = "Game_PointsShort";
    public const string Game_Points = "Game_Points";
    public const string Game_AcesShort = "Game_AcesShort";
    public const string Game_Aces = "Game_Aces";
    public const string Game_DoubleFaultsShort = "Game_DoubleFaultsShort";
    public const string Game_DoubleFaults = "Game_DoubleFaults";
    public const string Game_BreaksShort = "Game_BreaksShort";
    public const string Game_Breaks = "Game_Breaks";
    public const string Game_Cards = "Game_Cards";
    public const string Game_Corners = "Game_Corners";

    // ── Окно лестницы ─────────────────────────────────────────────────────────
    public const string Ladder_AddMarket = "Ladder_AddMarket";
    public const string Ladder_Chart = "Ladder_Chart";
    public const string Ladder_Board = "Ladder_Board";
    public const string Ladder_CloseMarket = "Ladder_CloseMarket";
    public const string Ladder_Favourite = "Ladder_Favourite";
    public const string Ladder_PinSpread = "Ladder_PinSpread";
    public const string Ladder_ShowOrders = "Ladder_ShowOrders";
    public const string Ladder_CloseRunner = "Ladder_CloseRunner";
    public const string Ladder_ShowRunner = "Ladder_ShowRunner";
    public const string Ladder_PickRunner = "Ladder_PickRunner";
    public const string Ladder_OneClick = "Ladder_OneClick";
    public const string Ladder_CancelUnmatched = "Ladder_CancelUnmatched";
    public const string Ladder_KeepUnmatched = "Ladder_KeepUnmatched";
    public const string Ladder_KeepInPlay = "Ladder_KeepInPlay";
    public const string Ladder_CancelInPlay = "Ladder_CancelInPlay";
    public const string Ladder_ShowPresets = "Ladder_ShowPresets";
    // ── Окно групповой ставки ─────────────────────────────────────────────────
    public const string Grid_Title = "Grid_Title";
    public const string Grid_Discard = "Grid_Discard";
    public const string Grid_KeepInPlay = "Grid_KeepInPlay";
    public const string Grid_Send = "Grid_Send";
    public const string Common_Reset = "Common_Reset";
    /// <summary>
    /// ApiStats_ and Exceptions_ keys are interleaved: ApiStats_Title, then six Exceptions_ keys,
    /// then Rest, SocketEvents and Sockets.
    /// </summary>
    public const string ApiStats_Title = "ApiStats_Title";
    public const string Exceptions_Title = "Exceptions_Title";
    public const string Exceptions_Tab = "Exceptions_Tab";
    public const string Exceptions_LogTab = "Exceptions_LogTab";
    public const string Exceptions_Copy = "Exceptions_Copy";
    public const string Exceptions_Clear = "Exceptions_Clear";
    public const string Exceptions_Button = "Exceptions_Button";
    public const string ApiStats_Rest = "ApiStats_Rest";
    public const string ApiStats_SocketEvents = "ApiStats_SocketEvents";
    public const string ApiStats_Sockets = "ApiStats_Sockets";

    // ── Всплывающие сообщения об операциях ────────────────────────────────────
    public const string Trade_Fee = "Trade_Fee";
    public const string Trade_FeePercent = "Trade_FeePercent";
    public const string Trade_Time = "Trade_Time";
    /// <summary>
    /// Order message keys. BadOrder, Rejected, Unconfirmed, MoveFailed, NotMoved, NoLadder and
    /// NoOutcome each have a Title and a Body. Unconfirmed also has a Detail key. MinStake and
    /// BelowMinimum are Body only, and BadTicket is Title only.
    /// </summary>
    public const string Order_BadOrder_Title = "Order_BadOrder_Title";
    public const string Order_BadOrder_Body = "Order_BadOrder_Body";
    public const string Order_Rejected_Title = "Order_Rejected_Title";
    public const string Order_Rejected_Body = "Order_Rejected_Body";
    public const string Order_MinStake_Body = "Order_MinStake_Body";
    public const string Order_Unconfirmed_Title = "Order_Unconfirmed_Title";
    public const string Order_Unconfirmed_Body = "Order_Unconfirmed_Body";
    public const string Order_Unconfirmed_Detail = "Order_Unconfirmed_Detail";
    public const string Order_DelayLeft = "Order_DelayLeft";
    public const string Order_MoveFailed_Title = "Order_MoveFailed_Title";
    public const string Order_MoveFailed_Body = "Order_MoveFailed_Body";
    public const string Order_NotMoved_Title = "Order_NotMoved_Title";
    public const string Order_NotMoved_Body = "Order_NotMoved_Body";
    public const string Order_BelowMinimum_Body = "Order_BelowMinimum_Body";
    public const string Order_NoLadder_Title = "Order_NoLadder_Title";
    public const string Order_NoLadder_Body = "Order_NoLadder_Body";
    public const string Order_NoOutcome_Title = "Order_NoOutcome_Title";
    public const string Order_NoOutcome_Body = "Order_NoOutcome_Body";
    public const string Order_BadTicket_Title = "Order_BadTicket_Title";

    // ── Проблемы при входе ────────────────────────────────────────────────────
    public const string Connect_KeyUnreadable_Title = "Connect_KeyUnreadable_Title";
    public const string Connect_KeyUnreadable_Body = "Connect_KeyUnreadable_Body";
    public const string Connect_LoginFailed_Title = "Connect_LoginFailed_Title";
    public const string Connect_SessionClosed_Body = "Connect_SessionClosed_Body";
    public const string Connect_CheckConnection_Body = "Connect_CheckConnection_Body";
    public const string Connect_PasteKey = "Connect_PasteKey";
    public const string Connect_KeyLength = "Connect_KeyLength";
    public const string Connect_PasteApiKey = "Connect_PasteApiKey";
    /// <summary>
    /// Three Connect_Sx keys describe separate outcomes: API key refused, no proxy and wrong key.
    /// Cloud_SxKey and its Send and Saved keys are a separate family.
    /// </summary>
    public const string Connect_SxApiKeyRefused = "Connect_SxApiKeyRefused";
    public const string Connect_SxNoProxy = "Connect_SxNoProxy";
    public const string Connect_SxWrongKey = "Connect_SxWrongKey";
    public const string Connect_CheckingUpdates = "Connect_CheckingUpdates";

    // ── Закрытие и внутренние сбои ────────────────────────────────────────────
    public const string Main_Close_Title = "Main_Close_Title";
    /// <summary>
    /// Close and crash each have a Title and a Body. Main_MarketGone here has a companion,
    /// Main_MarketGone_Title, declared at the end of the Update_ keys.
    /// </summary>
    public const string Main_Close_Body = "Main_Close_Body";
    public const string Main_Crash_Title = "Main_Crash_Title";
    public const string Main_Crash_Body = "Main_Crash_Body";
    public const string Main_NoMarketsView = "Main_NoMarketsView";
    public const string Main_MarketGone = "Main_MarketGone";

    // ── Пользовательское соглашение ───────────────────────────────────────────
    public const string Terms_LoadFailed_Title = "Terms_LoadFailed_Title";
    public const string Terms_LoadFailed_Body = "Terms_LoadFailed_Body";

    // ── Обновление ────────────────────────────────────────────────────────────
    public const string Update_Current = "Update_Current";
    public const string Update_Unsupported = "Update_Unsupported";
    public const string Update_Downloading = "Update_Downloading";
    public const string Update_Starting = "Update_Starting";
    public const string Update_InstallFailed_Title = "Update_InstallFailed_Title";
    public const string Update_InstallFailed_Body = "Update_InstallFailed_Body";

    // ── Диагностика ───────────────────────────────────────────────────────────
    public const string Diagnostics_ReportFailed = "Diagnostics_ReportFailed";
    /// <summary>
    /// Telemetry has two label-and-hint pairs: Diagnostics_Telemetry and Diagnostics_TelemetryMine.
    /// </summary>
    public const string Diagnostics_Telemetry = "Diagnostics_Telemetry";
    public const string Diagnostics_Telemetry_Hint = "Diagnostics_Telemetry_Hint";
    public const string Diagnostics_TelemetryMine = "Diagnostics_TelemetryMine";
    public const string Diagnostics_TelemetryMine_Hint = "Diagnostics_TelemetryMine_Hint";

    // ── Заявка ────────────────────────────────────────────────────────────────
    public const string Ladder_StakeHint = "Ladder_StakeHint";

    // ── Обновление программы ──────────────────────────────────────────────────
    public const string Update_Required = "Update_Required";
    public const string Update_Available = "Update_Available";
    public const string Update_Disabled = "Update_Disabled";
    public const string Update_Disabled_Body = "Update_Disabled_Body";
    public const string Update_Close = "Update_Close";
    // ── Рынок пропал ──────────────────────────────────────────────────────────
    public const string Main_MarketGone_Title = "Main_MarketGone_Title";
    // ── GalmeLia cloud: вход телефона ──────────────────────────────────────────
    public const string Cloud_Title = "Cloud_Title";
    // ── Вкладка «Облако» настроек ─────────────────────────────────────────────
    public const string Cloud_Unavailable = "Cloud_Unavailable";
    /// <summary>
    /// Cloud_ keys for linking another device. There is a code hint and Continue, then the review
    /// step (Wallet, Key, Scope with a ScopeValue, Until, Revoke), Approve and Cancel, and then the
    /// Waiting, Connected, Failed and StillWaiting states.
    /// </summary>
    public const string Cloud_EnterCode_Hint = "Cloud_EnterCode_Hint";
    public const string Cloud_Continue = "Cloud_Continue";
    public const string Cloud_Review_Title = "Cloud_Review_Title";
    public const string Cloud_Review_Hint = "Cloud_Review_Hint";
    public const string Cloud_Review_Wallet = "Cloud_Review_Wallet";
    public const string Cloud_Review_Key = "Cloud_Review_Key";
    public const string Cloud_Review_Scope = "Cloud_Review_Scope";
    public const string Cloud_Review_ScopeValue = "Cloud_Review_ScopeValue";
    public const string Cloud_Review_Until = "Cloud_Review_Until";
    public const string Cloud_Review_Revoke = "Cloud_Review_Revoke";
    public const string Cloud_Approve = "Cloud_Approve";
    public const string Cloud_Cancel = "Cloud_Cancel";
    public const string Cloud_Waiting = "Cloud_Waiting";
    public const string Cloud_Connected = "Cloud_Connected";
    public const string Cloud_Revoke = "Cloud_Revoke";
    public const string Cloud_ConnectAgain = "Cloud_ConnectAgain";
    public const string Cloud_Failed = "Cloud_Failed";
    public const string Cloud_WrongWallet = "Cloud_WrongWallet";
    public const string Cloud_StillWaiting = "Cloud_StillWaiting";
    public const string Cloud_Checking = "Cloud_Checking";
    /// <summary>
    /// Offline state with Title and Hint, and a Retry key. Cloud_Revoked is a separate state from
    /// the Cloud_Revoke action above.
    /// </summary>
    public const string Cloud_Offline_Title = "Cloud_Offline_Title";
    public const string Cloud_Offline_Hint = "Cloud_Offline_Hint";
    public const string Cloud_Retry = "Cloud_Retry";
    public const string Cloud_Revoked = "Cloud_Revoked";
    public const string Cloud_SxKey = "Cloud_SxKey";
    public const string Cloud_SxKey_Send = "Cloud_SxKey_Send";
    public const string Cloud_SxKey_Saved = "Cloud_SxKey_Saved";
    /// <summary>
    /// BetDex keys: Hint and Upload. Saved and SavedNoDate are two separate success strings, and
    /// NoSession is the no-session case.
    /// </summary>
    public const string Cloud_BetDex_Hint = "Cloud_BetDex_Hint";
    public const string Cloud_BetDex_Upload = "Cloud_BetDex_Upload";
    public const string Cloud_BetDex_Saved = "Cloud_BetDex_Saved";
    public const string Cloud_BetDex_SavedNoDate = "Cloud_BetDex_SavedNoDate";
    public const string Cloud_BetDex_NoSession = "Cloud_BetDex_NoSession";
    // ── Главное окно: кнопка общего табло ─────────────────────────────────────
    public const string Tennis_OpenWindow = "Tennis_OpenWindow";
    // ── Теннисный бот: плитка ─────────────────────────────────────────────────
    public const string Tennis_BetfairClear = "Tennis_BetfairClear";
    public const string Tennis_BetfairNoMatches = "Tennis_BetfairNoMatches";
    // ── Теннисный бот: общее табло по Betfair ─────────────────────────────────
    public const string Tennis_Col_Time = "Tennis_Col_Time";
    /// <summary>
    /// Tennis_Col_ headers for the shared scoreboard. Together with Tennis_Col_Time, which comes
    /// just before, there are eight: Time, Set, Games, Points, Serve, Back, Lay and Delta.
    /// Tennis_Col_Back and Tennis_Col_Lay are distinct from Bot_Side_Back and Bot_Side_Lay.
    /// </summary>
    public const string Tennis_Col_Set = "Tennis_Col_Set";
    public const string Tennis_Col_Games = "Tennis_Col_Games";
    public const string Tennis_Col_Points = "Tennis_Col_Points";
    public const string Tennis_Col_Serve = "Tennis_Col_Serve";
    public const string Tennis_Col_Back = "Tennis_Col_Back";
    public const string Tennis_Col_Lay = "Tennis_Col_Lay";
    public const string Tennis_Col_Delta = "Tennis_Col_Delta";
    /// <summary>
    /// The last two Game_ keys, Sound and SetNumber, close the class. Game_SetNumber is distinct
    /// from Tennis_Col_Set and Game_Sets.
    /// </summary>
    public const string Game_Sound = "Game_Sound";
    public const string Game_SetNumber = "Game_SetNumber";
}
