/*
 * Fetches a release archive from S3, checks it against a SHA-256 digest and unpacks it into the
 * release's install path. The three steps are separate calls: DownloadZipAsync returns the
 * temporary file path, and VerifyHashAsync and ExtractZip then take that path. Each download
 * builds its own client from the activation key's credentials and disposes it afterwards.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;

namespace HashUtility
{
    /// <summary>
    /// Downloads, verifies and extracts the release archive. The environment variable
    /// MELRIZO_S3_ENDPOINT points the client at a local S3 endpoint; unset, the region's AWS
    /// endpoint is used.
    /// </summary>
    internal static class S3Service
    {
        private const string EndpointSetting = "MELRIZO_S3_ENDPOINT";

        private static AmazonS3Client CreateClient(AwsCredentials aws)
        {
            var config = new AmazonS3Config();
            string? endpoint = Environment.GetEnvironmentVariable(EndpointSetting);
            if (string.IsNullOrWhiteSpace(endpoint))
            {
                config.RegionEndpoint = RegionEndpoint.GetBySystemName(aws.Region);
            }
            else
            {
                config.ServiceURL = endpoint;
                config.AuthenticationRegion = aws.Region;
                // A custom endpoint uses path-style addressing, which puts the bucket in the path
                // rather than in the host name. The region is still set because requests are
                // signed for it.
                config.ForcePathStyle = true;
            }
            return new AmazonS3Client(new BasicAWSCredentials(aws.AccessKey, aws.SecretKey), config);
        }

        public static async Task<string> DownloadZipAsync(MelriZoPackage package, AwsCredentials aws)
        {
            using var client = CreateClient(aws);
            // The archive goes into the temp folder under the key's last path segment; for
            // example, releases/app.zip becomes app.zip. File.Create overwrites any file already
            // there with that name.
            string zipPath = Path.Combine(Path.GetTempPath(), Path.GetFileName(package.S3Key));
            Console.WriteLine($"  Downloading {package.S3Key}...");

            using var response = await client.GetObjectAsync(aws.BucketName, package.S3Key);
            // The file stream is closed before the path is returned, so the next step can open the
            // file.
            await using (var file = File.Create(zipPath))
                await response.ResponseStream.CopyToAsync(file);
            return zipPath;
        }

        public static async Task<bool> VerifyHashAsync(string path, string sha256)
        {
            await using var stream = File.OpenRead(path);
            byte[] hash = await SHA256.HashDataAsync(stream);
            // Convert.ToHexString gives uppercase hex. The comparison ignores case and trims
            // whitespace from the stored digest.
            return string.Equals(Convert.ToHexString(hash), sha256.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        public static void ExtractZip(string path, MelriZoPackage package)
        {
            Directory.CreateDirectory(package.InstallPath);
            // Files already in the install path are replaced by archive entries of the same name.
            // Files not in the archive stay.
            ZipFile.ExtractToDirectory(path, package.InstallPath, overwriteFiles: true);
        }
    }
}
