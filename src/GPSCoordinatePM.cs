/*
 * Holds one timestamped GPS reading as plain get/set properties with no validation. Latitude,
 * longitude and time are nullable, so a reading can lack any of them, while Id and ParameterId
 * default to zero.
 */
using System;
namespace DatabindingSL4
{
    public class GPSCoordinatePM
    {
        private int _id;
        /// <summary>
        /// A null here means no latitude is known. Lon and TimeStamp follow the same rule.
        /// </summary>
        private double? _lat;
        private double? _lon;
        private int _parameterId;
        private DateTime? _timestamp;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public double? Lat
        {
            get { return _lat; }
            set { _lat = value; }
        }

        public double? Lon
        {
            get { return _lon; }
            set { _lon = value; }
        }

        public int ParameterId
        {
            get { return _parameterId; }
            set { _parameterId = value; }
        }

        public DateTime? TimeStamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

    }
}
