/*
 * Drives the limit-line generator end to end by invoking its entry point in-process with a name, a
 * frequency and an output path, then capturing what it prints. Lines supplies one row per
 * limit-line name, giving the expected Name attribute, the point count and three sample points,
 * and WritesTheLimitLine reads the written XML back to check them. The other two tests check that
 * bad arguments and an unknown name still print the completion line but leave no file. Every run
 * goes through Run, which swaps Console output and input, so runs must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace ReturnLossLimitGeneration.Tests
{
    // One class, so that no two runs of the program share Console or the thread's culture at once.
    public class ProgramTests
    {
        // Console.WriteLine ends the completion line with Environment.NewLine
        static readonly string Completed = "Return loss limit file completed" + Environment.NewLine;

        /// <summary>
        /// Returns everything the program printed. Standard input holds a single newline, so a line
        /// read by the program returns at once instead of waiting for a keyboard.
        /// </summary>
        static string Run(params string[] args)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader("\n"));
            // The static entry point takes a null target. The args array is wrapped in an object
            // array so the whole string array is passed as Main's one parameter rather than spread
            // as separate arguments.
            Assembly.Load("ReturnLossLimitGeneration").EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        /// <summary>
        /// Each call gets a fresh GUID name, so the file cannot exist beforehand, and File.Exists
        /// after a run shows whether that run wrote it.
        /// </summary>
        static string OutputPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        // y3 + a*log10(x/x2) over ten equal steps from x2 to x3 (CEI_Diff_NonVSR)
        static double NonVsr(double y3, double a, double x2, double x) => y3 + a * Math.Log10(x / x2);

        // -6 + 9.2*log10(x/(freq/2)) (CEI_Diff_VSR)
        static double Vsr(double freq, double x) => -6 + 9.2 * Math.Log10(2 * x / freq);

        // name, freq, Name attribute, points, then X and Y of the first, middle (index count/2) and last point
        public static IEnumerable<object[]> Lines()
        {
            // With two points the middle index count/2 is 1, which is the last point, so these
            // rows repeat it. Four-point rows check index 2, where 1e10 + 1 differs from 1e10 by
            // more than the X tolerance of 1e-3.
            yield return new object[] { "CEI_Common_Mode_Output_6G_Return_Loss.lltx", 8e9, "CEI_Common_Mode_Output_6G_Return_Loss", 2, 1e7, -6, 6e9, -6, 6e9, -6 };
            yield return new object[] { "CEI_Common_Mode_Output_11G-LRMR_Return_Loss.lltx", 11e9, "CEI_Common_Mode_Output_11G-LRMR_Return_Loss", 2, 1e7, -6, 11e9, -6, 11e9, -6 };
            yield return new object[] { "CEI_Common_Mode_Output_11G-SR_Return_Loss.lltx", 11e9, "CEI_Common_Mode_Output_11G-SR_Return_Loss", 2, 1e7, -6, 16.5e9, -6, 16.5e9, -6 };
            yield return new object[] { "CEI_Common_Mode_Output_25G-LR_Return_Loss.lltx", 25.78e9, "CEI_Common_Mode_Output_25G-LR_Return_Loss", 4, 5e7, -6, 1e10 + 1, -4, 25.78e9, -4 };
            yield return new object[] { "CEI_Common_Mode_Output_28G-SR-MR_Return_Loss.lltx", 28e9, "CEI_Common_Mode_Output_28G-SR-MR_Return_Loss", 4, 5e7, -6, 1e10 + 1, -4, 28e9, -4 };
            yield return new object[] { "CEI_Common_Mode_Output_28G-VSR_Return_Loss.lltx", 1e9, "CEI_Common_Mode_Output_28G-VSR_Return_Loss", 2, 25e9, -2, 30e9, -2, 30e9, -2 };

            // the middle point is the fifth of the ten steps from x2 to x3
            double f = 6.25e9, x2 = 0.75 * f, xm = x2 + (f - x2) / 2;
            // Twelve points are the start point plus eleven points from x2 to x3, so index 6 is x2
            // plus five steps. Here x2 = 4.6875e9, xm = 5.46875e9 and Y = -8 + 16.6*log10(1.1667),
            // about -6.889. These NonVSR rows expect the Name attribute to keep the .lltx suffix.
            yield return new object[] { "CEI_Diff_NonVSR_6G_Return_Loss.lltx", f, "CEI_Diff_NonVSR_6G_Return_Loss.lltx", 12, 1e8, -8, xm, NonVsr(-8, 16.6, x2, xm), f, NonVsr(-8, 16.6, x2, f) };
            f = 11e9; x2 = 0.75 * f; xm = x2 + (f - x2) / 2;
            yield return new object[] { "CEI_Diff_NonVSR_11G-LR-MR_Return_Loss.lltx", f, "CEI_Diff_NonVSR_11G-LR-MR_Return_Loss.lltx", 12, 1e8, -8, xm, NonVsr(-8, 16.6, x2, xm), f, NonVsr(-8, 16.6, x2, f) };
            // The SR line runs to 1.5*f, with f and x2 carried over from the row above, so xm =
            // 8.25e9 + (16.5e9 - 8.25e9)/2 = 12.375e9.
            xm = x2 + (1.5 * f - x2) / 2;
            yield return new object[] { "CEI_Diff_NonVSR_11G-SR_Return_Loss.lltx", f, "CEI_Diff_NonVSR_11G-SR_Return_Loss.lltx", 12, 1e8, -8, xm, NonVsr(-8, 16.6, x2, xm), 1.5 * f, NonVsr(-8, 16.6, x2, 1.5 * f) };
            f = 31.25e9; x2 = 0.1714 * f; xm = x2 + (f - x2) / 2;
            yield return new object[] { "CEI_Diff_NonVSR_25G-LR_Return_Loss.lltx", f, "CEI_Diff_NonVSR_25G-LR_Return_Loss.lltx", 12, 5e7, -12, xm, NonVsr(-12, 12, x2, xm), f, NonVsr(-12, 12, x2, f) };
            f = 28.05e9; x2 = 0.1714 * f; xm = x2 + (f - x2) / 2;
            yield return new object[] { "CEI_Diff_NonVSR_28G-SR-MR_Return_Loss.lltx", f, "CEI_Diff_NonVSR_28G-SR-MR_Return_Loss.lltx", 12, 5e7, -12, xm, NonVsr(-12, 12, x2, xm), f, NonVsr(-12, 12, x2, f) };
            f = 10e9; x2 = 0.75 * f; xm = x2 + (f - x2) / 2;
            yield return new object[] { "CEI_Diff_NonVSR_Custom.lltx", f, "CEI_Diff_NonVSR_Custom.lltx", 12, 1e8, -8, xm, NonVsr(-8, 16.6, x2, xm), f, NonVsr(-8, 16.6, x2, f) };

            // The middle point at 16e9 gives Y = -6 + 9.2*log10(32/28), about -5.467.
            f = 28e9; xm = 4e9 + 12e9;
            yield return new object[] { "CEI_Diff_VSR_28G_Return_Loss.lltx", f, "CEI_Diff_VSR_28G_Return_Loss", 12, 5e7, -11, xm, Vsr(f, xm), f, Vsr(f, f) };
            f = 56e9; x2 = 0.75 * f; xm = x2 + (f - x2) / 2;
            // The 56G row expects the 28G Name attribute and the NonVSR-style start (1e8, -8),
            // with x2 = 42e9 and xm = 49e9, while its Y values come from the VSR formula.
            yield return new object[] { "CEI_Diff_VSR_56G.lltx", f, "CEI_Diff_VSR_28G_Return_Loss", 12, 1e8, -8, xm, Vsr(f, xm), f, Vsr(f, f) };

            f = 28e9;
            // The first Y depends on f: -25 + 20*5e7/28e9 is about -24.964.
            yield return new object[] { "CEI_CM_To_Diff_VSR_28G_Return_Loss.lltx", f, "CEI_CM_To_Diff_VSR_28G_Return_Loss", 3, 5e7, -25 + 20 * 5e7 / f, f / 2, -15, f, -12 };
            f = 26.56e9;
            yield return new object[] { "CEI_Diff_To_CM_VSR_28G_Return_Loss.lltx", f, "CEI_Diff_To_CM_VSR_28G_Return_Loss", 3, 5e7, -25 + 20 * 5e7 / f, f / 2, -15, f, -12 };

            // SFF rows are given 1e9 as the frequency, but their expected points are fixed and end
            // at 11.1 GHz.
            yield return new object[] { "SFF_Common_Mode_Output_Return_Loss.lltx", 1e9, "SFF_Common_Mode_Output_Return_Loss", 3, 1e7, -6.984, 2.5e9, -3, 11.1e9, -3 };
            // -6.68 + 12.1*log10(x/5.5 GHz) over ten steps of 0.91 GHz from 2 GHz
            yield return new object[] { "SFF_Host_Diff_Output_Return_Loss.lltx", 1e9, "SFF_Host_Diff_Output_Return_Loss", 12, 1e7, -12, 6.55e9, -6.68 + 12.1 * Math.Log10(6.55 / 5.5), 11.1e9, -6.68 + 12.1 * Math.Log10(11.1 / 5.5) };
            // -12 + 2*sqrt(x in GHz) up to 4.1 GHz, then -6.3 + 13*log10(x/5.5 GHz)
            yield return new object[] { "SFF_Module_Diff_Output_Return_Loss.lltx", 1e9, "SFF_Module_Diff_Output_Return_Loss", 12, 1e7, -11.8, 4.1e9, -12 + 2 * Math.Sqrt(4.1), 11.1e9, -6.3 + 13 * Math.Log10(11.1 / 5.5) };
            yield return new object[] { "SFF_Diff_To_CommonMode_Return_Loss.lltx", 1e9, "SFF_Diff_To_CommonMode_Return_Loss", 2, 1e8, -10, 11.1e9, -10, 11.1e9, -10 };
        }

        [Theory]
        [MemberData(nameof(Lines))]
        public void WritesTheLimitLine(string name, double freq, string written, int count,
            double firstX, double firstY, double middleX, double middleY, double lastX, double lastY)
        {
            string path = OutputPath();
            // The "R" format with the invariant culture gives a string that parses back to the
            // same double and always uses a dot as the decimal separator. EndsWith requires the
            // completion line to be the last thing printed.
            Assert.EndsWith(Completed, Run(name, freq.ToString("R", CultureInfo.InvariantCulture), path));

            XElement data = XDocument.Load(path).Root;
            // Deleting right after loading removes the temp file before any later assertion can
            // fail and skip cleanup.
            File.Delete(path);
            Assert.Equal(written, (string)data.Attribute("Name"));
            var points = data.Element("CLimitLine").Elements("CLimitLinePoint")
                .Select(p => (X: double.Parse((string)p.Attribute("X"), CultureInfo.InvariantCulture),
                              Y: double.Parse((string)p.Attribute("Y"), CultureInfo.InvariantCulture)))
                .ToList();
            Assert.Equal(count, points.Count);
            // The checked indices are 0, count/2 and count-1: for count 12 that is 0, 6 and 11,
            // and for count 3 it is 0, 1 and 2.
            var expected = new[] { (firstX, firstY, 0), (middleX, middleY, count / 2), (lastX, lastY, count - 1) };
            foreach (var (x, y, index) in expected)
            {
                // Both checks use absolute tolerances: X must match within 1e-3 and Y within 1e-6.
                Assert.Equal(x, points[index].X, 1e-3);
                Assert.Equal(y, points[index].Y, 1e-6);
            }
        }

        /// <summary>
        /// The empty InlineData gives an empty args array, so the program runs with no arguments at
        /// all. The second row passes "28GHz", which is not a plain number.
        /// </summary>
        [Theory]
        [InlineData()]
        [InlineData("CEI_Diff_VSR_28G_Return_Loss.lltx", "28GHz")]
        public void ReportsBadArgumentsAndWritesNoFile(params string[] args)
        {
            string path = OutputPath();
            // The output path is appended only when other arguments exist, so the first case stays
            // fully empty.
            string output = Run(args.Length == 0 ? args : args.Append(path).ToArray());

            Assert.Contains("Error thrown", output);
            // Even after an error, the completion line must still be the last output.
            Assert.EndsWith(Completed, output);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void UnknownNameWritesNoFile()
        {
            string path = OutputPath();
            string output = Run("Unknown_Return_Loss.lltx", "28e9", path);

            // An unrecognized name is expected to produce no error text and no file, only the
            // normal completion line.
            Assert.DoesNotContain("Error thrown", output);
            Assert.EndsWith(Completed, output);
            Assert.False(File.Exists(path));
        }
    }
}
