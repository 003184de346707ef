/*
 * The enum members and both arrays line up by position, so casting a member to int indexes them:
 * CS_9600 is 3, giving 9600 and "9600".
 */
using System;

namespace CylaVan
{
    public static class tCommSpeed
    {
        public enum CommSpeed
        {
            CS_1200,
            CS_2400,
            CS_4800,
            CS_9600,
            CS_19200,
            CS_38400,
            CS_57600,
            CS_115200
        }

        public static readonly int[] CommSpeedValue = new int[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        public static readonly string[] CommSpeedStr = Array.ConvertAll(CommSpeedValue, AValue => AValue.ToString());
    }
}
