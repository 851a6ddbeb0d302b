/*
 * Holds the header of one VIP competition: its code, title, summary, status, description, date
 * range and points per entry.
 */
namespace MeldaZa.Models
{
    /// <summary>
    /// Refers to genVIPCompetitionHDR in Genesis Info
    /// </summary>
    public class genVIPCompetition
    {
        // Table attributes
        public int RECID { get; set; }

        public string CODE { get; set; }

        public string TITLE { get; set; }

        public string SUMMARY { get; set; }

        public string STATUS { get; set; }

        public string DESCRIPTION { get; set; }

        /// <summary>
        /// FROMDATE and TODATE are plain strings; nothing here parses or orders them.
        /// </summary>
        public string FROMDATE { get; set; }

        public string TODATE { get; set; }

        public int ENTRY_POINTS { get; set; }
    }
}
