namespace HashUtility
{
    /// <summary>
    /// Accumulates credentials and package information as the wizard steps
    /// execute, so each step can read what earlier steps collected.
    /// </summary>
    internal class InstallState
    {
        /// <summary>
        /// Aws and Db are set only by a successful key validation. Later steps dereference them
        /// without checks, so those steps must run after it.
        /// </summary>
        public AwsCredentials? Aws { get; set; }
        public DbCredentials? Db { get; set; }
        public MelriZoPackage? Package { get; set; }

        public bool DotNetCheckPassed { get; set; }
        public bool KeyValidated { get; set; }
        public bool DeviceDatWritten { get; set; }
        public bool AppInstalled { get; set; }

        public string KeyValue { get; set; } = string.Empty;
        public string SerialNumber { get; set; } = string.Empty;
        public string DetectedDotNetVersion { get; set; } = string.Empty;
    }
}
