/*
 * Console installer that runs seven steps in a fixed order. It checks the desktop runtime,
 * optionally clears an existing device configuration with a master key, and validates an
 * activation key to obtain credentials. It then fetches the active release, writes the encrypted
 * device configuration, reports the key as used, and downloads, verifies and extracts the
 * application. Each step is a method that takes the shared InstallState, reads what earlier steps
 * stored there and returns false to stop the run. Helper methods print coloured status lines and
 * prompt for numeric keys.
 */
using HashUtility;

// ---------------------------------------------------------------------------
// Entry point
// ---------------------------------------------------------------------------

internal class Program
{
    private static async Task Main()
    {
        // One InstallState instance is threaded through every step, and later steps rely on fields
        // that earlier ones fill, such as Db, Aws and Package.
        var state = new InstallState();

        PrintHeader();

        // ------------------------------------------------------------------
        // Step 1: .NET 10 runtime check
        // ------------------------------------------------------------------
        if (!await RunDotNetCheckAsync(state))
        {
            // Every failure path pauses on WaitForExit before returning, so the message stays
            // visible instead of the console window closing at once.
            WaitForExit();
            return;
        }

        // ------------------------------------------------------------------
        // Step 2: Check for existing device config
        // ------------------------------------------------------------------
        if (!await RunExistingDeviceCheckAsync(state))
        {
            WaitForExit();
            return;
        }

        // ------------------------------------------------------------------
        // Step 3: Activation key validation (fetches credentials)
        // ------------------------------------------------------------------
        if (!await RunKeyValidationAsync(state))
        {
            WaitForExit();
            return;
        }

        // ------------------------------------------------------------------
        // Step 4: Fetch active release manifest
        // ------------------------------------------------------------------
        if (!await RunFetchManifestAsync(state))
        {
            WaitForExit();
            return;
        }

        // ------------------------------------------------------------------
        // Step 5: Write device.dat
        // ------------------------------------------------------------------
        if (!RunWriteDeviceDat(state))
        {
            WaitForExit();
            return;
        }

        // ------------------------------------------------------------------
        // Step 6: Mark key as used
        // ------------------------------------------------------------------
        if (!await RunMarkKeyUsedAsync(state))
        {
            WaitForExit();
            return;
        }

        // ------------------------------------------------------------------
        // Step 7: Download and install application
        // ------------------------------------------------------------------
        if (!await RunDownloadAndInstallAsync(state))
        {
            WaitForExit();
            return;
        }

        // Reached only when all seven steps returned true.
        PrintSuccess(state);
        WaitForExit();
    }

    // -----------------------------------------------------------------------
    // Step implementations
    // -----------------------------------------------------------------------

    private static async Task<bool> RunDotNetCheckAsync(InstallState state)
    {
        PrintStepHeader("Step 1 of 7", "Checking .NET Desktop Runtime");

        // Null means either that the runtime listing could not be run or that it held no Windows
        // Desktop runtime line. Both cases send the user to the download page.
        string? detectedVersion = await DotNetChecker.GetHighestInstalledRuntimeAsync();

        if (detectedVersion is null)
        {
            PrintError(".NET Desktop Runtime was not detected on this machine.");
            Console.WriteLine("  Opening the .NET 10 download page in your browser...");
            DotNetChecker.OpenDownloadPage();
            Console.WriteLine("  Please install .NET Desktop Runtime 10.0.x then run this utility again.");
            return false;
        }

        // Compared as System.Version values. "10.0.3" passes because 10.0.3 is at least 10.0,
        // while "9.0.11" fails.
        const string minimumVersion = "10.0";

        if (!DotNetChecker.MeetsMinimumVersion(detectedVersion, minimumVersion))
        {
            PrintError($"Detected .NET Desktop Runtime {detectedVersion} — version {minimumVersion} or higher is required.");
            Console.WriteLine("  Opening the .NET 10 download page in your browser...");
            DotNetChecker.OpenDownloadPage();
            return false;
        }

        // Kept for the success banner and for step 6, which sends it to the server together with
        // the key.
        state.DetectedDotNetVersion = detectedVersion;
        state.DotNetCheckPassed = true;

        PrintOk($".NET Desktop Runtime {detectedVersion} detected.");
        return true;
    }

    private static async Task<bool> RunExistingDeviceCheckAsync(InstallState state)
    {
        // With no configuration file, this step returns true without printing a header, so the
        // user sees step 1 followed directly by step 3.
        if (!DeviceConfigurationManager.ConfigurationExists())
            return true;

        PrintStepHeader("Step 2 of 7", "Existing device configuration detected");

        // Reading the existing file is only informational. A decryption or parse failure is
        // reported but does not stop the master-key prompt.
        try
        {
            DeviceConfiguration? existing = DeviceConfigurationManager.LoadConfiguration();
            if (existing is not null)
            {
                Console.WriteLine("  This device is already provisioned.");
                Console.WriteLine($"  Serial Number : {existing.SerialNumber}");
            }
        }
        catch
        {
            Console.WriteLine("  A device configuration file exists but could not be read.");
        }

        Console.WriteLine();
        Console.ForegroundColor = ConsoleColor.Yellow;
        Console.WriteLine("  To re-provision this device, enter a MelriZo support master key.");
        Console.WriteLine("  Contact MelriZo support support@vendor.example if you do not have a master key.");
        Console.ResetColor();
        Console.WriteLine();
        Console.WriteLine("  Connecting to activation server...");

        // Steps 2 and 3 both test the connection before prompting, so no key is requested while
        // the server is unreachable.
        if (!await ProvisioningService.TestConnectionAsync())
        {
            PrintError("Could not connect to the activation server. Please check your internet connection.");
            return false;
        }

        // An invalid key uses up one of three attempts, but an exception from the server call ends
        // the step at once with false.
        for (int attempt = 1; attempt <= 3; attempt++)
        {
            // Reuses the activation-key prompt, so a master key must also be at least nine digits.
            string masterKey = PromptForKey($"Enter master override key (attempt {attempt} of 3)");
            Console.WriteLine("  Validating master key...");

            try
            {
                bool valid = await ProvisioningService.ValidateMasterKeyAsync(masterKey);
                if (!valid)
                {
                    PrintError("Master key is invalid or has been deactivated.");
                    if (attempt < 3)
                        Console.WriteLine("  Please check the key and try again.");
                    continue;
                }

                // Deleting the file lets steps 3 and 5 run as for a fresh device. The delete
                // happens only after the master key was accepted.
                System.IO.File.Delete(DeviceConfigurationManager.GetConfigFilePath());
                PrintOk("Master key accepted. Existing device configuration removed.");
                return true;
            }
            catch (Exception ex)
            {
                PrintError($"Activation error: {ex.Message}");
                return false;
            }
        }

        PrintError("Maximum attempts reached. Please contact MelriZo support.");
        return false;
    }

    private static async Task<bool> RunKeyValidationAsync(InstallState state)
    {
        PrintStepHeader("Step 3 of 7", "Activating your device");

        Console.WriteLine("  Connecting to activation server...");

        if (!await ProvisioningService.TestConnectionAsync())
        {
            PrintError("Could not connect to the activation server. Please check your internet connection.");
            return false;
        }

        PrintOk("Activation server connected.");
        Console.WriteLine();

        const int maxAttempts = 3;
        for (int attempt = 1; attempt <= maxAttempts; attempt++)
        {
            string key = PromptForKey($"Enter your activation key (attempt {attempt} of {maxAttempts})");
            Console.WriteLine("  Validating key...");

            try
            {
                // A null result means the key was rejected. Otherwise the tuple carries the serial
                // number and both credential sets.
                var result = await ProvisioningService.ValidateKeyAsync(key);

                if (result is null)
                {
                    PrintError("Key is invalid or has already been used.");
                    if (attempt < maxAttempts)
                        Console.WriteLine("  Please check the key and try again.");
                    continue;
                }

                // The raw key is kept so step 6 can report it as used. Db must be set here because
                // step 5 dereferences it with the null-forgiving operator.
                state.KeyValue = key;
                state.SerialNumber = result.Value.serialNumber;
                state.Aws = result.Value.aws;
                state.Db = result.Value.db;
                state.KeyValidated = true;

                PrintOk($"Key accepted. Serial number: {result.Value.serialNumber}");
                return true;
            }
            catch (Exception ex)
            {
                PrintError($"Activation error: {ex.Message}");
                return false;
            }
        }

        PrintError("Maximum activation attempts reached. Please contact MelriZo support.");
        return false;
    }

    private static async Task<bool> RunFetchManifestAsync(InstallState state)
    {
        PrintStepHeader("Step 4 of 7", "Looking up current release");

        try
        {
            Console.WriteLine("  Querying release information...");
            state.Package = await ProvisioningService.GetActiveReleaseAsync();

            // A null package stops the run because step 7 needs the package for the download and
            // for its Sha256, InstallPath and ExecutableName.
            if (state.Package is null)
            {
                PrintError("No active release found in software_versions. Please contact MelriZo support.");
                return false;
            }

            PrintOk($"MelriZo Studio v{state.Package.Version}");
            Console.WriteLine($"  Install path  : {state.Package.InstallPath}");
            Console.WriteLine($"  Release notes : {state.Package.ReleaseNotes}");
            return true;
        }
        catch (Exception ex)
        {
            PrintError($"Could not fetch release information: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Builds the device configuration from state gathered in step 3, then writes it and reads it
    /// back.
    /// </summary>
    private static bool RunWriteDeviceDat(InstallState state)
    {
        PrintStepHeader("Step 5 of 7", "Configuring device");

        try
        {
            // Copies the serial number from step 3 and the database connection settings from
            // state.Db, replacing the MySqlPort default.
            var config = new DeviceConfiguration
            {
                SerialNumber = state.SerialNumber,
                MySqlEndpoint = state.Db!.Host,
                MySqlPort = state.Db.Port,
                MySqlDatabase = state.Db.Database,
                MySqlUsername = state.Db.Username,
                MySqlPassword = state.Db.Password,
            };

            DeviceConfigurationManager.SaveConfiguration(config);

            // Verify it was written
            DeviceConfiguration? verify = DeviceConfigurationManager.LoadConfiguration();
            // Reading the file back re-derives the machine key and decrypts, so a matching serial
            // number confirms both the write and a repeatable key. A mismatch or a null result
            // fails the step.
            if (verify is null || verify.SerialNumber != state.SerialNumber)
            {
                PrintError("Device configuration could not be verified after writing.");
                return false;
            }

            state.DeviceDatWritten = true;
            PrintOk($"Device configuration written to: {DeviceConfigurationManager.GetConfigFilePath()}");
            return true;
        }
        catch (Exception ex)
        {
            PrintError($"Failed to write device configuration: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Step 6 prints no header and never fails the run. A server error is shown as a yellow
    /// warning, and the method still returns true. It runs after step 5, so the key is reported as
    /// used only once the configuration file has been written and verified.
    /// </summary>
    private static async Task<bool> RunMarkKeyUsedAsync(InstallState state)
    {
        try
        {
            await ProvisioningService.MarkKeyAsUsedAsync(state.KeyValue, state.DetectedDotNetVersion);
            return true;
        }
        catch (Exception ex)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine($"  Warning: Could not record activation on server: {ex.Message}");
            Console.ResetColor();
            // Non-fatal
            return true;
        }
    }

    /// <summary>
    /// Runs download, hash check and extraction in that order, all inside one try, so any exception
    /// becomes a failed step showing its message.
    /// </summary>
    private static async Task<bool> RunDownloadAndInstallAsync(InstallState state)
    {
        PrintStepHeader("Step 7 of 7", "Downloading and installing MelriZo");

        // Guards the package before use, even though step 4 already stops on null.
        if (state.Package is null)
        {
            PrintError("Release information is missing — cannot proceed with download.");
            return false;
        }

        try
        {
            Console.WriteLine();
            // state.Aws was set in step 3 together with Db. The download returns a local zip path
            // that the following calls use.
            string zipPath = await S3Service.DownloadZipAsync(state.Package, state.Aws!);

            PrintOk("Download complete.");
            Console.WriteLine("  Verifying file integrity...");

            // On a hash mismatch, the downloaded zip is deleted so a corrupt file is not left on
            // disk.
            bool hashOk = await S3Service.VerifyHashAsync(zipPath, state.Package.Sha256);
            if (!hashOk)
            {
                PrintError("File integrity check failed. The download may be corrupted. Please try again.");
                File.Delete(zipPath);
                return false;
            }

            PrintOk("Integrity check passed.");
            Console.WriteLine($"  Installing to: {state.Package.InstallPath}");

            S3Service.ExtractZip(zipPath, state.Package);

            // Verify the executable is present after extraction
            string exePath = Path.Combine(state.Package.InstallPath, state.Package.ExecutableName);
            // The step passes only if InstallPath combined with ExecutableName names an existing
            // file. A missing file fails the run without removing what was already extracted.
            if (!File.Exists(exePath))
            {
                PrintError($"Installation may be incomplete — {state.Package.ExecutableName} was not found.");
                return false;
            }

            state.AppInstalled = true;
            PrintOk($"MelriZo installed successfully to {state.Package.InstallPath}");
            return true;
        }
        catch (Exception ex)
        {
            PrintError($"Installation failed: {ex.Message}");
            return false;
        }
    }

    // -----------------------------------------------------------------------
    // Display helpers
    // -----------------------------------------------------------------------

    private static void PrintHeader()
    {
        Console.WriteLine("╔════════════════════════════════════════════════════════════╗");
        Console.WriteLine("║              MelriZo Studio Provisioning Utility            ║");
        Console.WriteLine("║                        Version 2.0                         ║");
        Console.WriteLine("╚════════════════════════════════════════════════════════════╝");
        Console.WriteLine();
        Console.ForegroundColor = ConsoleColor.Cyan;
        Console.WriteLine("  Desktop Install (encrypted setting + application download)");
        Console.ResetColor();
        Console.WriteLine();
    }

    /// <summary>
    /// Prints the step label in cyan, followed by a 56-character rule line.
    /// </summary>
    private static void PrintStepHeader(string step, string description)
    {
        Console.WriteLine();
        Console.ForegroundColor = ConsoleColor.Cyan;
        Console.WriteLine($"  [{step}] {description}");
        Console.ResetColor();
        Console.WriteLine($"  {new string('─', 56)}");
    }

    /// <summary>
    /// Only the tick mark is green, because the colour is reset before the message text.
    /// </summary>
    private static void PrintOk(string message)
    {
        Console.ForegroundColor = ConsoleColor.Green;
        Console.Write("  ✓ ");
        Console.ResetColor();
        Console.WriteLine(message);
    }

    /// <summary>
    /// Surrounds the red cross and message with blank lines so errors stand apart from step output.
    /// </summary>
    private static void PrintError(string message)
    {
        Console.WriteLine();
        Console.ForegroundColor = ConsoleColor.Red;
        Console.Write("  ✗ ");
        Console.ResetColor();
        Console.WriteLine(message);
        Console.WriteLine();
    }

    private static void PrintSuccess(InstallState state)
    {
        Console.WriteLine();
        Console.ForegroundColor = ConsoleColor.Green;
        Console.WriteLine("╔════════════════════════════════════════════════════════════╗");
        Console.WriteLine("║               Provisioning Complete!                       ║");
        Console.WriteLine("╚════════════════════════════════════════════════════════════╝");
        Console.ResetColor();
        Console.WriteLine();
        Console.WriteLine($"  Serial Number : {state.SerialNumber}");
        Console.WriteLine($"  Config File   : {DeviceConfigurationManager.GetConfigFilePath()}");
        Console.WriteLine($"  .NET Runtime  : {state.DetectedDotNetVersion}");
        Console.WriteLine($"  Install Path  : {state.Package?.InstallPath}");
        Console.WriteLine();
        Console.WriteLine("  MelriZo Studio is ready to launch.");
    }

    // -----------------------------------------------------------------------
    // Key prompting
    // -----------------------------------------------------------------------

    private static string PromptForKey(string prompt)
    {
        string? key;
        // Repeats until the trimmed input is at least nine characters, all digits. For example,
        // "123456789" and " 123456789 " pass, while "12345678" or "1234-56789" print an error and
        // prompt again.
        while (true)
        {
            Console.WriteLine();
            Console.Write($"  {prompt}: ");
            key = Console.ReadLine()?.Trim();

            if (!string.IsNullOrEmpty(key) && key.Length >= 9 && key.All(char.IsDigit))
                break;

            PrintError("Activation key must be at least 9 numeric digits.");
        }
        // key is non-null here because the loop breaks only after the IsNullOrEmpty check has
        // passed.
        return key!;
    }

    private static void WaitForExit()
    {
        Console.WriteLine();
        Console.WriteLine("  Press any key to exit...");
        // ReadKey blocks until a key press, keeping the output on screen before the process ends.
        Console.ReadKey();
    }
}
