/*
 * Holds one store record for a company and branch: names, status, business and postal address
 * lines, phone, fax, email, website, and branch category and type.
 */
namespace MeldaZa.Models
{
    /// <summary>
    /// Refers to genVIPSTORE in Calravo
    /// </summary>
    public class genVIPSTORE
    {
        public int RECID { get; set; }

        public string CO { get; set; }

        public string CONAME { get; set; }

        public string BRANCH { get; set; }

        public string BRNAME { get; set; }

        public string STATUS { get; set; }

        public string SHORTNAME { get; set; }

        /// <summary>
        /// Business and postal addresses each take four separate line properties, so code that
        /// fills or prints an address handles each line itself.
        /// </summary>
        public string BRBUSADDRESS1 { get; set; }

        public string BRBUSADDRESS2 { get; set; }

        public string BRBUSADDRESS3 { get; set; }

        public string BRBUSADDRESS4 { get; set; }

        public string BRPOSTADDRESS1 { get; set; }

        public string BRPOSTADDRESS2 { get; set; }

        public string BRPOSTADDRESS3 { get; set; }

        public string BRPOSTADDRESS4 { get; set; }

        public string BRTEL { get; set; }

        public string BRFAX { get; set; }

        public string BREMAIL { get; set; }

        /// <summary>
        /// TRADINGBRANCH is a plain string, so whatever value it holds is not checked here.
        /// </summary>
        public string TRADINGBRANCH { get; set; }

        public string BRANCHCATEGORY { get; set; }

        public string BRANCHTYPE { get; set; }

        public string BRWEBSITE { get; set; }
    }
}
