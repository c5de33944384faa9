/*
 * Wraps several analytics back ends behind static helpers. GALogEvent sends
 * category/action/label/value events to GoogleAnalyticsV4.instance, and design, resource,
 * progression and business events go to GameAnalyticsSDK.GameAnalytics. Every LogEvent overload
 * also calls the FALogEvent overload that matches its arguments. The LogEvent overloads are the
 * common path: ClickButton, the one-argument PostScore and UnlockAchievement turn their arguments
 * into a name, key and value and pass them on. Earn, Spend, Share and the two-argument PostScore
 * call each back end directly with their own argument layout. The class keeps no state of its own.
 */
using System;
using UnityEngine;

public class EzAnalytics
{
    public sealed class Parameter
    {
        public Parameter(string parameterName, string parameterValue)
        {
        }

        public Parameter(string parameterName, long parameterValue)
        {
        }

        public Parameter(string parameterName, double parameterValue)
        {
        }
    }

    /// <summary>
    /// Event names in snake_case, returned as fixed strings on every read; the ones used below are
    /// passed as the event name to FALogEvent or LogEvent.
    /// </summary>
    private static string EventAddPaymentInfo { get { return "add_payment_info"; } }
    private static string EventAddToCart { get { return "add_to_cart"; } }
    private static string EventAddToWishlist { get { return "add_to_wishlist"; } }
    private static string EventAppOpen { get { return "app_open"; } }
    private static string EventBeginCheckout { get { return "begin_checkout"; } }
    private static string EventCampaignDetails { get { return "campaign_details"; } }
    private static string EventCheckoutProgress { get { return "checkout_progress"; } }
    private static string EventEarnVirtualCurrency { get { return "earn_virtual_currency"; } }
    private static string EventEcommercePurchase { get { return "earn_virtual_currency"; } }
    private static string EventGenerateLead { get { return "generate_lead"; } }
    private static string EventJoinGroup { get { return "join_group"; } }
    private static string EventLevelEnd { get { return "level_end"; } }
    private static string EventLevelStart { get { return "level_start"; } }
    private static string EventLevelUp { get { return "level_up"; } }
    private static string EventLogin { get { return "login"; } }
    private static string EventPostScore { get { return "post_score"; } }
    private static string EventPresentOffer { get { return "present_offer"; } }
    private static string EventPurchaseRefund { get { return "purchase_refund"; } }
    private static string EventRemoveFromCart { get { return "remove_from_cart"; } }
    private static string EventSearch { get { return "search"; } }
    private static string EventSelectContent { get { return "select_content"; } }
    private static string EventSetCheckoutOption { get { return "set_checkout_option"; } }
    private static string EventShare { get { return "share"; } }
    private static string EventSignUp { get { return "sign_up"; } }
    private static string EventSpendVirtualCurrency { get { return "spend_virtual_currency"; } }
    private static string EventTutorialBegin { get { return "tutorial_begin"; } }
    private static string EventTutorialComplete { get { return "tutorial_complete"; } }
    private static string EventUnlockAchievement { get { return "unlock_achievement"; } }
    private static string EventViewItem { get { return "view_item"; } }
    private static string EventViewItemList { get { return "view_item_list"; } }
    private static string EventViewSearchResults { get { return "view_search_results"; } }

    /// <summary>
    /// Parameter keys paired with values in the calls below, e.g. ParameterScore with the score in
    /// PostScore.
    /// </summary>
    private static string ParameterAchievementId { get { return "achievement_id"; } }
    private static string ParameterAdNetworkClickID { get { return "aclid"; } }
    private static string ParameterAffiliation { get { return "affiliation"; } }
    private static string ParameterCP1 { get { return "cp1"; } }
    private static string ParameterCampaign { get { return "campaign"; } }
    private static string ParameterCharacter { get { return "character"; } }
    private static string ParameterCheckoutOption { get { return "checkout_option"; } }
    private static string ParameterCheckoutStep { get { return "checkout_step"; } }
    private static string ParameterContent { get { return "content"; } }
    private static string ParameterContentType { get { return "content_type"; } }
    private static string ParameterCoupon { get { return "coupon"; } }
    private static string ParameterCreativeName { get { return "creative_name"; } }
    private static string ParameterCreativeSlot { get { return "creative_slot"; } }
    private static string ParameterCurrency { get { return "currency"; } }
    private static string ParameterDestination { get { return "destination"; } }
    private static string ParameterEndDate { get { return "end_date"; } }
    private static string ParameterFlightNumber { get { return "flight_number"; } }
    private static string ParameterGroupId { get { return "group_id"; } }
    private static string ParameterIndex { get { return "index"; } }
    private static string ParameterItemBrand { get { return "item_brand"; } }
    private static string ParameterItemCategory { get { return "item_category"; } }
    private static string ParameterItemId { get { return "item_id"; } }
    private static string ParameterItemList { get { return "item_list"; } }
    private static string ParameterItemLocationId { get { return "item_location_id"; } }
    private static string ParameterItemName { get { return "item_name"; } }
    private static string ParameterItemVariant { get { return "item_variant"; } }
    private static string ParameterLevel { get { return "level"; } }
    private static string ParameterLevelName { get { return "level_name"; } }
    private static string ParameterLocation { get { return "location"; } }
    private static string ParameterMedium { get { return "medium"; } }
    private static string ParameterNumberOfNights { get { return "number_of_nights"; } }
    private static string ParameterNumberOfPassengers { get { return "number_of_passengers"; } }
    private static string ParameterNumberOfRooms { get { return "number_of_rooms"; } }
    private static string ParameterOrigin { get { return "origin"; } }
    private static string ParameterPrice { get { return "price"; } }
    private static string ParameterQuantity { get { return "quantity"; } }
    private static string ParameterScore { get { return "score"; } }
    private static string ParameterSearchTerm { get { return "search_term"; } }
    private static string ParameterShipping { get { return "shipping"; } }
    private static string ParameterSignUpMethod { get { return "sign_up_method"; } }
    private static string ParameterSource { get { return "source"; } }
    private static string ParameterStartDate { get { return "start_date"; } }
    private static string ParameterSuccess { get { return "success"; } }
    private static string ParameterTax { get { return "tax"; } }
    private static string ParameterTerm { get { return "term"; } }
    private static string ParameterTransactionId { get { return "transaction_id"; } }
    private static string ParameterTravelClass { get { return "travel_class"; } }
    private static string ParameterValue { get { return "value"; } }
    private static string ParameterVirtualCurrencyName { get { return "virtual_currency_name"; } }

    private static string UserPropertySignUpMethod { get { return "sign_up_method"; } }

    /// <summary>
    /// Maps straight to GoogleAnalyticsV4's category, action, label and value; callers that omit
    /// the trailing arguments send empty strings and a value of 0.
    /// </summary>
    public static void GALogEvent(string category, string action = "", string label = "", long value = 0)
    {
        GoogleAnalyticsV4.instance.LogEvent(category, action, label, value);
    }

    public static void FALogEvent(string name, params Parameter[] parameters)
    {
    }

    public static void FALogEvent(string name, string key, string value) { }

    public static void FALogEvent(string name, string key, int value) { }

    public static void FALogEvent(string name, string key, float value) { }

    /// <summary>
    /// Each screen is reported twice: as a GoogleAnalyticsV4 screen view and as a GameAnalytics
    /// design event whose id is "Scene : " plus the name, e.g. "Scene : Menu".
    /// </summary>
    public static void LogScreen(string name)
    {
        GoogleAnalyticsV4.instance.LogScreen(name);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Scene : " + name);
    }

    /// <summary>
    /// Unlike the keyed overloads below, the bare form sends no GameAnalytics design event;
    /// GoogleAnalytics receives the name as category, with an empty action and label.
    /// </summary>
    public static void LogEvent(string name)
    {
        FALogEvent(name);
        GALogEvent(name);
    }

    /// <summary>
    /// FALogEvent gets the fixed value "trigger" for the key, and GoogleAnalytics gets name as
    /// category and key as action. The design event id is "name:key", e.g. "Shop:Open".
    /// </summary>
    public static void LogEvent(string name, string key)
    {
        FALogEvent(name, key, "trigger");
        GALogEvent(name, key);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name + ":" + key);
    }

    /// <summary>
    /// Each back end gets the three parts in its own form: category/action/label for GALogEvent and
    /// a colon-joined design id. For example, ("Menu", "Play", "Click") gives "Menu:Play:Click".
    /// </summary>
    public static void LogEvent(string name, string key, string value)
    {
        FALogEvent(name, key, value);
        GALogEvent(name, key, value);
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name + ":" + key + ":" + value);
    }

    /// <summary>
    /// GoogleAnalytics receives the int as the label text, while its numeric value stays 0. The
    /// design id is built by concatenation, e.g. ("Level", "Score", 120) gives "Level:Score:120".
    /// </summary>
    public static void LogEvent(string name, string key, int value)
    {
        FALogEvent(name, key, value);
        GALogEvent(name, key, value.ToString());
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name + ":" + key + ":" + value);
    }

    /// <summary>
    /// Both value.ToString() and the concatenation format the float with the current culture. On a
    /// device whose decimal separator is a comma, 1.5 appears as "1,5" in the label and the design
    /// id.
    /// </summary>
    public static void LogEvent(string name, string key, float value)
    {
        FALogEvent(name, key, value);
        GALogEvent(name, key, value.ToString());
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent(name + ":" + key + ":" + value);
    }

    /// <summary>
    /// Reports the screen under SceneManager.instance.currentScene, read at the moment of the call.
    /// </summary>
    public static void LogScene()
    {
        LogScreen(SceneManager.instance.currentScene);
    }

    public static void LogPanel(string name)
    {
        LogScreen(name);
    }

    // Button ---------------------------------
    public static void ClickButton(string button)
    {
        // The current scene name becomes the event name and the button becomes the key, with value
        // "Click". Button "Play" in scene "Menu" yields design event "Menu:Play:Click".
        LogEvent(SceneManager.instance.currentScene, button, "Click");
    }

    public static void ClickButton(string button, string where)
    {
        // Same layout, with the caller-supplied where in place of the current scene name.
        LogEvent(where, button, "Click");
    }
    // ------------------------------- Button

    // Score ---------------------------------

    public static void PostScore(int score)
    {
        // Goes through LogEvent, so a score of 500 gives design event "post_score:score:500" and
        // GoogleAnalytics label "500".
        LogEvent(EventPostScore, ParameterScore, score);
    }

    /// <summary>
    /// Skips LogEvent, so no GameAnalytics design event is sent. GoogleAnalytics gets category
    /// "Score", the level as action and the score as label; level 3 with score 500 gives ("Score",
    /// "3", "500").
    /// </summary>
    public static void PostScore(int score, int level)
    {
        FALogEvent(EventPostScore, new Parameter(ParameterScore, score), new Parameter(ParameterLevel, level));
        GALogEvent("Score", level.ToString(), score.ToString());
    }

    // ------------------------------- Score

    public static void UnlockAchievement(string id)
    {
        // The design event id is "unlock_achievement:achievement_id:" followed by the id.
        LogEvent(EventUnlockAchievement, ParameterAchievementId, id);
    }

    /// <summary>
    /// Logged through FALogEvent and GoogleAnalytics; this method makes no GameAnalytics call.
    /// </summary>
    public static void Share(string type, string item)
    {
        FALogEvent(EventShare,
                new Parameter(ParameterContentType, type),
                new Parameter(ParameterItemId, item));
        GALogEvent("Share", type, item);
    }

    /// <summary>
    /// Records a gain of a virtual currency. GoogleAnalytics gets category "Earn", the currency
    /// name as action, the reason as label and the count widened to long as value. GameAnalytics
    /// records a Source resource flow with the reason as item type and an empty item id.
    /// </summary>
    public static void Earn(string name, int count, string reason)
    {
        FALogEvent(EventEarnVirtualCurrency, new Parameter(ParameterVirtualCurrencyName, name), new Parameter(ParameterValue, count), new Parameter("Reason", reason));
        GALogEvent("Earn", name, reason, System.Convert.ToInt64(count));
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, name, count, reason, string.Empty);

    }

    /// <summary>
    /// Mirror of Earn for spending: the item takes the reason's place in the label and as the
    /// GameAnalytics item type, and the flow type is Sink.
    /// </summary>
    public static void Spend(string name, int count, string item)
    {
        FALogEvent(EventSpendVirtualCurrency, new Parameter(ParameterItemName, item), new Parameter(ParameterVirtualCurrencyName, name), new Parameter(ParameterValue, count));
        GALogEvent("Spend", name, item, System.Convert.ToInt64(count));
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, name, count, item, string.Empty);
    }

    /// <summary>
    /// Double form of Earn; the conversions below fit the count to each back end's numeric type.
    /// </summary>
    public static void Earn(string name, double count, string reason)
    {
        FALogEvent(EventEarnVirtualCurrency, new Parameter(ParameterVirtualCurrencyName, name), new Parameter(ParameterValue, count), new Parameter("Reason", reason));
        // Convert.ToInt64 rounds to the nearest whole number with halves going to even, so 2.5
        // sends 2 and 3.5 sends 4. Counts at or above long.MaxValue are clamped to long.MaxValue
        // instead of reaching Convert, which would throw OverflowException.
        GALogEvent("Earn", name, reason, count < long.MaxValue ? System.Convert.ToInt64(count) : long.MaxValue);
        // GameAnalytics takes a float, which holds about seven significant digits, so large counts
        // lose precision: 123456789 becomes 123456792.
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, name, System.Convert.ToSingle(count), reason, string.Empty);

    }

    public static void Spend(string name, double count, string item)
    {
        FALogEvent(EventSpendVirtualCurrency, new Parameter(ParameterItemName, item), new Parameter(ParameterVirtualCurrencyName, name), new Parameter(ParameterValue, count));
        // Same rounding and clamping as in the double Earn.
        GALogEvent("Spend", name, item, count < long.MaxValue ? System.Convert.ToInt64(count) : long.MaxValue);
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, name, System.Convert.ToSingle(count), item, string.Empty);
    }

    /// <summary>
    /// These pairs pass one, two or three progression names and a score (0 when omitted) to
    /// GameAnalytics with Start or Complete status.
    /// </summary>
    public static void ProgressionEventStart(string name1, int score = 0)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, name1, score);
    }

    public static void ProgressionEventComplete(string name1, int score = 0)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, name1, score);
    }

    public static void ProgressionEventStart(string name1, string name2, int score = 0)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, name1, name2, score);
    }

    public static void ProgressionEventComplete(string name1, string name2, int score = 0)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, name1, name2, score);
    }

    public static void ProgressionEventStart(string name1, string name2, string name3, int score = 0)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, name1, name2, name3, score);
    }

    public static void ProgressionEventComplete(string name1, string name2, string name3, int score = 0)
    {
        GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, name1, name2, name3, score);
    }

    /// <summary>
    /// Sends a GameAnalytics Google Play business event with the receipt and signature. The amount
    /// passes through as an int, and signature defaults to an empty string.
    /// </summary>
    public static void BusinessEvent(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature = "")
    {
        GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay(currency, amount, itemType, itemId, cartType, receipt, signature);
    }
}
