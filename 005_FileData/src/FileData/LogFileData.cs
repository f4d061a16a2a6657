namespace FileData
{
    /// <summary>
    /// Base of the data read from the CMM's log files
    /// </summary>
    public class LogFileData
    {
        /// <summary>
        /// serial number of the CMM
        /// </summary>
        public string sernr = "";
    }
}
