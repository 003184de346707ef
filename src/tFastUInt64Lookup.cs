using System.Collections.Generic;

namespace CylaVan
{
    /// <summary>
    /// Set of tag IDs for the duplicate and lookup checks.
    /// </summary>
    public class tFastUInt64Lookup
    {
        private readonly HashSet<ulong> Values = new HashSet<ulong>();

        /// <summary>
        /// Returns true if AValue was already in the set; with F_Add it is recorded as well.
        /// </summary>
        public bool LookupValue(ulong AValue, bool F_Add)
        {
            if (F_Add)
            {
                return !Values.Add(AValue);
            }
            return Values.Contains(AValue);
        }

        public void ResetLookup()
        {
            Values.Clear();
        }
    }
}
