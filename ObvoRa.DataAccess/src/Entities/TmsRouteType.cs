/*
 * Route classifications; Undefined is set to 0, and the rest count up from there to HRTRet = 30.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TmsRouteType
    {
        Undefined=0,
        Bilateral,
        Cabotage,
        CrossTrade,
        Transit,
        PolishTransit,
        Import,
        Export,
        CrossTradeBillateral,
        CrossTradeWrong,
        /// <summary>
        /// Empty variants such as CabotageEmpty (10) are separate members, not flags added to a
        /// base route.
        /// </summary>
        CabotageEmpty,
        CrossTradeBillateralEmpty,
        CrossTradeWrongEmpty,
        Empty,
        Domestic,
        CrossTradeLeft,
        CrossTradeRight,
        CrossTradeEU,
        CrossTradeNonEU,
        CrossTradeConflict,
        CrossTradeLeftEmpty,
        CrossTradeRightEmpty,
        BilateralEmpty,
        TripCrossing,
        LoadedHomeInternational,
        EmptyHomeInternational,
        CabotageInternational,
        HRC,
        HRCRet,
        HRT,
        HRTRet,
    }
}
