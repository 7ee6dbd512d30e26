/*
 * Reads activation data from a MySQL database. Each public method opens its own connection through
 * OpenAsync and disposes it when done, so the calls share no state. ValidateKeyAsync returns the
 * serial number and the AWS and database credentials stored with an unused key. MarkKeyAsUsedAsync
 * flags a key as used, and after that ValidateKeyAsync no longer finds it. GetActiveReleaseAsync
 * picks the newest active release.
 */
using MySqlConnector;

namespace HashUtility
{
    /// <summary>
    /// Client of the activation server, a MySQL database. Its connection string comes from the
    /// environment variable MELRIZO_ACTIVATION_DB.
    /// </summary>
    internal static class ProvisioningService
    {
        private const string ConnectionSetting = "MELRIZO_ACTIVATION_DB";

        private static async Task<MySqlConnection> OpenAsync()
        {
            // The variable is read on every call, so a change takes effect on the next connection.
            // An unset or blank value throws here for every caller; TestConnectionAsync turns that
            // into false.
            string? connectionString = Environment.GetEnvironmentVariable(ConnectionSetting);
            if (string.IsNullOrWhiteSpace(connectionString))
                throw new InvalidOperationException($"The activation server is not configured ({ConnectionSetting} is not set).");

            var connection = new MySqlConnection(connectionString);
            await connection.OpenAsync();
            return connection;
        }

        public static async Task<bool> TestConnectionAsync()
        {
            // Any failure becomes false instead of an exception, including a missing setting, an
            // unreachable server or a failed ping.
            try
            {
                await using var connection = await OpenAsync();
                return await connection.PingAsync();
            }
            catch
            {
                return false;
            }
        }

        public static async Task<bool> ValidateMasterKeyAsync(string key)
        {
            await using var connection = await OpenAsync();
            await using var command = new MySqlCommand(
                "SELECT COUNT(*) FROM master_keys WHERE key_value = @key AND is_active = 1", connection);
            command.Parameters.AddWithValue("@key", key);
            // Convert.ToInt64 takes the scalar count. One or more matching active rows make the
            // key valid.
            return Convert.ToInt64(await command.ExecuteScalarAsync()) > 0;
        }

        /// <summary>
        /// Returns null when the key is unknown or already used.
        /// </summary>
        public static async Task<(string serialNumber, AwsCredentials aws, DbCredentials db)?> ValidateKeyAsync(string key)
        {
            await using var connection = await OpenAsync();
            await using var command = new MySqlCommand(
                "SELECT serial_number, aws_access_key, aws_secret_key, aws_region, aws_bucket, " +
                "db_host, db_port, db_name, db_username, db_password " +
                "FROM activation_keys WHERE key_value = @key AND is_used = 0", connection);
            // The key is sent as a parameter, not spliced into the SQL text.
            command.Parameters.AddWithValue("@key", key);

            await using var reader = await command.ExecuteReaderAsync();
            // No row means the key is unknown or already marked used. If rows are duplicated, only
            // the first row read is used.
            if (!await reader.ReadAsync())
                return null;

            // Columns are read by position, so this code must match the SELECT list: 0 is the
            // serial number, 1 to 4 are AWS, 5 to 9 are the database. Unlike release_notes below,
            // none of them is checked for NULL.
            var aws = new AwsCredentials
            {
                AccessKey = reader.GetString(1),
                SecretKey = reader.GetString(2),
                Region = reader.GetString(3),
                BucketName = reader.GetString(4),
            };
            var db = new DbCredentials
            {
                Host = reader.GetString(5),
                Port = reader.GetInt32(6),
                Database = reader.GetString(7),
                Username = reader.GetString(8),
                Password = reader.GetString(9),
            };
            return (reader.GetString(0), aws, db);
        }

        public static async Task<MelriZoPackage?> GetActiveReleaseAsync()
        {
            await using var connection = await OpenAsync();
            // The newest released_at wins, and id DESC breaks ties between releases with the same
            // timestamp, so the pick is stable. No active row gives null.
            await using var command = new MySqlCommand(
                "SELECT version, install_path, release_notes, sha256, executable_name, s3_key " +
                "FROM software_versions WHERE is_active = 1 ORDER BY released_at DESC, id DESC LIMIT 1", connection);

            await using var reader = await command.ExecuteReaderAsync();
            if (!await reader.ReadAsync())
                return null;

            // Only release_notes is allowed to be NULL, and it becomes an empty string. The other
            // five columns are read without a NULL check.
            return new MelriZoPackage
            {
                Version = reader.GetString(0),
                InstallPath = reader.GetString(1),
                ReleaseNotes = reader.IsDBNull(2) ? string.Empty : reader.GetString(2),
                Sha256 = reader.GetString(3),
                ExecutableName = reader.GetString(4),
                S3Key = reader.GetString(5),
            };
        }

        public static async Task MarkKeyAsUsedAsync(string key, string dotnetVersion)
        {
            await using var connection = await OpenAsync();
            // Sets used_at from the server's UTC clock and records the given .NET version. Every
            // row with this key is updated. The affected-row count is ignored, so an unknown key
            // changes nothing and raises no error.
            await using var command = new MySqlCommand(
                "UPDATE activation_keys SET is_used = 1, used_at = UTC_TIMESTAMP(), dotnet_version = @dotnet " +
                "WHERE key_value = @key", connection);
            command.Parameters.AddWithValue("@dotnet", dotnetVersion);
            command.Parameters.AddWithValue("@key", key);
            await command.ExecuteNonQueryAsync();
        }
    }
}
