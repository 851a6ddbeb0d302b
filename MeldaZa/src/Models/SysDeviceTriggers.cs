/*
 * Describes one row of a device trigger table: an action and its type for a VIP number, up to five
 * parameters, a status, and result fields for date, time, user, machine, code and message.
 */
using System;

namespace MeldaZa.Models
{
    /// <summary>
    /// Refers to NFF Dorrezo Home devices - triggers table
    /// </summary>
    public class SysDeviceTriggers : ICloneable
    {
        /// <summary>
        /// MemberwiseClone gives a shallow copy; as every property is an int or a string, setting a
        /// property on the copy leaves the source unchanged.
        /// </summary>
        public object Clone() => MemberwiseClone();

        public int RECID { get; set; }

        public string CO { get; set; }

        public string BRANCH { get; set; }

        public string ACTION { get; set; }

        public string ACTION_TYPE { get; set; }

        public int VIPNO { get; set; }

        public string TITLE { get; set; }

        public string DESCRIPTION { get; set; }

        public string PARAM1 { get; set; }

        public string PARAM2 { get; set; }

        public string PARAM3 { get; set; }

        public string PARAM4 { get; set; }

        public string PARAM5 { get; set; }

        public string STATUS { get; set; }

        /// <summary>
        /// Result date and time are plain strings, so nothing here parses or checks them.
        /// </summary>
        public string RES_DATE { get; set; }

        public string RES_TIME { get; set; }

        public string RES_USER { get; set; }

        public string RES_MACID { get; set; }

        public string RES_CODE { get; set; }

        public string RES_MSG { get; set; }
    }
}
