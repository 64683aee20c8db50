namespace fenmeRen
{
    /// <summary>
    /// The storage settings files are saved under.
    /// </summary>
    public static class AzureConfiguration
    {
        /// <summary>
        /// The code of this app, kept with each file it stores.
        /// </summary>
        public const string APP_CODE = "solnenex";
    }
}
