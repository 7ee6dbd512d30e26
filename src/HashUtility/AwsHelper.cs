/*
 * Plain property bags for cloud storage credentials and database credentials. Every string
 * defaults to empty rather than null, and DbCredentials.Port defaults to zero until it is
 * assigned.
 */
using System;

namespace HashUtility
{
    // AWS Credentials Class
    class AwsCredentials
    {
        public String AccessKey { get; set; } = String.Empty;
        public String SecretKey { get; set; } = String.Empty;
        public String Region { get; set; } = String.Empty;
        public String BucketName { get; set; } = String.Empty;
    }

    class DbCredentials
    {
        public string Host { get; set; } = string.Empty;
        public int Port { get; set; }
        public string Database { get; set; } = string.Empty;
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
    }
}
