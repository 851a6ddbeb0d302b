namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSTKMASTER (Stock Master)
    /// </summary>
    public class genSTKMASTER
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// CO
        /// </summary>
        public string CO { get; set; }
        /// <summary>
        /// BRANCH
        /// </summary>
        public string BRANCH { get; set; }
        /// <summary>
        /// STOCKCODE
        /// </summary>
        public string STOCKCODE { get; set; }
        /// <summary>
        /// LINKCODE
        /// </summary>
        public string LINKCODE { get; set; }
        /// <summary>
        /// DESCRIPTION1
        /// </summary>
        public string DESCRIPTION1 { get; set; }
        /// <summary>
        /// DESCRIPTION2
        /// </summary>
        public string DESCRIPTION2 { get; set; }
    }
}
