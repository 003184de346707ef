/*
 * Holds a setting picked from a fixed list, storing its position in Values as a decimal index.
 * ParseValue finds the setting by a parsing string, then takes the first Values entry whose text
 * appears in the same line. ParamValueStr turns the index back into text. The setter and
 * ParseValue set the valid and detected flags; the constructor only loads DefaultValue.
 */
namespace CylaVan
{
    public abstract class SettingsManager_ChoiceParam : SettingsManager_BaseParam
    {
        private bool paramValid = false;

        private bool paramDetected = false;

        private decimal paramValue;

        /// <summary>
        /// Display texts in index order, so position j is the value stored for text j. It must be
        /// non-null for the ParamValue setter and for ParamValueStr.
        /// </summary>
        public abstract string[] Values { get; }

        public override bool IsHex
        {
            get
            {
                return false;
            }
        }

        public override decimal MinimumValue
        {
            get 
            {
                return 0;
            }
        }

        public override decimal MaximumValue
        {
            get 
            {
                return 1;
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
                // Only indices from 0 to Values.Length - 1 are kept; anything else is dropped
                // silently, leaving value and flags as they were. A fraction such as 1.5 passes
                // when Values has three entries and is later truncated to index 1 by
                // ParamValueStr.
                if ((value >= 0) && (value < this.Values.Length))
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
                                // Flags are cleared as soon as a parsing string matches. A line
                                // that names this setting but holds no known value therefore
                                // leaves it undetected and invalid even if it was valid before,
                                // while the stored index stays.
                                this.paramValid = false;
                                this.paramDetected = false;
                                if ((this.Values != null) && (this.Values.Length > 0))
                                {
                                    for (int j = 0; j < this.Values.Length; j++)
                                    {
                                        if ((this.Values[j] != null) && (this.Values[j].Length > 0))
                                        {
                                            // This is a substring match over the whole line, so
                                            // order matters: with Values {"Low", "Lowest"} the
                                            // text "Lowest" matches "Low" first and yields index
                                            // 0.
                                            if (AString.Contains(this.Values[j]))
                                            {
                                                this.paramValue = j;
                                                this.paramValid = true;
                                                this.paramDetected = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (paramDetected == false)
                                {
                                    // Reached only when no entry of Values matched; the setting
                                    // then counts as reported but carries DefaultValue and is
                                    // invalid.
                                    if (AString.Contains("N/A"))
                                    {
                                        this.paramValue = this.DefaultValue;
                                        this.paramValid = false;
                                        this.paramDetected = true;
                                    }
                                }
                                // Stops at the first parsing string that gives a result; otherwise
                                // later parsing strings are tried against the same line.
                                if (this.paramDetected == true)
                                {
                                    break;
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

        public string ParamValueStr
        {
            get
            {
                if ((this.ParamValue >= 0) && (this.ParamValue < this.Values.Length))
                {
                    return this.Values[(int)(this.ParamValue)];
                }
                return ("N/A");
            }
        }

        public SettingsManager_ChoiceParam()
        {
            // DefaultValue is read through a virtual call, so the subclass override runs before
            // the subclass constructor body; the default is not range-checked.
            this.paramValue = this.DefaultValue;
        }
    }
}
