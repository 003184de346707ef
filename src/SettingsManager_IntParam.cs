/*
 * Holds a whole-number setting whose range and default come from the subclass. ParseValue strips
 * the matched parsing string and one unit from the reported line, trims it and parses the rest as
 * an integer, reading "Disabled" as 0 and "N/A" as an invalid default. The ParamValue setter
 * enforces MinimumValue and MaximumValue, while ParamValueOverride and ParseValue store values
 * without that check. Each path that stores a value marks the setting detected.
 */
namespace CylaVan
{
    public abstract class SettingsManager_IntParam : SettingsManager_BaseParam
    {
        private bool paramValid = false;

        private bool paramDetected = false;

        private decimal paramValue;

        public override bool IsHex
        {
            get
            {
                return false; 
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
                // Bounds are inclusive; an out-of-range value is ignored and leaves value and
                // flags unchanged.
                if ((value >= this.MinimumValue) && (value <= this.MaximumValue))
                {
                    this.paramValue = value;
                    this.paramValid = true;
                    this.paramDetected = true;
                }
            }
        }

        public decimal ParamValueOverride
        {
            get
            {
                return this.paramValue;
            }
            set
            {
                // No range check: this stores any decimal, fractions and out-of-range values
                // included, and marks it valid.
                this.paramValue = value;
                this.paramValid = true;
                this.paramDetected = true;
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
                                // Every occurrence is removed; since the loop has no break, later
                                // parsing strings are tested against this shortened text.
                                AString = AString.Replace(this.ParsingStrings[i], "");
                                if (this.ParsingUnits != null)
                                {
                                    for (int j = 0; j < this.ParsingUnits.Length; j++)
                                    {
                                        // Unit entries must be non-null; a null one throws and the
                                        // outer catch abandons the parse.
                                        if (this.ParsingUnits[j].Length > 0)
                                        {
                                            if (AString.Contains(this.ParsingUnits[j]))
                                            {
                                                // Worked example: "Timeout: 30 ms" with
                                                // ParsingStrings {"Timeout:"} and units {"ms"}
                                                // becomes " 30 " here, then "30" after Trim, and
                                                // parses to 30.
                                                AString = AString.Replace(this.ParsingUnits[j], "");
                                                break;
                                            }
                                        }
                                    }
                                }
                                AString = AString.Trim();
                                if (AString.Length > 0)
                                {
                                    // Flags are not cleared first, so text that neither parses nor
                                    // equals "Disabled" or "N/A" keeps the previous value and
                                    // flags.
                                    try
                                    {
                                        // Int32.Parse uses the current culture and accepts a
                                        // leading sign and surrounding spaces. Text too large for
                                        // Int32, such as "3000000000", throws OverflowException
                                        // and falls to the catch below. The parsed number is not
                                        // checked against MinimumValue or MaximumValue.
                                        int am = System.Int32.Parse(AString);
                                        this.paramValue = am;
                                        this.paramValid = true;
                                        this.paramDetected = true;
                                    }
                                    catch
                                    {
                                        // Reached only when parsing failed; these words are
                                        // matched exactly after trimming.
                                        if (AString.Equals("Disabled"))
                                        {
                                            this.paramValue = 0;
                                            this.paramValid = true;
                                            this.paramDetected = true;
                                        }
                                        else if (AString.Equals("N/A"))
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

        public SettingsManager_IntParam()
        {
            // The virtual DefaultValue is read during construction, before the subclass
            // constructor body runs; flags start false.
            this.paramValue = this.DefaultValue;
        }
    }
}
