public static partial class RecordHelpers
{
    public partial struct MixedRecord
    {
        /// <summary>
        /// The record's int value. It is both the value sent to the database for the record and
        /// the key CompareTo orders by.
        /// </summary>
        public int ToDbValue()
        {
            return intValue;
        }
    }
}
