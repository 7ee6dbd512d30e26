namespace HashUtility
{
    /// <summary>
    /// The active release read from software_versions in step 4.
    /// </summary>
    internal class MelriZoPackage
    {
        public string Version { get; set; } = string.Empty;
        public string InstallPath { get; set; } = string.Empty;
        public string ReleaseNotes { get; set; } = string.Empty;
        public string Sha256 { get; set; } = string.Empty;
        public string ExecutableName { get; set; } = string.Empty;

        /// <summary>
        /// Object key of the release archive in the bucket named by the activation key's AWS credentials.
        /// </summary>
        public string S3Key { get; set; } = string.Empty;
    }
}
