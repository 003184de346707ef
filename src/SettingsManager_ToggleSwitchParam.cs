/*
 * Holds an on/off setting as a bool, using Values for its texts: entry 0 means false and entry 1
 * means true. ParseValue finds the setting by a parsing string, then the first Values entry found
 * in the line, mapping index 0 to false and any other index to true; ParamValueStr maps back for
 * display. Command(bool) is left abstract here, so every concrete subclass must supply it, while
 * the decimal and string overloads return empty text.
 */
namespace CylaVan
{
    public abstract class SettingsManager_ToggleSwitchParam : SettingsManager_BaseParam
    {
        private bool paramValid = false;

        private bool paramDetected = false;

        private bool paramValue;

        /// <summary>
        /// Must be non-null for ParamValueStr, which needs at least two entries to show anything
        /// other than "N/A".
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

        public override decimal DefaultValue
        {
            get
            {
                return 0;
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

        public bool ParamValue
        {
            get
            {
                return this.paramValue;
            }
            set
            {
                // Any bool is accepted, so setting always marks the value valid and detected.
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
                                // Clearing the flags here means a line naming the setting but
                                // lacking any known value leaves it undetected and invalid, with
                                // the old bool kept.
                                this.paramValid = false;
                                this.paramDetected = false;
                                if ((this.Values != null) && (this.Values.Length > 0))
                                {
                                    for (int j = 0; j < this.Values.Length; j++)
                                    {
                                        if ((this.Values[j] != null) && (this.Values[j].Length > 0))
                                        {
                                            if (AString.Contains(this.Values[j]))
                                            {
                                                // Index 0 gives false and every later index gives
                                                // true: with Values {"Off", "On", "Auto"} the text
                                                // "Auto" parses as true and is then shown as "On" by
                                                // ParamValueStr.
                                                this.paramValue = (j != 0);
                                                this.paramValid = true;
                                                this.paramDetected = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (paramDetected == false)
                                {
                                    // Reached only when no Values entry matched. DefaultValue is
                                    // turned into a bool, so the default of 0 gives false, and the
                                    // setting is marked reported but invalid.
                                    if (AString.Contains("N/A"))
                                    {
                                        this.paramValue = (this.DefaultValue != 0);
                                        this.paramValid = false;
                                        this.paramDetected = true;
                                    }
                                }
                                // The first parsing string that produces a result ends the search;
                                // otherwise the next one is tried on the same line.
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
                // With fewer than two entries there is no text for true, so "N/A" is shown
                // whatever the value.
                if (this.Values.Length < 2)
                {
                    return ("N/A");
                }
                if (this.paramValue == false)
                {
                    return (this.Values[0]);
                }
                return (this.Values[1]);
            }
        }

        public SettingsManager_ToggleSwitchParam()
        {
            // DefaultValue is read through a virtual call, so an override in a subclass takes
            // effect here; 0 maps to false and any other number to true.
            this.paramValue = (this.DefaultValue != 0);
        }
    }
}
