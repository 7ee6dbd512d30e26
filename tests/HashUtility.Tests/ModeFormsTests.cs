/*
 * Tests run against real forms through Ui, which runs each step on its UI thread and reaches
 * private fields and methods by reflection. Each test instance gets its own temporary folder for
 * the files it hashes, and Dispose deletes it. The custom-mode test changes the shared
 * MainForm.HashAlgorithmList and restores it in finally, because the comparison test also hashes
 * with that list.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HashUtility.Tests
{
    /// <summary>
    /// The digests behind every algorithm name, the comparison mode and the custom mode's choice.
    /// </summary>
    public class ModeFormsTests : IDisposable
    {
        /// <summary>
        /// A GUID in the folder name keeps repeated or parallel runs from sharing files.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hashutility-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// The recursive delete removes the written files along with the folder.
        /// </summary>
        public void Dispose() => Directory.Delete(dir, true);

        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ExecHash_GivesKnownUpperCaseDigestsForEveryAlgorithm()
        {
            string abc = Write("abc.txt", "abc");
            // These are the expected digests of the three bytes abc. They also check uppercase
            // output and CRC32's eight-digit form.
            var expected = new[]
            {
                ("CRC32", "352441C2"),
                ("MD2", "DA853B0D3F88D99B30283A69E6DED6BB"),
                ("MD4", "A448017AAF21D8525FC10AE87AA6729D"),
                ("MD5", "900150983CD24FB0D6963F7D28E17F72"),
                ("SHA1", "A9993E364706816ABA3E25717850C26C9CD0D89D"),
                ("SHA256", "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD"),
                ("SHA384", "CB00753F45A35E8BB5A03D699AC65007272C32AB0EDED1631A8B605A43FF5BED8086072BA1E7CC2358BAECA134C825A7"),
                ("SHA512", "DDAF35A193617ABACC417349AE20413112E6FA4E89A97EA20A9EEEE64B55D39A2192992A274FC1A836BA3C23A3FEEBBD454D4423643CE80E2A9AC94FA54CA49F"),
            };
            foreach (var (name, digest) in expected)
                Assert.Equal(digest, tool.Instance.execHash(abc, name));
        }

        [Fact]
        public void CompareMode_SaysIdenticalForCopies_AndDifferentOtherwise()
        {
            string a = Write("a.bin", "same content"), copy = Write("copy.bin", "same content"), other = Write("other.bin", "other content");
            // The form is created on the UI thread but never shown; SetFile works on its controls
            // anyway.
            var minor = Ui.Run(() => new MinorForm());
            var file1 = Ui.Get<TextBox>(minor, "Txt_File1");
            var file2 = Ui.Get<TextBox>(minor, "Txt_File2");
            // Calling SetFile directly skips the drag and dialog paths. The second call starts the
            // comparison because both files now exist.
            Ui.Call(minor, "SetFile", file1, a);
            Ui.Call(minor, "SetFile", file2, copy);
            string result = Ui.Run(() => Ui.Get<TextBox>(minor, "Txt_Result").Text);
            Assert.Contains("SHA256:", result);
            Assert.EndsWith("结果:两个文件相同", result);

            // Replacing only the second file reruns the comparison against the first.
            Ui.Call(minor, "SetFile", file2, other);
            Assert.EndsWith("结果:两个文件不同", Ui.Run(() => Ui.Get<TextBox>(minor, "Txt_Result").Text));
        }

        [Fact]
        public void CustomMode_ChoiceChangesTheClassicReport()
        {
            string abc = Write("abc.txt", "abc");
            var form = Ui.Run(() => { var f = new MainForm(); f.Show(); return f; });
            var list = Ui.Get<CheckedListBox>(MainForm.TriForm, "Lst_Algorithm");
            try
            {
                // Each SetItemChecked fires ItemCheck, which rebuilds the shared list in display
                // order. The expected list below assumes the starting choice was CRC32, MD5, SHA1
                // and SHA256.
                Ui.Run(() => list.SetItemChecked(list.Items.IndexOf("SHA512"), true));
                Ui.Run(() => list.SetItemChecked(list.Items.IndexOf("CRC32"), false));
                Assert.Equal(new[] { "MD5", "SHA1", "SHA256", "SHA512" }, MainForm.HashAlgorithmList);

                // The array is cast to object so it goes in as one argument instead of being
                // spread over the params array.
                Ui.Call(form, "GetHash", (object)new[] { abc });
                string report = Ui.Run(() => Ui.Get<TextBox>(form, "Txt_Info").Text);
                Assert.Contains("SHA512:DDAF35A193617ABACC", report);
                // A missing CRC32 line shows the report follows the list changed above.
                Assert.DoesNotContain("CRC32:", report);
            }
            finally
            {
                // Restores the usual choice even after a failed assertion, so later tests see the
                // default list.
                Ui.Run(() => list.SetItemChecked(list.Items.IndexOf("SHA512"), false));
                Ui.Run(() => list.SetItemChecked(list.Items.IndexOf("CRC32"), true));
                Ui.Run(() => form.Hide());
            }
        }
    }
}
