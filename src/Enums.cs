/*
 * Groups two enumerations with explicit integer values: marker kinds, which choose a marker's
 * visual, and status kinds.
 */
namespace DatabindingSL4
{
    public class Enums
    {
        public Enums()
        {
        }

        /// <summary>
        /// The explicit numbering keeps each kind's integer value fixed.
        /// </summary>
        public enum MarkerType
        {
            Alarm = 0,
            Alert = 1,
            Notice = 2,
            Current = 3,
            Transaction = 4,
            Point = 5
        }


        public enum StatusType
        {
            Alarm = 0,
            Alert = 1,
            Good = 2,
            InActive = 3,
            Refreshing = 4
        }
    }
}
