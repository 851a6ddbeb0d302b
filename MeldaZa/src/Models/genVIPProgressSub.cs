/*
 * Holds one sub-entry naming a CODE and SUBCODE for a CO, with its description and level.
 */
namespace MeldaZa.Models
{
    public class genVIPProgressSub
    {
        // Table attributes
        public int RECID { get; set; }

        public string CODE { get; set; }

        public string SUBCODE { get; set; }

        public string CO { get; set; }

        public string DESCRIPTION { get; set; }

        public int LEVEL { get; set; }
    }
}
