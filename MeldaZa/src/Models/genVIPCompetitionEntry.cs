namespace MeldaZa.Models
{
    /// <summary>
    /// Refers to genVIPCompetitionSUB in Genesis Info
    /// </summary>
    public class genVIPCompetitionEntry
    {
        // Table attributes
        public int RECID { get; set; }

        /// <summary>
        /// Links to a competition by its CODE rather than by RECID.
        /// </summary>
        public string COMPETITION_CODE { get; set; }

        public int VIPNO { get; set; }

        public int ENTRYNO { get; set; }

        public int POINTS { get; set; }

        /// <summary>
        /// Date and time are separate strings with no format enforced here.
        /// </summary>
        public string ENTRYDATE { get; set; }

        public string ENTRYTIME { get; set; }
    }
}
