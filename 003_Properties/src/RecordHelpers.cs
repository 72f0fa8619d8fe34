/*
 * Orders MixedRecord values by subtracting their ToDbValue results, so a negative, zero or
 * positive difference gives the sort order. The argument is cast without a check.
 */
using System;

public static partial class RecordHelpers
{
    public partial struct MixedRecord : IComparable
    {
        private int intValue;
        private string text;
        private decimal amount;
        private short shortValue;
        private double doubleValue;
        private bool flag;

        public int CompareTo(object other)
        {
            return this.ToDbValue() - ((MixedRecord)other).ToDbValue();
        }
    }
}
