namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENAPPTRIGGER (Application Device Triggers)
    /// </summary>
    public class genAppTrigger
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// APPLICATION ID
        /// </summary>
        public string APPID { get; set; }
        /// <summary>
        /// COMPANY CODE
        /// </summary>
        public string CO { get; set; }
        /// <summary>
        /// USER ID
        /// </summary>
        public string USER { get; set; }
        /// <summary>
        /// DEVICE ID
        /// </summary>
        public string DEVICE_ID { get; set; }
        /// <summary>
        /// ACTION
        /// </summary>
        public string ACTION { get; set; }
        /// <summary>
        /// ACTION TYPE
        /// </summary>
        public string ACTION_TYPE { get; set; }
        /// <summary>
        /// STATUS
        /// </summary>
        public string STATUS { get; set; }
        /// <summary>
        /// DETAILS
        /// </summary>
        public string DETAILS { get; set; }
        /// <summary>
        /// PARAMETER 1
        /// </summary>
        public string PARAM1 { get; set; }
        /// <summary>
        /// PARAMETER 2
        /// </summary>
        public string PARAM2 { get; set; }
        /// <summary>
        /// PARAMETER 3
        /// </summary>
        public string PARAM3 { get; set; }
        /// <summary>
        /// PARAMETER 4
        /// </summary>
        public string PARAM4 { get; set; }
        /// <summary>
        /// PARAMETER 5
        /// </summary>
        public string PARAM5 { get; set; }
        /// <summary>
        /// PARAMETER 6
        /// </summary>
        public string PARAM6 { get; set; }
        /// <summary>
        /// PARAMETER 7
        /// </summary>
        public string PARAM7 { get; set; }
        /// <summary>
        /// PARAMETER 8
        /// </summary>
        public string PARAM8 { get; set; }
        /// <summary>
        /// PARAMETER 9
        /// </summary>
        public string PARAM9 { get; set; }
        /// <summary>
        /// PARAMETER 10
        /// </summary>
        public string PARAM10 { get; set; }
        /// <summary>
        /// REQUEST DATE
        /// </summary>
        public string REQ_DATE { get; set; }
        /// <summary>
        /// REQUEST TIME
        /// </summary>
        public string REQ_TIME { get; set; }
        /// <summary>
        /// REQUEST DEVICE
        /// </summary>
        public string REQ_DEVICE { get; set; }
        /// <summary>
        /// REQUEST USER
        /// </summary>
        public string REQ_USER { get; set; }
        /// <summary>
        /// RESPONSE DATE
        /// </summary>
        public string RES_DATE { get; set; }
        /// <summary>
        /// RESPONSE TIME
        /// </summary>
        public string RES_TIME { get; set; }
        /// <summary>
        /// RESPONSE DEVICE
        /// </summary>
        public string RES_DEVICE { get; set; }
        /// <summary>
        /// RESPONSE USER
        /// </summary>
        public string RES_USER { get; set; }
        /// <summary>
        /// RESPONSE CODE
        /// </summary>
        public string RES_CODE { get; set; }
        /// <summary>
        /// RESPONSE MESSAGE
        /// </summary>
        public string RES_MSG { get; set; }
    }
}
