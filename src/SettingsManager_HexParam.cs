/*
 * Holds a setting shown in hexadecimal and read from text as a single byte. Range and default come
 * from the subclass through MinimumValue, MaximumValue and DefaultValue; the ParamValue setter
 * enforces that range, whereas ParseValue does not. ParseValue strips the matched parsing string
 * and one unit from the reported line, trims it, and converts the rest from base 16, falling back
 * to an "N/A" check. Each path that stores a value marks the setting detected; the constructor
 * loads DefaultValue with both flags false.
 */
namespace CylaVan
{
    public abstract class SettingsManager_HexParam : SettingsManager_BaseParam
    {
        private bool paramValid = false;

        private bool paramDetected = false;

        private decimal paramValue;

        public override bool IsHex
        {
            get
            {
                return true; 
            }
        }

        public override decimal IncrementValue
        {
            get
            {
                return 1;
            } 
        }

        public override int DecimalPlaces
        {
            get
            {
                return 0;
            }
        }

        public override bool ParamValid
        {
            get
            {
                return this.paramValid;
            }
        }

        public override bool ParamDetected
        {
            get
            {
                return this.paramDetected;
            }
        }

        public decimal ParamValue
        {
            get
            {
                return this.paramValue;
            }
            set
            {
                // Inclusive range check: with Minimum 0 and Maximum 0x7F, 0x7F is stored and 0x80
                // is ignored without changing value or flags.
                if ((value >= this.MinimumValue) && (value <= this.MaximumValue))
                {
                    this.paramValue = value;
                    this.paramValid = true;
                    this.paramDetected = true;
                }
            }
        }

        public override string Command(decimal AValue)
        {
            return (string.Empty);
        }
        public override string Command(string AValue)
        {
            return (string.Empty);
        }
        public override string Command(bool AValue)
        {
            return (string.Empty);
        }

        public override string[] ParsingStrings
        {
            get 
            { 
                return (null); 
            }
        }

        public override string[] ParsingUnits
        {
            get 
            { 
                return (null); 
            }
        }

        public override void ParseValue(string AString)
        {
            try
            {
                if ((AString != null) && (AString.Length > 0) && (this.ParsingStrings != null))
                {
                    for (int i = 0; i < this.ParsingStrings.Length; i++)
                    {
                        if ((this.ParsingStrings[i] != null) && (this.ParsingStrings[i].Length > 0))
                        {
                            if (AString.Contains(this.ParsingStrings[i]))
                            {
                                // Removes every occurrence of the parsing string, not only the
                                // first. Since there is no break after a match, the shortened text
                                // is what later parsing strings in this loop are checked against.
                                AString = AString.Replace(this.ParsingStrings[i], "");
                                if (this.ParsingUnits != null)
                                {
                                    for (int j = 0; j < this.ParsingUnits.Length; j++)
                                    {
                                        // Each unit must be non-null; a null entry throws here and
                                        // the outer catch ends parsing before any state has
                                        // changed.
                                        if (this.ParsingUnits[j].Length > 0)
                                        {
                                            // Only the first unit found is removed. For example,
                                            // "Gain: 0C dB" with ParsingStrings {"Gain:"} and
                                            // units {"dB"} leaves " 0C ", which trims to "0C" and
                                            // converts to 12.
                                            if (AString.Contains(this.ParsingUnits[j]))
                                            {
                                                AString = AString.Replace(this.ParsingUnits[j], "");
                                                break;
                                            }
                                        }
                                    }
                                }
                                AString = AString.Trim();
                                // Text that is empty after stripping leaves value and flags
                                // untouched.
                                if (AString.Length > 0)
                                {
                                    this.paramValid = false;
                                    this.paramDetected = false;
                                    try
                                    {
                                        // Base-16 conversion: "1A" gives 26, and "0x1A" is also
                                        // accepted. Text above "FF" or text that is not hex throws
                                        // and is swallowed here: the old value stays, no longer
                                        // valid or detected. The result is not checked against
                                        // Minimum/Maximum.
                                        System.Byte am = System.Convert.ToByte(AString, 16);
                                        this.paramValue = am;
                                        this.paramValid = true;
                                        this.paramDetected = true;
                                    }
                                    catch
                                    {
                                    }
                                    // "N/A" is checked only when the text was not hex. It keeps
                                    // DefaultValue and marks the setting reported but invalid.
                                    if (this.paramDetected == false)
                                    {
                                        // This is an exact match after trimming, unlike the
                                        // substring test used by the choice and toggle settings.
                                        if (AString.Equals("N/A"))
                                        {
                                            this.paramValue = this.DefaultValue;
                                            this.paramValid = false;
                                            this.paramDetected = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public SettingsManager_HexParam()
        {
            // Loads the subclass DefaultValue through a virtual call during construction, before
            // the subclass constructor body runs; flags stay false until a value is set or parsed.
            this.paramValue = this.DefaultValue;
        }
    }
}
