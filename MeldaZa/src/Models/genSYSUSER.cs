namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSYSUSER (System User)
    /// </summary>
    public class genSYSUSER
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// USERCODE
        /// </summary>
        public string USERCODE { get; set; }
        /// <summary>
        /// USERNAME
        /// </summary>
        public string USERNAME { get; set; }
        /// <summary>
        /// STATUS
        /// </summary>
        public string STATUS { get; set; }
        /// <summary>
        /// DEFCO
        /// </summary>
        public string DEFCO { get; set; }
        /// <summary>
        /// DEFBRANCH
        /// </summary>
        public string DEFBRANCH { get; set; }
    }
}
