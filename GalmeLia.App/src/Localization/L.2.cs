/*
 * Supplies the UI's resource keys as compile-time string constants. Each constant is set by nameof
 * to its own identifier, so Common_On holds the text "Common_On". The class has no state and no
 * methods. Only the exact spelling of each identifier decides its string; the order and grouping
 * of the members have no effect on any value.
 */
namespace GalmeLia.App.Localization;

// Every key the UI uses. One constant per resource key, so a typo is a compile error
// instead of a `{key}` showing up on screen.
public static class L {
    /// <summary>
    /// nameof yields the bare identifier, not "L.Common_On", so the key string is exactly the
    /// member name. Because the result is a compile-time constant, these fields can appear in
    /// attribute arguments and switch case labels. As public const values they are copied into
    /// every assembly that reads them at compile time, so renaming one means rebuilding those
    /// assemblies too.
    /// </summary>
    public const string Common_On = nameof(Common_On);
    public const string Common_Off = nameof(Common_Off);
    /// <summary>
    /// Settings_ keys, with an s, are a separate set from the Setting_ keys further down. The two
    /// prefixes give different strings, so Settings_Title and a Setting_ key never collide.
    /// </summary>
    public const string Settings_Title = nameof(Settings_Title);
    /// <summary>
    /// Five tab keys follow: General, Sounds, Ladder, Diagnostics and Cloud. The Cloud tab's own
    /// wording has a separate Cloud_ block at the end of the class.
    /// </summary>
    public const string Settings_Tab_General = nameof(Settings_Tab_General);
    public const string Settings_Tab_Sounds = nameof(Settings_Tab_Sounds);
    public const string Settings_Tab_Ladder = nameof(Settings_Tab_Ladder);
    public const string Settings_Tab_Diagnostics = nameof(Settings_Tab_Diagnostics);
    public const string Settings_Tab_Cloud = nameof(Settings_Tab_Cloud);
    public const string Settings_Stock_Empty = nameof(Settings_Stock_Empty);
    /// <summary>
    /// Settings_Relayer is extended by four keys: Hint, Stored, Invalid and NoStore. Each suffix
    /// makes a distinct string, so every one of them needs its own resource entry.
    /// </summary>
    public const string Settings_Relayer = nameof(Settings_Relayer);
    public const string Settings_Relayer_Hint = nameof(Settings_Relayer_Hint);
    public const string Settings_Relayer_Stored = nameof(Settings_Relayer_Stored);
    public const string Settings_Relayer_Invalid = nameof(Settings_Relayer_Invalid);
    public const string Settings_Relayer_NoStore = nameof(Settings_Relayer_NoStore);
    public const string Settings_Save = nameof(Settings_Save);
    public const string Settings_Delete = nameof(Settings_Delete);
    public const string Settings_Language = nameof(Settings_Language);
    public const string Settings_Language_Hint = nameof(Settings_Language_Hint);
    /// <summary>
    /// Sound_Column_On and Common_On are two distinct strings even though both end in On. One
    /// cannot stand in for the other.
    /// </summary>
    public const string Sound_Enable = nameof(Sound_Enable);
    public const string Sound_Enable_Hint = nameof(Sound_Enable_Hint);
    public const string Sound_Column_Event = nameof(Sound_Column_Event);
    public const string Sound_Column_On = nameof(Sound_Column_On);
    public const string Sound_Column_Volume = nameof(Sound_Column_Volume);
    /// <summary>
    /// Suffixes here pair a label with extra text: Ladder_Weight, Ladder_Traded and
    /// Ladder_StakeButtons each have a _Hint key, and Ladder_StakeButtons also has a _Placeholder.
    /// Ladder_StakeHint further down is a different string from Ladder_StakeButtons_Hint.
    /// </summary>
    public const string Ladder_Weight = nameof(Ladder_Weight);
    public const string Ladder_Weight_Hint = nameof(Ladder_Weight_Hint);
    public const string Ladder_Traded = nameof(Ladder_Traded);
    public const string Ladder_Traded_Hint = nameof(Ladder_Traded_Hint);
    public const string Ladder_StakeButtons = nameof(Ladder_StakeButtons);
    public const string Ladder_StakeButtons_Hint = nameof(Ladder_StakeButtons_Hint);
    public const string Ladder_StakeButtons_Placeholder = nameof(Ladder_StakeButtons_Placeholder);
    /// <summary>
    /// More Diagnostics_ keys come later: ReportFailed, plus Telemetry and TelemetryMine, each with
    /// a _Hint.
    /// </summary>
    public const string Diagnostics_WriteLog = nameof(Diagnostics_WriteLog);
    public const string Diagnostics_WriteLog_Hint = nameof(Diagnostics_WriteLog_Hint);
    public const string Diagnostics_Report = nameof(Diagnostics_Report);
    public const string Diagnostics_Report_Hint = nameof(Diagnostics_Report_Hint);
    public const string Diagnostics_SaveReport = nameof(Diagnostics_SaveReport);
    public const string Diagnostics_OpenLogFolder = nameof(Diagnostics_OpenLogFolder);
    public const string Connect_Title = nameof(Connect_Title);
    public const string Connect_Welcome = nameof(Connect_Welcome);
    public const string Connect_Version = nameof(Connect_Version);
    public const string Connect_ExportFromMagic = nameof(Connect_ExportFromMagic);
    public const string Connect_NonCustodial = nameof(Connect_NonCustodial);
    /// <summary>
    /// Link_Down and Link_Connecting sit inside the Connect_ block, but their strings start with
    /// Link_. Where a member is placed does not change its value.
    /// </summary>
    public const string Link_Down = nameof(Link_Down);
    public const string Link_Connecting = nameof(Link_Connecting);
    public const string Connect_PrivateKey = nameof(Connect_PrivateKey);
    public const string Connect_AppId = nameof(Connect_AppId);
    public const string Connect_Wallet = nameof(Connect_Wallet);
    public const string Connect_ApiKey = nameof(Connect_ApiKey);
    /// <summary>
    /// RememberKey and ForgetKey form one pair. RememberLogin and ForgetLogin, a few keys below,
    /// form a separate pair with different strings.
    /// </summary>
    public const string Connect_RememberKey = nameof(Connect_RememberKey);
    public const string Connect_ForgetKey = nameof(Connect_ForgetKey);
    public const string Connect_Balance = nameof(Connect_Balance);
    public const string Connect_HideWallet = nameof(Connect_HideWallet);
    public const string Connect_HideBalance = nameof(Connect_HideBalance);
    public const string Connect_Login = nameof(Connect_Login);
    public const string Connect_Terms = nameof(Connect_Terms);
    public const string Connect_UserGuide = nameof(Connect_UserGuide);
    public const string Connect_Username = nameof(Connect_Username);
    public const string Connect_Password = nameof(Connect_Password);
    public const string Connect_Jurisdiction = nameof(Connect_Jurisdiction);
    public const string Connect_Account = nameof(Connect_Account);
    /// <summary>
    /// Connect_Subscription has four state keys under it: Active, None, Expired and Unknown.
    /// </summary>
    public const string Connect_Subscription = nameof(Connect_Subscription);
    public const string Connect_SubscriptionActive = nameof(Connect_SubscriptionActive);
    public const string Connect_SubscriptionNone = nameof(Connect_SubscriptionNone);
    public const string Connect_SubscriptionExpired = nameof(Connect_SubscriptionExpired);
    public const string Connect_SubscriptionUnknown = nameof(Connect_SubscriptionUnknown);
    public const string Connect_EnterLogin = nameof(Connect_EnterLogin);
    /// <summary>
    /// Connect_Code, Connect_CodeShort and License_Code are three unrelated strings. The Short
    /// suffix makes a key of its own, not a variant of Connect_Code.
    /// </summary>
    public const string Connect_Code = nameof(Connect_Code);
    public const string Connect_CodeShort = nameof(Connect_CodeShort);
    public const string Connect_RememberLogin = nameof(Connect_RememberLogin);
    public const string Connect_ForgetLogin = nameof(Connect_ForgetLogin);
    public const string License_Title = nameof(License_Title);
    public const string License_Intro = nameof(License_Intro);
    public const string License_Email = nameof(License_Email);
    public const string License_SendCode = nameof(License_SendCode);
    public const string License_ResendIn = nameof(License_ResendIn);
    public const string License_Code = nameof(License_Code);
    public const string License_CodeSent = nameof(License_CodeSent);
    /// <summary>
    /// The three Step keys (Email, Issue, Activate) come first. Four progress keys follow: Sending,
    /// CheckingCode, Issuing and Activating.
    /// </summary>
    public const string License_StepEmail = nameof(License_StepEmail);
    public const string License_StepIssue = nameof(License_StepIssue);
    public const string License_StepActivate = nameof(License_StepActivate);
    public const string License_Sending = nameof(License_Sending);
    public const string License_CheckingCode = nameof(License_CheckingCode);
    public const string License_Issuing = nameof(License_Issuing);
    public const string License_Activating = nameof(License_Activating);
    public const string License_Waiting = nameof(License_Waiting);
    public const string License_Elapsed = nameof(License_Elapsed);
    public const string License_Done = nameof(License_Done);
    public const string License_Back = nameof(License_Back);
    public const string License_Retry = nameof(License_Retry);
    /// <summary>
    /// From here to License_Timeout there are eleven License_ keys in a row, all distinct strings.
    /// </summary>
    public const string License_InvalidEmail = nameof(License_InvalidEmail);
    public const string License_Blocked = nameof(License_Blocked);
    public const string License_Throttled = nameof(License_Throttled);
    public const string License_AskFirst = nameof(License_AskFirst);
    public const string License_Expired = nameof(License_Expired);
    public const string License_TooMany = nameof(License_TooMany);
    public const string License_WrongCode = nameof(License_WrongCode);
    public const string License_VendorDown = nameof(License_VendorDown);
    public const string License_BetfairRefused = nameof(License_BetfairRefused);
    public const string License_TryLater = nameof(License_TryLater);
    public const string License_Timeout = nameof(License_Timeout);
    /// <summary>
    /// Common_ keys are spread across the class. Common_On and Common_Off are at the top, these
    /// four are here, and Search, Reload, Cancel and Reset come later. Retry exists as
    /// Common_Retry, License_Retry and Cloud_Retry, which are three separate strings.
    /// </summary>
    public const string Common_Yes = nameof(Common_Yes);
    public const string Common_No = nameof(Common_No);
    public const string Common_Retry = nameof(Common_Retry);
    public const string Common_Loading = nameof(Common_Loading);
    /// <summary>
    /// The Terms_ keys continue further down with Terms_LoadFailed_Title and Terms_LoadFailed_Body.
    /// </summary>
    public const string Terms_Title = nameof(Terms_Title);
    public const string Terms_Heading = nameof(Terms_Heading);
    public const string Terms_Accept_Check = nameof(Terms_Accept_Check);
    public const string Terms_ScrollHint = nameof(Terms_ScrollHint);
    public const string Terms_Decline = nameof(Terms_Decline);
    public const string Terms_Accept = nameof(Terms_Accept);
    /// <summary>
    /// Only these three Update_ keys are here. The rest of the Update_ keys appear in two later
    /// groups.
    /// </summary>
    public const string Update_Title = nameof(Update_Title);
    public const string Update_Later = nameof(Update_Later);
    public const string Update_Install = nameof(Update_Install);
    /// <summary>
    /// Order_LiabilityTip stands apart from the Order_ block further down, but it shares that
    /// block's singular prefix.
    /// </summary>
    public const string Order_LiabilityTip = nameof(Order_LiabilityTip);
    public const string Common_Search = nameof(Common_Search);
    public const string Common_Reload = nameof(Common_Reload);
    public const string Main_BackToConnect = nameof(Main_BackToConnect);
    public const string Main_Settings = nameof(Main_Settings);
    public const string Main_Bot = nameof(Main_Bot);
    /// <summary>
    /// These ten Bot_Col_ keys are only part of the set. Ten more come later: Error, Level, Source,
    /// Message, Time, Task, Worker, Role, Matched and Event.
    /// </summary>
    public const string Bot_Col_Id = nameof(Bot_Col_Id);
    public const string Bot_Col_Name = nameof(Bot_Col_Name);
    public const string Bot_Col_Type = nameof(Bot_Col_Type);
    public const string Bot_Col_Status = nameof(Bot_Col_Status);
    public const string Bot_Col_Workers = nameof(Bot_Col_Workers);
    public const string Bot_Col_Pnl = nameof(Bot_Col_Pnl);
    public const string Bot_Col_Market = nameof(Bot_Col_Market);
    public const string Bot_Col_Outcome = nameof(Bot_Col_Outcome);
    public const string Bot_Col_Property = nameof(Bot_Col_Property);
    public const string Bot_Col_Value = nameof(Bot_Col_Value);
    public const string Bot_Prop_Side = nameof(Bot_Prop_Side);
    public const string Bot_Prop_Price = nameof(Bot_Prop_Price);
    public const string Bot_Prop_Size = nameof(Bot_Prop_Size);
    public const string Bot_Prop_Event = nameof(Bot_Prop_Event);
    public const string Bot_Prop_Start = nameof(Bot_Prop_Start);
    public const string Bot_Prop_MarketStatus = nameof(Bot_Prop_MarketStatus);
    public const string Bot_Prop_InPlay = nameof(Bot_Prop_InPlay);
    /// <summary>
    /// Six Bot_Status_ keys are here. Bot_Status_Draft and Bot_Status_Closed come later, making
    /// eight in all.
    /// </summary>
    public const string Bot_Status_Active = nameof(Bot_Status_Active);
    public const string Bot_Status_Completed = nameof(Bot_Status_Completed);
    public const string Bot_Status_Hold = nameof(Bot_Status_Hold);
    public const string Bot_Status_Cancelling = nameof(Bot_Status_Cancelling);
    public const string Bot_Status_Cancelled = nameof(Bot_Status_Cancelled);
    public const string Bot_Status_Failed = nameof(Bot_Status_Failed);
    /// <summary>
    /// Six Bot_Market_ keys, Unknown through Closed.
    /// </summary>
    public const string Bot_Market_Unknown = nameof(Bot_Market_Unknown);
    public const string Bot_Market_Inactive = nameof(Bot_Market_Inactive);
    public const string Bot_Market_Open = nameof(Bot_Market_Open);
    public const string Bot_Market_Live = nameof(Bot_Market_Live);
    public const string Bot_Market_Suspended = nameof(Bot_Market_Suspended);
    public const string Bot_Market_Closed = nameof(Bot_Market_Closed);
    public const string Bot_Side_Back = nameof(Bot_Side_Back);
    public const string Bot_Side_Lay = nameof(Bot_Side_Lay);
    /// <summary>
    /// Three Bot_Task_ keys, including an Unknown one.
    /// </summary>
    public const string Bot_Task_Limit = nameof(Bot_Task_Limit);
    public const string Bot_Task_PingPong = nameof(Bot_Task_PingPong);
    public const string Bot_Task_Unknown = nameof(Bot_Task_Unknown);
    public const string Bot_EngineOn = nameof(Bot_EngineOn);
    public const string Bot_EngineOff = nameof(Bot_EngineOff);
    public const string Bot_Summary = nameof(Bot_Summary);
    public const string Bot_CopyToDraft = nameof(Bot_CopyToDraft);
    public const string Bot_TaskFinished = nameof(Bot_TaskFinished);
    public const string Bot_Event_Error = nameof(Bot_Event_Error);
    public const string Bot_Col_Error = nameof(Bot_Col_Error);
    public const string Bot_Col_Level = nameof(Bot_Col_Level);
    public const string Bot_Col_Source = nameof(Bot_Col_Source);
    public const string Bot_Col_Message = nameof(Bot_Col_Message);
    public const string Bot_Prop_Reason = nameof(Bot_Prop_Reason);
    public const string Bot_Prop_LastError = nameof(Bot_Prop_LastError);
    /// <summary>
    /// The six Bot_StopReason_ keys are a different set from the Bot_Reason_ keys below.
    /// Bot_StopReason_Error and Bot_Reason_Error are two separate strings.
    /// </summary>
    public const string Bot_StopReason_NoBalance = nameof(Bot_StopReason_NoBalance);
    public const string Bot_StopReason_ApiInactive = nameof(Bot_StopReason_ApiInactive);
    public const string Bot_StopReason_UserPaused = nameof(Bot_StopReason_UserPaused);
    public const string Bot_StopReason_UserStopped = nameof(Bot_StopReason_UserStopped);
    public const string Bot_StopReason_Error = nameof(Bot_StopReason_Error);
    public const string Bot_StopReason_Risk = nameof(Bot_StopReason_Risk);
    public const string Bot_NewTask = nameof(Bot_NewTask);
    public const string Bot_Start = nameof(Bot_Start);
    public const string Bot_DeleteDraft = nameof(Bot_DeleteDraft);
    public const string Bot_Status_Draft = nameof(Bot_Status_Draft);
    public const string Bot_NoLadder = nameof(Bot_NoLadder);
    public const string Bot_DraftInvalid = nameof(Bot_DraftInvalid);
    public const string Bot_StartFailed = nameof(Bot_StartFailed);
    public const string Bot_Col_Time = nameof(Bot_Col_Time);
    public const string Bot_Col_Task = nameof(Bot_Col_Task);
    public const string Bot_Col_Worker = nameof(Bot_Col_Worker);
    public const string Bot_Col_Role = nameof(Bot_Col_Role);
    public const string Bot_Col_Matched = nameof(Bot_Col_Matched);
    public const string Bot_Col_Event = nameof(Bot_Col_Event);
    public const string Bot_Status_Closed = nameof(Bot_Status_Closed);
    public const string Bot_Role_None = nameof(Bot_Role_None);
    public const string Bot_Role_Enter = nameof(Bot_Role_Enter);
    public const string Bot_Role_Exit = nameof(Bot_Role_Exit);
    public const string Bot_Role_Close = nameof(Bot_Role_Close);
    /// <summary>
    /// Fourteen Bot_Order_ keys run from Pending to Voided.
    /// </summary>
    public const string Bot_Order_Pending = nameof(Bot_Order_Pending);
    public const string Bot_Order_Placing = nameof(Bot_Order_Placing);
    /// <summary>
    /// This key is spelled Canceling with one l, while Bot_Order_Cancelled below has two. Since the
    /// string is the identifier, each resource entry must copy its own spelling exactly.
    /// </summary>
    public const string Bot_Order_Canceling = nameof(Bot_Order_Canceling);
    public const string Bot_Order_Replacing = nameof(Bot_Order_Replacing);
    public const string Bot_Order_Updating = nameof(Bot_Order_Updating);
    public const string Bot_Order_Accepted = nameof(Bot_Order_Accepted);
    public const string Bot_Order_Rejected = nameof(Bot_Order_Rejected);
    public const string Bot_Order_CancelRejected = nameof(Bot_Order_CancelRejected);
    public const string Bot_Order_Executable = nameof(Bot_Order_Executable);
    public const string Bot_Order_Traded = nameof(Bot_Order_Traded);
    public const string Bot_Order_Completed = nameof(Bot_Order_Completed);
    public const string Bot_Order_Cancelled = nameof(Bot_Order_Cancelled);
    public const string Bot_Order_Lapsed = nameof(Bot_Order_Lapsed);
    public const string Bot_Order_Voided = nameof(Bot_Order_Voided);
    /// <summary>
    /// Thirty-two Bot_Reason_ keys run from Exception to BetRecovery. None of them shares a string
    /// with the Bot_StopReason_ keys above.
    /// </summary>
    public const string Bot_Reason_Exception = nameof(Bot_Reason_Exception);
    /// <summary>
    /// Canceled here has one l, unlike Bot_Status_Cancelled and Bot_Order_Cancelled. The key string
    /// keeps this exact spelling.
    /// </summary>
    public const string Bot_Reason_Canceled = nameof(Bot_Reason_Canceled);
    public const string Bot_Reason_Completed = nameof(Bot_Reason_Completed);
    public const string Bot_Reason_TakeProfit = nameof(Bot_Reason_TakeProfit);
    public const string Bot_Reason_StopLoss = nameof(Bot_Reason_StopLoss);
    public const string Bot_Reason_Settled = nameof(Bot_Reason_Settled);
    public const string Bot_Reason_Manual = nameof(Bot_Reason_Manual);
    public const string Bot_Reason_Restore = nameof(Bot_Reason_Restore);
    public const string Bot_Reason_Error = nameof(Bot_Reason_Error);
    public const string Bot_Reason_SerializeError = nameof(Bot_Reason_SerializeError);
    public const string Bot_Reason_PhaseError = nameof(Bot_Reason_PhaseError);
    public const string Bot_Reason_NoScore = nameof(Bot_Reason_NoScore);
    public const string Bot_Reason_MarketClosed = nameof(Bot_Reason_MarketClosed);
    public const string Bot_Reason_SizeError = nameof(Bot_Reason_SizeError);
    public const string Bot_Reason_EmptyPosition = nameof(Bot_Reason_EmptyPosition);
    public const string Bot_Reason_MandateError = nameof(Bot_Reason_MandateError);
    public const string Bot_Reason_Closed = nameof(Bot_Reason_Closed);
    public const string Bot_Reason_Aborted = nameof(Bot_Reason_Aborted);
    public const string Bot_Reason_MarketVersion = nameof(Bot_Reason_MarketVersion);
    public const string Bot_Reason_Deviation = nameof(Bot_Reason_Deviation);
    public const string Bot_Reason_MaxAttempts = nameof(Bot_Reason_MaxAttempts);
    public const string Bot_Reason_OrderFinished = nameof(Bot_Reason_OrderFinished);
    public const string Bot_Reason_ReconcileMiss = nameof(Bot_Reason_ReconcileMiss);
    public const string Bot_Reason_LoopCrash = nameof(Bot_Reason_LoopCrash);
    /// <summary>
    /// The string keeps the capital B of DataBase, so the matching entry must use the same casing.
    /// </summary>
    public const string Bot_Reason_DataBaseError = nameof(Bot_Reason_DataBaseError);
    public const string Bot_Reason_BetNotFound = nameof(Bot_Reason_BetNotFound);
    public const string Bot_Reason_ApiError = nameof(Bot_Reason_ApiError);
    public const string Bot_Reason_ReplaceError = nameof(Bot_Reason_ReplaceError);
    public const string Bot_Reason_PlaceError = nameof(Bot_Reason_PlaceError);
    public const string Bot_Reason_WorkerFinished = nameof(Bot_Reason_WorkerFinished);
    public const string Bot_Reason_MinBetSize = nameof(Bot_Reason_MinBetSize);
    public const string Bot_Reason_BetRecovery = nameof(Bot_Reason_BetRecovery);
    /// <summary>
    /// Seven Bot_Event_ keys are here, and Bot_Event_Error above makes eight. Bot_Col_Event is a
    /// different string that only shares the words.
    /// </summary>
    public const string Bot_Event_Worker = nameof(Bot_Event_Worker);
    public const string Bot_Event_Market = nameof(Bot_Event_Market);
    public const string Bot_Event_Executor = nameof(Bot_Event_Executor);
    public const string Bot_Event_Order = nameof(Bot_Event_Order);
    public const string Bot_Event_Reconciled = nameof(Bot_Event_Reconciled);
    public const string Bot_Event_Matched = nameof(Bot_Event_Matched);
    public const string Bot_Event_Reason = nameof(Bot_Event_Reason);
    /// <summary>
    /// Setting_, without an s, is its own prefix. These keys are grouped into three categories
    /// (Task, Market, Order) followed by six fields.
    /// </summary>
    public const string Setting_Category_Task = nameof(Setting_Category_Task);
    public const string Setting_Category_Market = nameof(Setting_Category_Market);
    public const string Setting_Category_Order = nameof(Setting_Category_Order);
    public const string Setting_Name = nameof(Setting_Name);
    public const string Setting_MarketId = nameof(Setting_MarketId);
    public const string Setting_RunnerId = nameof(Setting_RunnerId);
    public const string Setting_Side = nameof(Setting_Side);
    public const string Setting_Price = nameof(Setting_Price);
    public const string Setting_Size = nameof(Setting_Size);
    public const string Setting_KeepInPlay = nameof(Setting_KeepInPlay);
    /// <summary>
    /// The Grid_ keys continue later with Title, Discard, KeepInPlay and Send. Grid_Search and
    /// Common_Search are two distinct strings.
    /// </summary>
    public const string Grid_Name = nameof(Grid_Name);
    public const string Grid_Properties = nameof(Grid_Properties);
    public const string Grid_All = nameof(Grid_All);
    public const string Grid_Search = nameof(Grid_Search);
    public const string Grid_ExpandAll = nameof(Grid_ExpandAll);
    public const string Grid_CollapseAll = nameof(Grid_CollapseAll);
    public const string Grid_Copy = nameof(Grid_Copy);
    /// <summary>
    /// Main_HideBalance and Connect_HideBalance are separate keys. Changing one string leaves the
    /// other untouched.
    /// </summary>
    public const string Main_HideBalance = nameof(Main_HideBalance);
    public const string Main_Tab_Markets = nameof(Main_Tab_Markets);
    public const string Main_Tab_Portfolio = nameof(Main_Tab_Portfolio);
    public const string Main_Tab_Favourites = nameof(Main_Tab_Favourites);
    /// <summary>
    /// Orders_, plural, is a different prefix from Order_, singular. Orders_Cancel and
    /// Common_Cancel are also distinct.
    /// </summary>
    public const string Orders_Tab_Positions = nameof(Orders_Tab_Positions);
    public const string Orders_Tab_Open = nameof(Orders_Tab_Open);
    public const string Orders_Tab_History = nameof(Orders_Tab_History);
    public const string Orders_Cancel = nameof(Orders_Cancel);
    public const string Orders_Empty = nameof(Orders_Empty);
    public const string Orders_Value = nameof(Orders_Value);
    public const string Orders_Pnl = nameof(Orders_Pnl);
    public const string Orders_PositionsEmpty = nameof(Orders_PositionsEmpty);
    /// <summary>
    /// Done, NoKey and Failed each come as a _Title and _Body pair. Nothing and NotSupported have
    /// only a _Body key, with no matching _Title.
    /// </summary>
    public const string Orders_Redeem = nameof(Orders_Redeem);
    public const string Orders_Redeem_Done_Title = nameof(Orders_Redeem_Done_Title);
    public const string Orders_Redeem_Done_Body = nameof(Orders_Redeem_Done_Body);
    public const string Orders_Redeem_NoKey_Title = nameof(Orders_Redeem_NoKey_Title);
    public const string Orders_Redeem_NoKey_Body = nameof(Orders_Redeem_NoKey_Body);
    public const string Orders_Redeem_Failed_Title = nameof(Orders_Redeem_Failed_Title);
    public const string Orders_Redeem_Failed_Body = nameof(Orders_Redeem_Failed_Body);
    public const string Orders_Redeem_Nothing_Body = nameof(Orders_Redeem_Nothing_Body);
    public const string Orders_Redeem_NotSupported_Body = nameof(Orders_Redeem_NotSupported_Body);
    public const string Orders_HistoryEmpty = nameof(Orders_HistoryEmpty);
    public const string Orders_OneDay = nameof(Orders_OneDay);
    public const string Orders_AllDays = nameof(Orders_AllDays);
    public const string Orders_FillCount = nameof(Orders_FillCount);
    public const string Favourites_Remove = nameof(Favourites_Remove);
    public const string Favourites_Empty = nameof(Favourites_Empty);
    public const string Markets_Matched = nameof(Markets_Matched);
    public const string Markets_Empty = nameof(Markets_Empty);
    public const string Markets_AllSports = nameof(Markets_AllSports);
    public const string Markets_AllCompetitions = nameof(Markets_AllCompetitions);
    public const string Markets_AllCountries = nameof(Markets_AllCountries);
    public const string Markets_InPlay_All = nameof(Markets_InPlay_All);
    public const string Markets_InPlay_Yes = nameof(Markets_InPlay_Yes);
    public const string Markets_InPlay_No = nameof(Markets_InPlay_No);
    public const string Markets_Turn_All = nameof(Markets_Turn_All);
    public const string Markets_Turn_Yes = nameof(Markets_Turn_Yes);
    public const string Markets_Turn_No = nameof(Markets_Turn_No);
    /// <summary>
    /// Four hour-based periods are followed by Yesterday, Today and Tomorrow. Only the four
    /// hour-based ones get a Short twin below.
    /// </summary>
    public const string Markets_Period_2h = nameof(Markets_Period_2h);
    public const string Markets_Period_4h = nameof(Markets_Period_4h);
    public const string Markets_Period_8h = nameof(Markets_Period_8h);
    public const string Markets_Period_12h = nameof(Markets_Period_12h);
    public const string Markets_Period_Yesterday = nameof(Markets_Period_Yesterday);
    public const string Markets_Period_Today = nameof(Markets_Period_Today);
    public const string Markets_Period_Tomorrow = nameof(Markets_Period_Tomorrow);
    public const string Markets_Volume_Off = nameof(Markets_Volume_Off);
    public const string Markets_Volume_Min = nameof(Markets_Volume_Min);
    /// <summary>
    /// Each key ending in Short pairs one-to-one with a key above: three InPlay, three Turn, four
    /// Period and two Volume. That makes twelve pairs. The day-named periods have no Short
    /// counterpart.
    /// </summary>
    public const string Markets_InPlay_AllShort = nameof(Markets_InPlay_AllShort);
    public const string Markets_InPlay_YesShort = nameof(Markets_InPlay_YesShort);
    public const string Markets_InPlay_NoShort = nameof(Markets_InPlay_NoShort);
    public const string Markets_Turn_AllShort = nameof(Markets_Turn_AllShort);
    public const string Markets_Turn_YesShort = nameof(Markets_Turn_YesShort);
    public const string Markets_Turn_NoShort = nameof(Markets_Turn_NoShort);
    public const string Markets_Period_2hShort = nameof(Markets_Period_2hShort);
    public const string Markets_Period_4hShort = nameof(Markets_Period_4hShort);
    public const string Markets_Period_8hShort = nameof(Markets_Period_8hShort);
    public const string Markets_Period_12hShort = nameof(Markets_Period_12hShort);
    public const string Markets_Volume_OffShort = nameof(Markets_Volume_OffShort);
    public const string Markets_Volume_MinShort = nameof(Markets_Volume_MinShort);
    /// <summary>
    /// Sets, Points, Aces, DoubleFaults and Breaks each come as a Short key plus a full key. Cards
    /// and Corners have only the full key.
    /// </summary>
    public const string Game_SetsShort = nameof(Game_SetsShort);
    public const string Game_Sets = nameof(Game_Sets);
    public const string Game_PointsShort = nameof(Game_PointsShort);
    public const string Game_Points = nameof(Game_Points);
    public const string Game_AcesShort = nameof(Game_AcesShort);
    public const string Game_Aces = nameof(Game_Aces);
    public const string Game_DoubleFaultsShort = nameof(Game_DoubleFaultsShort);
    public const string Game_DoubleFaults = nameof(Game_DoubleFaults);
    public const string Game_BreaksShort = nameof(Game_BreaksShort);
    public const string Game_Breaks = nameof(Game_Breaks);
    public const string Game_Cards = nameof(Game_Cards);
    public const string Game_Corners = nameof(Game_Corners);
    public const string Common_Cancel = nameof(Common_Cancel);
    /// <summary>
    /// The second Ladder_ block has two opposing pairs: KeepUnmatched with CancelUnmatched, and
    /// KeepInPlay with CancelInPlay. Ladder_KeepInPlay, Grid_KeepInPlay and Setting_KeepInPlay are
    /// three different strings.
    /// </summary>
    public const string Ladder_AddMarket = nameof(Ladder_AddMarket);
    public const string Ladder_CloseMarket = nameof(Ladder_CloseMarket);
    public const string Ladder_Favourite = nameof(Ladder_Favourite);
    public const string Ladder_PinSpread = nameof(Ladder_PinSpread);
    public const string Ladder_ShowOrders = nameof(Ladder_ShowOrders);
    public const string Ladder_CloseRunner = nameof(Ladder_CloseRunner);
    public const string Ladder_ShowRunner = nameof(Ladder_ShowRunner);
    public const string Ladder_PickRunner = nameof(Ladder_PickRunner);
    public const string Ladder_OneClick = nameof(Ladder_OneClick);
    public const string Ladder_CancelUnmatched = nameof(Ladder_CancelUnmatched);
    public const string Ladder_KeepUnmatched = nameof(Ladder_KeepUnmatched);
    public const string Ladder_KeepInPlay = nameof(Ladder_KeepInPlay);
    public const string Ladder_CancelInPlay = nameof(Ladder_CancelInPlay);
    public const string Ladder_ShowPresets = nameof(Ladder_ShowPresets);
    public const string Grid_Title = nameof(Grid_Title);
    public const string Grid_Discard = nameof(Grid_Discard);
    public const string Grid_KeepInPlay = nameof(Grid_KeepInPlay);
    public const string Grid_Send = nameof(Grid_Send);
    public const string Common_Reset = nameof(Common_Reset);
    /// <summary>
    /// Three counters share the ApiStats_ prefix.
    /// </summary>
    public const string ApiStats_Title = nameof(ApiStats_Title);
    public const string ApiStats_Rest = nameof(ApiStats_Rest);
    public const string ApiStats_SocketEvents = nameof(ApiStats_SocketEvents);
    public const string ApiStats_Sockets = nameof(ApiStats_Sockets);
    /// <summary>
    /// Trade_Fee and Trade_FeePercent are separate keys, not one key used with a format.
    /// </summary>
    public const string Trade_Fee = nameof(Trade_Fee);
    public const string Trade_FeePercent = nameof(Trade_FeePercent);
    public const string Trade_Cash = nameof(Trade_Cash);
    public const string Trade_Time = nameof(Trade_Time);
    /// <summary>
    /// Most Order_ messages come as a _Title and _Body pair. Unconfirmed also has a _Detail key,
    /// and BadTicket has only a _Title.
    /// </summary>
    public const string Order_BadOrder_Title = nameof(Order_BadOrder_Title);
    public const string Order_BadOrder_Body = nameof(Order_BadOrder_Body);
    public const string Order_Rejected_Title = nameof(Order_Rejected_Title);
    public const string Order_Rejected_Body = nameof(Order_Rejected_Body);
    public const string Order_Unconfirmed_Title = nameof(Order_Unconfirmed_Title);
    public const string Order_Unconfirmed_Body = nameof(Order_Unconfirmed_Body);
    public const string Order_Unconfirmed_Detail = nameof(Order_Unconfirmed_Detail);
    public const string Order_DelayLeft = nameof(Order_DelayLeft);
    public const string Order_MoveFailed_Title = nameof(Order_MoveFailed_Title);
    public const string Order_MoveFailed_Body = nameof(Order_MoveFailed_Body);
    public const string Order_NotMoved_Title = nameof(Order_NotMoved_Title);
    public const string Order_NotMoved_Body = nameof(Order_NotMoved_Body);
    public const string Order_NoLadder_Title = nameof(Order_NoLadder_Title);
    public const string Order_NoLadder_Body = nameof(Order_NoLadder_Body);
    public const string Order_NoOutcome_Title = nameof(Order_NoOutcome_Title);
    public const string Order_NoOutcome_Body = nameof(Order_NoOutcome_Body);
    public const string Order_BadTicket_Title = nameof(Order_BadTicket_Title);
    /// <summary>
    /// Only KeyUnreadable has both _Title and _Body here. LoginFailed has just a _Title, while
    /// SessionClosed and CheckConnection have just a _Body.
    /// </summary>
    public const string Connect_KeyUnreadable_Title = nameof(Connect_KeyUnreadable_Title);
    public const string Connect_KeyUnreadable_Body = nameof(Connect_KeyUnreadable_Body);
    public const string Connect_LoginFailed_Title = nameof(Connect_LoginFailed_Title);
    public const string Connect_SessionClosed_Body = nameof(Connect_SessionClosed_Body);
    public const string Connect_CheckConnection_Body = nameof(Connect_CheckConnection_Body);
    public const string Connect_PasteKey = nameof(Connect_PasteKey);
    public const string Connect_KeyLength = nameof(Connect_KeyLength);
    public const string Connect_CheckingUpdates = nameof(Connect_CheckingUpdates);
    /// <summary>
    /// Main_MarketGone is declared here, but Main_MarketGone_Title sits further down. Declaration
    /// order has no effect on either string.
    /// </summary>
    public const string Main_Close_Title = nameof(Main_Close_Title);
    public const string Main_Close_Body = nameof(Main_Close_Body);
    public const string Main_Crash_Title = nameof(Main_Crash_Title);
    public const string Main_Crash_Body = nameof(Main_Crash_Body);
    public const string Main_NoMarketsView = nameof(Main_NoMarketsView);
    public const string Main_MarketGone = nameof(Main_MarketGone);
    public const string Terms_LoadFailed_Title = nameof(Terms_LoadFailed_Title);
    public const string Terms_LoadFailed_Body = nameof(Terms_LoadFailed_Body);
    /// <summary>
    /// Current, Unsupported, Downloading and Starting are plain keys. InstallFailed comes as a
    /// _Title and _Body pair.
    /// </summary>
    public const string Update_Current = nameof(Update_Current);
    public const string Update_Unsupported = nameof(Update_Unsupported);
    public const string Update_Downloading = nameof(Update_Downloading);
    public const string Update_Starting = nameof(Update_Starting);
    public const string Update_InstallFailed_Title = nameof(Update_InstallFailed_Title);
    public const string Update_InstallFailed_Body = nameof(Update_InstallFailed_Body);
    public const string Diagnostics_ReportFailed = nameof(Diagnostics_ReportFailed);
    /// <summary>
    /// Telemetry and TelemetryMine each have a _Hint, following the label-plus-hint pattern used
    /// under Settings_ and Ladder_.
    /// </summary>
    public const string Diagnostics_Telemetry = nameof(Diagnostics_Telemetry);
    public const string Diagnostics_Telemetry_Hint = nameof(Diagnostics_Telemetry_Hint);
    public const string Diagnostics_TelemetryMine = nameof(Diagnostics_TelemetryMine);
    public const string Diagnostics_TelemetryMine_Hint = nameof(Diagnostics_TelemetryMine_Hint);
    public const string Ladder_StakeHint = nameof(Ladder_StakeHint);
    /// <summary>
    /// Update_Disabled is paired with Update_Disabled_Body, but the key itself has no _Title
    /// suffix.
    /// </summary>
    public const string Update_Required = nameof(Update_Required);
    public const string Update_Available = nameof(Update_Available);
    public const string Update_Disabled = nameof(Update_Disabled);
    public const string Update_Disabled_Body = nameof(Update_Disabled_Body);
    public const string Update_Close = nameof(Update_Close);
    public const string Main_MarketGone_Title = nameof(Main_MarketGone_Title);
    /// <summary>
    /// Cloud_Cancel and Cloud_Retry are distinct from the Common_ and License_ keys of the same
    /// words. The Review_ keys include both Scope and ScopeValue.
    /// </summary>
    public const string Cloud_Title = nameof(Cloud_Title);
    public const string Cloud_Unavailable = nameof(Cloud_Unavailable);
    public const string Cloud_EnterCode_Hint = nameof(Cloud_EnterCode_Hint);
    public const string Cloud_Continue = nameof(Cloud_Continue);
    public const string Cloud_Review_Title = nameof(Cloud_Review_Title);
    public const string Cloud_Review_Hint = nameof(Cloud_Review_Hint);
    public const string Cloud_Review_Wallet = nameof(Cloud_Review_Wallet);
    public const string Cloud_Review_Key = nameof(Cloud_Review_Key);
    public const string Cloud_Review_Scope = nameof(Cloud_Review_Scope);
    public const string Cloud_Review_ScopeValue = nameof(Cloud_Review_ScopeValue);
    public const string Cloud_Review_Until = nameof(Cloud_Review_Until);
    public const string Cloud_Review_Revoke = nameof(Cloud_Review_Revoke);
    public const string Cloud_Approve = nameof(Cloud_Approve);
    public const string Cloud_Cancel = nameof(Cloud_Cancel);
    public const string Cloud_Waiting = nameof(Cloud_Waiting);
    public const string Cloud_Connected = nameof(Cloud_Connected);
    public const string Cloud_Revoke = nameof(Cloud_Revoke);
    public const string Cloud_ConnectAgain = nameof(Cloud_ConnectAgain);
    public const string Cloud_Failed = nameof(Cloud_Failed);
    public const string Cloud_WrongWallet = nameof(Cloud_WrongWallet);
    public const string Cloud_StillWaiting = nameof(Cloud_StillWaiting);
    public const string Cloud_Checking = nameof(Cloud_Checking);
    public const string Cloud_Offline_Title = nameof(Cloud_Offline_Title);
    public const string Cloud_Offline_Hint = nameof(Cloud_Offline_Hint);
    public const string Cloud_Retry = nameof(Cloud_Retry);
    public const string Cloud_Revoked = nameof(Cloud_Revoked);
    /// <summary>
    /// The stream keys are Cloud_Stream_Hint, with an underscore, plus StreamOn, StreamOff and
    /// StreamActive, which have none.
    /// </summary>
    public const string Cloud_Stream_Hint = nameof(Cloud_Stream_Hint);
    public const string Cloud_StreamOn = nameof(Cloud_StreamOn);
    public const string Cloud_StreamOff = nameof(Cloud_StreamOff);
    /// <summary>
    /// A key added anywhere in the class works the same way: its identifier becomes its string. Any
    /// resource entry meant for it has to carry that exact name.
    /// </summary>
    public const string Cloud_StreamActive = nameof(Cloud_StreamActive);
}
