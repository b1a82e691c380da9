/*
 * Numeric codes for licensable product features, grouped by range. The 1000s are core modules, the
 * 1100s are options, 1201 to 1226 are import and export integrations, the 1250s are printing and
 * web extras, and the 4000s form the EwiSystem group that mirrors the core modules.
 */
namespace ObvoRa.DataModel.License
{
    public enum ProductFeature
    {
        /// <summary>
        /// Index not in 1000 to 5000
        /// When index >1000 && <=4999 license is valid
        /// </summary>
        Default = 0,

        /// <summary>
        /// Core modules step by ten from ProductMain, and the range rules in the comments above
        /// depend on these numbers, so existing values must keep their numbers.
        /// </summary>
        ProductMain = 1000,
        Import = 1010,
        Violations = 1020,
        Timesheet = 1030,
        Trips = 1040,
        Printing = 1050,
        Administrative = 1060,
        Service = 1070,

        SoftwareUpdate = 1100,
        PerformanceLog = 1101,
        DeactivateActivateDriver = 1110,
        RoundAllTimesheetEventsOption = 1111,
        TimesheetAdditionalBonuses = 1114,
        TimesheetBonusMode = 1115,
        DriverLicenceType = 1116,
        ShowCoveredAmountsOption = 1117,
        TripsGenerators = 1118,
        TripsGroupMode = 1119,
        TripsAutoInvoices = 1120,

        /// <summary>
        /// Integration codes run from 1201 to 1226, one for each external import or export.
        /// </summary>
        R2PayerExport = 1201,
        EnovaExport = 1202,
        MerinsoftExport = 1203,
        OptimaExport = 1204,
        SapExport = 1205,
        NavigatorImportExport = 1206,
        SymfoniaExport = 1207,
        TrimbleImport = 1208,
        TomTomImport = 1209,
        SipsiExport = 1210,
        AustriaExport = 1211,
        NaviFleetImport = 1212,
        MilogExport = 1213,
        HollandExport = 1214,
        TachobankImport = 1215,
        DriversToExternalSystemExport = 1216,
        FreeDaysExport = 1217,
        EnovaFullExport = 1218,
        DriversListExport = 1219,
        PretorExport = 1220,
        ImiExport = 1221,
        TmsImport = 1222,
        WebSupportExport = 1223,
        SapPccXmlExport = 1224,
        OptimaAmountsExport = 1225,
        GratyfikantExport = 1226,

        MultiplePdfGeneration = 1250,
        ManagerPrints = 1251,
        WebSupport = 1252,
        DisabledWebSupport = 1253, //when this option is available tabs are disabled
        FavoriteReports = 1254,

        /// <summary>
        /// 4000 license is valid also for all features with code >=3000 and <=4999 license is valid
        /// </summary>
        EwiSystemMain = 4000,
        /// <summary>
        /// Each EwiSystem code equals its core counterpart plus 3000; for example, EwiSystemTrips
        /// 4040 = Trips 1040 + 3000.
        /// </summary>
        EwiSystemImport = 4010,
        EwiSystemViolations = 4020,
        EwiSystemTimesheet = 4030,
        EwiSystemTrips = 4040,
        EwiSystemPrinting = 4050,
    }
}
