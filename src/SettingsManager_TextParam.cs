/*
 * Holds a free-text setting. ParseValue takes the first parsing string found in the reported line,
 * removes it, trims what is left and stores that text through ParamValue, which sets both flags.
 * The numeric range members are fixed at 0 to 1 with default 0 and are not used by this class.
 * There is no "N/A" handling, so that text is stored literally.
 */
namespace CylaVan
{
    public abstract class SettingsManager_TextParam : SettingsManager_BaseParam
    {
        private bool paramValid = false;

        private bool paramDetected = false;

        /// <summary>
        /// This is a public field, so direct writes skip the null check and flag updates of
        /// ParamValue; it starts as empty text.
        /// </summary>
        public string paramValue = "";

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

        public string ParamValue
        {
            get
            {
                return this.paramValue;
            }
            set
            {
                // Null is ignored; empty text is accepted and marks the setting valid and
                // detected.
                if (value != null)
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
                                // Every occurrence of the parsing string is removed, not only a
                                // prefix: "Name: Lab Name:" with parsing string "Name:" stores
                                // "Lab". A line holding only the parsing string stores empty text
                                // and still counts as valid.
                                this.ParamValue = AString.Replace(this.ParsingStrings[i], "").Trim();
                                this.paramValid = true;
                                this.paramDetected = true;
                                // Stops at the first matching parsing string, so ParsingStrings
                                // order decides which one applies when several appear.
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
