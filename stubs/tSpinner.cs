// Stand-in for HIDCommandsTest.tSpinner (a helper of another project): a text spinner | / - \ for status lines.
using System;

namespace HIDCommandsTest
{
    public class tSpinner
    {
        private const string Chars = "|/-\\";
        private static readonly TimeSpan Step = TimeSpan.FromMilliseconds(250);

        private int F_Index = -1;
        private DateTime F_LastStep = DateTime.MinValue;

        // True when the spinner moved on to a new character since the last call.
        public bool DoGetSpinnerChar(out string AChar)
        {
            bool F_Stepped = DateTime.Now - F_LastStep >= Step;
            if (F_Stepped)
            {
                F_Index = (F_Index + 1) % Chars.Length;
                F_LastStep = DateTime.Now;
            }
            AChar = Chars[F_Index].ToString();
            return F_Stepped;
        }
    }
}
