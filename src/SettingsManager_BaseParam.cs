/*
 * Abstract contract for one device setting. It covers the display title, numeric range and step,
 * hex or decimal display, and the valid and detected flags. It also declares command text builders
 * for three value kinds and ParseValue, which reads the setting from reported text using
 * ParsingStrings and ParsingUnits.
 */
namespace CylaVan
{
    public abstract class SettingsManager_BaseParam
    {
        public abstract string Title { get; }

        public abstract bool IsHex { get; }

        public abstract decimal MinimumValue { get; }

        public abstract decimal MaximumValue { get; }

        public abstract decimal DefaultValue { get; }

        public abstract decimal IncrementValue { get; }

        public abstract int DecimalPlaces { get; }

        public abstract bool ParamValid { get; }

        public abstract bool ParamDetected { get; }

        public abstract string Command(decimal AValue);

        public abstract string Command(string AValue);

        public abstract string Command(bool AValue);

        public abstract string[] ParsingStrings { get; }

        public abstract string[] ParsingUnits { get; }

        public abstract void ParseValue(string AString);
    }
}
