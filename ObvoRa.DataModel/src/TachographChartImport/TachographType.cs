/*
 * Lists the two tachograph kinds, analog and digital, each labelled through a localized
 * description resource key.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.TachographChartImport
{
    public enum TachographType
    {
        [LocalizedDescription("TachographTypeAnalog", typeof(Resources))] Analog,
        [LocalizedDescription("TachographTypeDigital", typeof(Resources))] Digital
    }
}
