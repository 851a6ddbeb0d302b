namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENAPPDEVICE (Application User Device Tracking)
    /// </summary>
    public class genAppDevice
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// COMPANY CODE
        /// </summary>
        public string CO { get; set; }
        /// <summary>
        /// APPLICATION ID
        /// </summary>
        public string APPID { get; set; }
        /// <summary>
        /// USER ID
        /// </summary>
        public string USER { get; set; }
        /// <summary>
        /// DEVICE ID
        /// </summary>
        public string DEVICE_ID { get; set; }
        /// <summary>
        /// DEVICE NAME
        /// </summary>
        public string DEVICE_NAME { get; set; }
        /// <summary>
        /// DEVICE PLATFORM
        /// </summary>
        public string DEVICE_PLATFORM { get; set; }
        /// <summary>
        /// DATE INSTALLED
        /// </summary>
        public string INSTALL_DTO { get; set; }
    }
}
