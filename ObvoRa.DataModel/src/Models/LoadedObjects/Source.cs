/*
 * Names the two origins of loaded data, a file or a card, each with a localized description; File
 * is 0 and the default value.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.LoadedObjects
{
    public enum Source
    {
        [LocalizedDescription(nameof(Resources.SourceFile), typeof(Resources))]
        File,

        [LocalizedDescription(nameof(Resources.SourceCard), typeof(Resources))]
        Card
    }
}
