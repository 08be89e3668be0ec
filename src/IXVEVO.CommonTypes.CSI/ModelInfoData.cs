namespace IXVEVO.CommonTypes.CSI
{
    /// <summary>
    /// A model listed in the installer config.
    /// </summary>
    public class ModelInfoData
    {
        public string DeviceModelName { get; set; }

        public string ParbID { get; set; }

        public string UsbID { get; set; }
    }
}
