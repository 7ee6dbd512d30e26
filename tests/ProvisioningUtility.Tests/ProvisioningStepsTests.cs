/*
 * Tests the seven provisioning steps of Program by calling its non-public static step methods
 * through reflection, except the first test, which also launches the built executable as a child
 * process. Each test gets a fresh temporary working directory, captures console output into a
 * StringWriter for its assertions, and starts with an empty software_versions table. Scripted
 * keyboard answers reach the steps through Console.SetIn, and steps that would open a database
 * connection read the connection string from the MELRIZO_ACTIVATION_DB variable. Dispose restores
 * that variable, the console and the working directory.
 */
using System.Diagnostics;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using HashUtility;
using MySqlConnector;
using Xunit;

namespace ProvisioningUtility.Tests;

/// <summary>
/// Runs Program's step methods as Main joins them, against the MariaDB schema and s3rver that
/// .ci/run starts. Steps 4 to 7 start behind the licence check with an InstallState filled here.
/// </summary>
public class ProvisioningStepsTests : IDisposable
{
    private const string DbSetting = "MELRIZO_ACTIVATION_DB";
    /// <summary>
    /// Port 1 with a two-second timeout. Tests put this in the environment variable wherever they
    /// expect the activation server connection to fail, and the timeout keeps that failure quick.
    /// </summary>
    private const string Unreachable = "Server=127.0.0.1;Port=1;Database=melrizo;User ID=melrizo;Password=melrizo;Connection Timeout=2";
    /// <summary>
    /// Looked up by name rather than with typeof, using the assembly that holds InstallState. Its
    /// step methods are then found with NonPublic | Static binding flags.
    /// </summary>
    private static readonly Type ProgramType = typeof(InstallState).Assembly.GetType("Program")!;
    /// <summary>
    /// Read once, when the type is first used, so an unset variable makes every test fail before it
    /// runs. Dispose writes this saved value back after tests that replace the variable.
    /// </summary>
    private static readonly string Db = Environment.GetEnvironmentVariable(DbSetting)
        ?? throw new InvalidOperationException($"{DbSetting} must point at the test database");

    private readonly string _oldDirectory = Environment.CurrentDirectory;
    /// <summary>
    /// Created once per test instance, because xUnit builds a new instance for every test. It gets
    /// a unique name, so tests never see each other's files.
    /// </summary>
    private readonly string _work = Directory.CreateTempSubdirectory("melrizo-").FullName;
    private readonly StringWriter _out = new();

    public ProvisioningStepsTests()
    {
        // Moving the current directory here means files the steps write relative to it land in the
        // temporary folder, which Dispose deletes.
        Environment.CurrentDirectory = _work;
        Console.SetOut(_out);
        // Step4 first asserts that no active release exists, and that depends on this table
        // starting empty.
        Sql("DELETE FROM software_versions");
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(DbSetting, Db);
        // AutoFlush is set so anything written after the test still reaches standard output
        // without an explicit Flush.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Environment.CurrentDirectory = _oldDirectory;
        // Recursive delete, because steps leave subfolders such as the install path inside this
        // directory.
        Directory.Delete(_work, true);
    }

    private string Output => _out.ToString();

    /// <summary>
    /// The optional input becomes the console's standard input for this call. With the default
    /// empty string, the first ReadLine returns null.
    /// </summary>
    private static async Task<bool> Step(string name, InstallState state, string input = "")
    {
        Console.SetIn(new StringReader(input));
        object? result = ProgramType.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [state]);
        // Step methods may be synchronous and return bool (RunWriteDeviceDat), or asynchronous and
        // return Task<bool>. Both cases are unwrapped here.
        return result is Task<bool> task ? await task : (bool)result!;
    }

    private static void Sql(string sql, params (string, object)[] values)
    {
        using var connection = new MySqlConnection(Db);
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        foreach (var (name, value) in values)
            command.Parameters.AddWithValue(name, value);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Builds a state that looks as if steps 1 to 3 had already succeeded. InstallPath sits under
    /// _work, so the extracted files are deleted with it.
    /// </summary>
    private InstallState BehindLicenceCheck() => new()
    {
        SerialNumber = "SN-TEST-0001",
        DetectedDotNetVersion = "10.0.12",
        Aws = new AwsCredentials { AccessKey = "S3RVER", SecretKey = "S3RVER", Region = "us-east-1", BucketName = "melrizo-releases" },
        Db = new DbCredentials { Host = "127.0.0.1", Port = 3306, Database = "melrizo", Username = "device", Password = "secret" },
        Package = new MelriZoPackage { Version = "3.1.0", InstallPath = Path.Combine(_work, "install"), ExecutableName = "MelriZo.exe", S3Key = "releases/melrizo-3.1.0.zip" },
    };

    private static async Task<string> UploadArchive(InstallState state, string entryName)
    {
        using var zip = new MemoryStream();
        // leaveOpen is true so the MemoryStream stays usable after the archive is disposed. The
        // archive's using block closes before the upload so the zip is complete when it is read.
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
        using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open()))
            writer.Write("release build");

        // ServiceURL comes from MELRIZO_S3_ENDPOINT, and path-style addressing puts the bucket in
        // the URL path rather than the host name.
        var config = new AmazonS3Config { ServiceURL = Environment.GetEnvironmentVariable("MELRIZO_S3_ENDPOINT"), ForcePathStyle = true, AuthenticationRegion = "us-east-1",
            RequestChecksumCalculation = RequestChecksumCalculation.WHEN_REQUIRED };
        using var client = new AmazonS3Client(new BasicAWSCredentials("S3RVER", "S3RVER"), config);
        // Any S3 error from creating the bucket is ignored, so a bucket left by an earlier test in
        // the same run does not stop the upload.
        try { await client.PutBucketAsync(state.Aws!.BucketName); } catch (AmazonS3Exception) { }
        // Rewinds after the archive was written, so the upload reads from the first byte.
        zip.Position = 0;
        await client.PutObjectAsync(new PutObjectRequest { BucketName = state.Aws!.BucketName, Key = state.Package!.S3Key, InputStream = zip, UseChunkEncoding = false });
        // Convert.ToHexString yields uppercase hex of the exact bytes uploaded. The caller stores
        // this as the expected hash.
        return Convert.ToHexString(SHA256.HashData(zip.ToArray()));
    }

    [Fact]
    public async Task Start_PassesStep1WithHostStandIn_ThenStopsAtUnreachableServer()
    {
        // Climbs five directories from the test output folder to reach the stubs folder.
        // Prepending it to PATH makes the child process find programs there before the system
        // ones.
        string stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs"));
        var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "ProvisioningUtility"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = _work,
        };
        start.Environment["PATH"] = stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
        start.Environment[DbSetting] = Unreachable;
        using var process = Process.Start(start)!;
        // Closing stdin gives the child end of input, so its prompts, including "Press any key to
        // exit", cannot wait forever.
        process.StandardInput.Close();
        string output = await process.StandardOutput.ReadToEndAsync();
        await process.WaitForExitAsync();
        Assert.Matches(@"✓ \.NET Desktop Runtime 1\d\.\d+\.\d+ detected", output);
        // Step 2 is absent because the fresh working directory holds no device configuration. Step
        // 3 then fails against the Unreachable connection string.
        Assert.DoesNotContain("Step 2 of 7", output);
        Assert.Contains("Step 3 of 7", output);
        Assert.Contains("Could not connect to the activation server", output);
        Assert.Contains("Press any key to exit", output);

        // Without the stand-in, this Linux host lists no Microsoft.WindowsDesktop.App.
        Assert.False(await Step("RunDotNetCheckAsync", new InstallState()));
        Assert.Contains(".NET Desktop Runtime was not detected", Output);
    }

    [Fact]
    public void DotNetChecker_PicksHighestDesktopRuntime_AndComparesVersions()
    {
        var parse = typeof(DotNetChecker).GetMethod("ParseHighestVersion", BindingFlags.NonPublic | BindingFlags.Static)!;
        string list = "Microsoft.NETCore.App 11.0.1 [/x]\nMicrosoft.WindowsDesktop.App 10.0.9 [/x]\nMicrosoft.WindowsDesktop.App 10.0.10 [/x]\n";
        // 10.0.10 must beat 10.0.9. That only holds under numeric comparison, since string order
        // would pick 10.0.9. The NETCore.App 11.0.1 line is ignored.
        Assert.Equal("10.0.10", parse.Invoke(null, [list]));
        Assert.Null(parse.Invoke(null, ["Microsoft.NETCore.App 10.0.1 [/x]\n"]));
        Assert.False(DotNetChecker.MeetsMinimumVersion("9.0.8", "10.0"));
        Assert.False(DotNetChecker.MeetsMinimumVersion("garbage", "10.0"));
    }

    [Fact]
    public async Task Step2_ShowsSerial_RefusesUnknownMasterKeyThreeTimes()
    {
        // With no saved configuration the step passes silently, so the captured output stays
        // empty.
        Assert.True(await Step("RunExistingDeviceCheckAsync", new InstallState()));
        Assert.Equal("", Output);

        DeviceConfigurationManager.SaveConfiguration(new DeviceConfiguration { SerialNumber = "SN-OLD-42" });
        // "1234" fails the nine-digit format rule and is not counted as an attempt. The three
        // nine-digit keys are each refused, and the third refusal ends the step with the
        // configuration still on disk.
        Assert.False(await Step("RunExistingDeviceCheckAsync", new InstallState(), "1234\n123456789\n123456789\n123456789\n"));
        Assert.Contains("Serial Number : SN-OLD-42", Output);
        Assert.Contains("must be at least 9 numeric digits", Output);
        Assert.Equal(3, Output.Split("Master key is invalid").Length - 1);
        Assert.Contains("Maximum attempts reached", Output);
        Assert.True(DeviceConfigurationManager.ConfigurationExists());
    }

    [Fact]
    public async Task Step2_UnreadableConfigStillAsks_UnreachableServerStops()
    {
        DeviceConfigurationManager.SaveConfiguration(new DeviceConfiguration());
        // Overwrites the saved file with three bytes, so the step cannot read it back.
        File.WriteAllBytes(DeviceConfigurationManager.GetConfigFilePath(), [1, 2, 3]);
        Environment.SetEnvironmentVariable(DbSetting, Unreachable);
        Assert.False(await Step("RunExistingDeviceCheckAsync", new InstallState()));
        Assert.Contains("could not be read", Output);
        Assert.Contains("Could not connect to the activation server", Output);
    }

    [Fact]
    public async Task Step3_AsksAgainForBadFormat_StopsAfterThreeRefusedKeys()
    {
        var state = new InstallState();
        // Only "12345-6789" fails the format check. The space-padded " 123456789 " counts as a
        // well-formed key, giving three server refusals in total.
        Assert.False(await Step("RunKeyValidationAsync", state, "12345-6789\n123456789\n 123456789 \n987654321\n"));
        Assert.Contains("Activation server connected", Output);
        Assert.Single(Output.Split("must be at least 9 numeric digits").Skip(1));
        Assert.Equal(3, Output.Split("Key is invalid or has already been used").Length - 1);
        Assert.Contains("Maximum activation attempts reached", Output);
        Assert.False(state.KeyValidated);
    }

    [Fact]
    public async Task Step3_UnreachableServerStops()
    {
        Environment.SetEnvironmentVariable(DbSetting, Unreachable);
        Assert.False(await Step("RunKeyValidationAsync", new InstallState()));
        Assert.Contains("Could not connect to the activation server", Output);
    }

    [Fact]
    public async Task Step4_PrintsActiveRelease_AndStopsWithoutOne()
    {
        var state = new InstallState();
        Assert.False(await Step("RunFetchManifestAsync", state));
        Assert.Contains("No active release found", Output);

        // Only the 3.1.0 row has is_active = 1, so the step must pick it over 3.0.0. The hash is
        // 64 'a' characters and is never checked in this step.
        Sql("INSERT INTO software_versions (version, install_path, release_notes, sha256, executable_name, s3_key, is_active) VALUES " +
            "('3.0.0', '/opt/old', 'old', @h, 'MelriZo.exe', 'old.zip', 0), ('3.1.0', '/opt/melrizo', 'Faster renders', @h, 'MelriZo.exe', 'r/3.1.0.zip', 1)",
            ("@h", new string('a', 64)));
        Assert.True(await Step("RunFetchManifestAsync", state));
        Assert.Contains("MelriZo Studio v3.1.0", Output);
        Assert.Contains("Install path  : /opt/melrizo", Output);
        Assert.Contains("Release notes : Faster renders", Output);
        Assert.Equal("r/3.1.0.zip", state.Package!.S3Key);
    }

    [Fact]
    public async Task Step5_WritesDeviceDatThatReadsBack()
    {
        var state = BehindLicenceCheck();
        Assert.True(await Step("RunWriteDeviceDat", state));
        Assert.True(state.DeviceDatWritten);
        var read = DeviceConfigurationManager.LoadConfiguration()!;
        Assert.Equal(("SN-TEST-0001", "127.0.0.1", "device", "secret"), (read.SerialNumber, read.MySqlEndpoint, read.MySqlUsername, read.MySqlPassword));
        // The password round-trips through LoadConfiguration but does not appear as readable text
        // in the saved file.
        Assert.DoesNotContain("secret", File.ReadAllText(DeviceConfigurationManager.GetConfigFilePath()));
    }

    [Fact]
    public async Task Step6_RecordsWithoutWarning_UnreachableServerOnlyWarns()
    {
        Assert.True(await Step("RunMarkKeyUsedAsync", BehindLicenceCheck()));
        Assert.DoesNotContain("Warning", Output);

        Environment.SetEnvironmentVariable(DbSetting, Unreachable);
        // Failing to record the activation still returns true. The step only prints a warning.
        Assert.True(await Step("RunMarkKeyUsedAsync", BehindLicenceCheck()));
        Assert.Contains("Warning: Could not record activation on server", Output);
    }

    [Fact]
    public async Task Step7_DownloadsVerifiesAndExtracts()
    {
        var state = BehindLicenceCheck();
        state.Package!.Sha256 = await UploadArchive(state, "MelriZo.exe");
        Assert.True(await Step("RunDownloadAndInstallAsync", state));
        Assert.True(File.Exists(Path.Combine(state.Package.InstallPath, "MelriZo.exe")));
        Assert.Contains("Integrity check passed", Output);
        Assert.Contains("MelriZo installed successfully", Output);
    }

    [Fact]
    public async Task Step7_HashMismatchDeletesArchive_MissingExecutableFails()
    {
        var state = BehindLicenceCheck();
        string sha = await UploadArchive(state, "Other.exe");
        // Sixty-four zeros never match the archive's real hash, so the integrity check fails and
        // the downloaded archive in the temp folder must be gone afterwards.
        state.Package!.Sha256 = new string('0', 64);
        Assert.False(await Step("RunDownloadAndInstallAsync", state));
        Assert.Contains("File integrity check failed", Output);
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "melrizo-3.1.0.zip")));

        // With the real hash in lowercase, the asserted failure is the missing MelriZo.exe rather
        // than the hash. The uploaded archive holds only Other.exe.
        state.Package.Sha256 = sha.ToLowerInvariant();
        Assert.False(await Step("RunDownloadAndInstallAsync", state));
        Assert.Contains("MelriZo.exe was not found", Output);
    }
}
