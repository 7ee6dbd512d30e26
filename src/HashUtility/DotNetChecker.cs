using System.Diagnostics;
using System.Text.RegularExpressions;

namespace HashUtility
{
    /// <summary>
    /// Checks whether the correct .NET 10 runtime is present on this machine
    /// and opens the download page if it is not.
    /// </summary>
    internal static class DotNetChecker
    {
        private const string DotNet10DownloadUrl =
            "https://dotnet.microsoft.com/en-us/download/dotnet/10.0";

        /// <summary>
        /// Uses <c>dotnet --list-runtimes</c> to find the highest installed
        /// version of the Windows Desktop runtime.
        /// Returns the version string (e.g. "10.0.3") or <c>null</c> if not found.
        /// </summary>
        public static async Task<string?> GetHighestInstalledRuntimeAsync()
        {
            // Any failure, including dotnet not being found on the PATH, is reported as null, the
            // same as finding no desktop runtime.
            try
            {
                var psi = new ProcessStartInfo
                {
                    FileName               = "dotnet",
                    Arguments              = "--list-runtimes",
                    RedirectStandardOutput = true,
                    RedirectStandardError  = true,
                    UseShellExecute        = false,
                    CreateNoWindow         = true,
                };

                using var process = Process.Start(psi);
                if (process is null)
                    return null;

                // All output is read before waiting for exit, so a full output pipe cannot stall
                // the child process.
                string output = await process.StandardOutput.ReadToEndAsync();
                await process.WaitForExitAsync();
                return ParseHighestVersion(output);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when <paramref name="detectedVersion"/> is greater than
        /// or equal to the minimum required version.
        /// </summary>
        public static bool MeetsMinimumVersion(string detectedVersion, string minimumVersion)
        {
            // Versions compare component by component. "10.0.3" against "10.0" passes, because the
            // unspecified build of "10.0" counts as lower than 0. If either string fails to parse,
            // the minimum counts as not met.
            if (!Version.TryParse(detectedVersion, out Version? detected))
                return false;

            if (!Version.TryParse(minimumVersion, out Version? minimum))
                return false;

            return detected >= minimum;
        }

        /// <summary>
        /// Opens the .NET 10 download page in the default browser.
        /// </summary>
        public static void OpenDownloadPage()
        {
            try
            {
                // UseShellExecute is needed for a URL to open in the default browser. If that
                // fails, the address is printed instead.
                Process.Start(new ProcessStartInfo
                {
                    FileName = DotNet10DownloadUrl,
                    UseShellExecute = true,
                });
            }
            catch
            {
                Console.WriteLine($"  Please visit: {DotNet10DownloadUrl}");
            }

            Console.WriteLine();
            Console.WriteLine("  On the download page, select:");
            Console.ForegroundColor = ConsoleColor.Cyan;
            Console.WriteLine("  \".NET Desktop Runtime 10.0.x\" (NOT .NET Runtime or ASP.NET Core Runtime)");
            Console.ResetColor();
            Console.WriteLine("  MelriZo Studio is a Windows desktop application and requires");
            Console.WriteLine("  the Desktop Runtime which includes WinForms support.");
        }

        /// <summary>
        /// Only Microsoft.WindowsDesktop.App lines count, so a machine with just the base or
        /// ASP.NET Core runtime yields null. The regex drops preview suffixes. Comparing as Version
        /// ranks "10.0.10" above "10.0.9", which a string comparison would not.
        /// </summary>
        private static string? ParseHighestVersion(string output)
        {
            var regex = new Regex(
                @"^Microsoft\.WindowsDesktop\.App\s+(\d+\.\d+\.\d+)",
                RegexOptions.Multiline);

            Version? highest = null;
            string? highestStr = null;

            foreach (Match match in regex.Matches(output))
            {
                string raw = match.Groups[1].Value;
                if (!Version.TryParse(raw, out Version? v))
                    continue;

                if (highest is null || v > highest)
                {
                    highest = v;
                    highestStr = raw;
                }
            }

            return highestStr;
        }
    }
}
