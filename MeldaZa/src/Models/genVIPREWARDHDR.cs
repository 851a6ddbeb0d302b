/*
 * Holds the header of one VIP reward for a company and branch: its code, description, date range,
 * type, source and a progress level.
 */
namespace MeldaZa.Models
{
    public class genVIPREWARDHDR
    {
        public int RECID { get; set; }

        public string CO { get; set; }

        public string BRANCH { get; set; }

        public string VIPRewardCode { get; set; }

        public string DESCRIPTION { get; set; }

        public string FROMDATE { get; set; }

        public string TODATE { get; set; }

        public string VRType { get; set; }

        public string Source { get; set; }

        /// <summary>
        /// The progress level is a string, unlike the int levels in the progress records.
        /// </summary>
        public string VIPProgressLevel { get; set; }
    }
}
