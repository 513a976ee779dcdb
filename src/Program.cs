/*
 * Builds a return-loss limit-line file from three command-line arguments: a template name, a
 * frequency and an output path. Main walks one chain of name comparisons. The matching branch
 * fills shared double locals with frequency/limit pairs and writes them as a CLimitLineTestData
 * XML document holding one upper-limit CLimitLine. The pairs are fixed, scaled from the frequency
 * argument, or sampled from a log10 or square-root formula at evenly spaced X values. The thread
 * culture is set before anything else because both parsing the frequency and printing every
 * coordinate depend on it, and any exception ends in a single handler that sets exit code 1.
 */
using System;
using System.IO;
using System.Globalization;
using System.Threading;

namespace ReturnLossLimitGeneration
{
    /// <summary>
    /// Holds only the entry point; all working state lives in Main's locals.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Expects the template name, a frequency parsed as a double, and the output path. X values
        /// share the unit of the constants below (10000000 for the 10MHz start), so args[1] is
        /// given in that unit, e.g. 28e9 or 28000000000.
        /// </summary>
        static void Main(string[] args)
        {
            // One try block spans the whole run, so argument, parse and file errors all reach the
            // single catch below.
            try
            {
                // set to English (PC might be Korean)
                CultureInfo customCulture = new CultureInfo("en-US");
                customCulture.NumberFormat.NumberDecimalSeparator = ".";
                customCulture.NumberFormat.NumberGroupSeparator   = ",";
                // The culture set here governs both directions: double.Parse on args[1] reads '.'
                // as the decimal point, and every double concatenated into the XML is formatted
                // with '.' whatever the machine's regional settings are.
                Thread.CurrentThread.CurrentCulture = customCulture;

                string  fileName, outputFileName;
                int     i;
                double  freq;

                // Scratch doubles shared by every branch. A name such as y4 or y7 means different
                // things per branch (a point's Y, a frequency ratio, an X offset), and C#'s
                // definite-assignment rule makes each branch assign whatever it writes.
                double  x1, y1,  x2, y2, x3, y3, x4, y4, x5, y5, x6, y6, x7, y7, x8, y8, x9, y9, x10, y10, x11, y11, x12, y12;
                double  x13, y13, x14, y14, x15, y15, x16, x17, x18, x19, y17, y18, y19, y20, y21, f, step;

                StreamWriter sw;
                // Echoing all three arguments first means that fewer than three arguments fail
                // here with an index exception, before anything is parsed or written.
                Console.WriteLine (args[0] + "\n " + args[1] + "\n " + args[2]);

                fileName = args[0];
                // NumberStyles for double.Parse allow exponents and group separators, so "28e9" is
                // accepted and a comma is taken as a group separator: "2,5" parses as 25, not 2.5.
                freq = double.Parse(args[1]);
                outputFileName = args[2];

                // Only a backslash counts as a directory separator. For "out\\a.lltx" the folder
                // "out" is created if missing. With no backslash, or only a leading one (i == 0),
                // no directory is created.
                i = outputFileName.LastIndexOf("\\");
                if (i > 0 && !Directory.Exists(outputFileName.Substring(0, i))) Directory.CreateDirectory(outputFileName.Substring(0, i));

                // Names are compared with ==, which is exact and case-sensitive. A name that
                // matches no branch writes no file, yet the run still prints the completion
                // message and leaves the exit code at 0.
                if (fileName == "CEI_Common_Mode_Output_6G_Return_Loss.lltx")
                {
                    x1 = 10000000;                   y1 = -6;
                    // With freq = 6e9, the flat -6 line runs from 1e7 to 4.5e9.
                    x2 = 0.75 * freq;                y2 = -6;

                    // File.CreateText replaces any existing file at the path, and the using block
                    // disposes the writer even if a WriteLine throws; every branch writes the same
                    // way.
                    using (sw = File.CreateText(outputFileName))
                    {
                        // Every branch writes the same skeleton: a root named for the template and
                        // one CLimitLine named Upper Limit with IsMaxLine True, holding the points
                        // in the order they are written.
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Common_Mode_Output_6G_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        // Doubles are turned into attribute text by plain concatenation under the
                        // culture set at the start; no format string controls the digits.
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else
                    if (fileName == "CEI_Common_Mode_Output_11G-LRMR_Return_Loss.lltx")
                {
                    // rev3 rule: start decay at 10MHz
                    x1 = 10000000;                   y1 = -6;
                    // The X end is the frequency argument itself, where the 6G branch uses 0.75
                    // times it and the SR branch 1.5 times it.
                    x2 = freq;                       y2 = -6;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Common_Mode_Output_11G-LRMR_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else
                    if (fileName == "CEI_Common_Mode_Output_11G-SR_Return_Loss.lltx")
                {
                    x1 = 10000000;                   y1 = -6;
                    // With freq = 10e9, the flat line ends at 1.5e10.
                    x2 = 1.5 * freq;                 y2 = -6;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Common_Mode_Output_11G-SR_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else
                    // rev3 rule: start decay at 50MHz
                    if (fileName == "CEI_Common_Mode_Output_25G-LR_Return_Loss.lltx")
                {
                    x1 = 50000000;                   y1 = -6;
                    // The second X is the fixed 10e9, which is stored in x4. x12 is 1 Hz past it,
                    // so the -6 and -4 segments form a near-vertical step instead of a slope.
                    x4 = 10000000000;               x12 = x4 + 1;
                    // x2 itself is never written; it only supplies x3, the end of the -4 segment.
                    // The four X values ascend only when freq is above x12, that is above
                    // 10000000001.
                    x2 = freq;                       y2 = -6;
                    y3 = -4;                         x3 = x2;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Common_Mode_Output_25G-LR_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x4 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x12 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("   </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else
                    if (fileName == "CEI_Common_Mode_Output_28G-SR-MR_Return_Loss.lltx")
                {
                    // Same four-point step as the 25G-LR branch, -6 up to 1e10 and -4 from 1e10+1
                    // to freq; only the Name differs.
                    x1 = 50000000;                   y1 = -6;
                    x4 = 10000000000;               x12 = x4 + 1;
                    x2 = freq;                       y2 = -6;
                    y3 = -4;                         x3 = x2;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Common_Mode_Output_28G-SR-MR_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x4 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x12 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }

                else
                    if (fileName == "CEI_Common_Mode_Output_28G-VSR_Return_Loss.lltx")
                {
                    // revise to be valid based at 25GHz to 30GHz (revision 3)
                    x1 = 25000000000;                   y1 = -2;
                    // freq is ignored in this branch, so the output is the same for any args[1].
                    x2 = 30000000000;                   y2 = -2;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Common_Mode_Output_28G-VSR_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else
                    if (fileName.Contains("CEI_Diff_NonVSR"))
                {
                    // Defaults, used when the name contains CEI_Diff_NonVSR but equals none of the
                    // exact names tested below: a flat -8 up to 0.75 times freq, then the curve up
                    // to freq with a = 16.6.
                    x1 = .1e9;     y1 = -8;
                    x2 = .75 * freq;     y2 = -8;
                    x3 = freq;           y3 = -8;

                    double a;

                    // a is the rise in dB per decade of the curved segment: each curve Y is y3 + a
                    // * log10(x / x2).
                    a = 16.6;

                    if (fileName == "CEI_Diff_NonVSR_6G_Return_Loss.lltx")
                    {
                        // Each exact name overrides the defaults; the 6G and 11G-LR-MR names set
                        // the same values the defaults already hold.
                        x1 = 100000000;                  y1 = -8;
                        x2 = 0.75 * freq;                y2 = -8;
                        x3 = freq;                       y3 = -8;

                        a = 16.6;
                    }
                    else
                        if (fileName == "CEI_Diff_NonVSR_11G-LR-MR_Return_Loss.lltx")
                    {
                        x1 = 100000000;                  y1 = -8;
                        x2 = 0.75 * freq;                y2 = -8;
                        x3 = freq;                       y3 = -8;

                        a = 16.6;
                    }
                    else
                            if (fileName == "CEI_Diff_NonVSR_11G-SR_Return_Loss.lltx")
                    {
                        x1 = 100000000;                  y1 = -8;
                        x2 = 0.75 * freq;                y2 = -8;
                        // 11G-SR differs only in ending the curve at 1.5 times freq instead of at
                        // freq.
                        x3 = 1.5 * freq;                 y3 = -8;

                        a = 16.6;
                    }
                    else
                                if (fileName == "CEI_Diff_NonVSR_25G-LR_Return_Loss.lltx")
                                {
                                    // changed to 50MHz - 31.25GHz.  The break point is now computed from .1714 times FS (5.35GHz)
                                    x1 = 50000000;                   y1 = -12;
                                    // With freq = 31.25e9, x2 is about 5.356e9 and the last curve
                                    // point is -12 + 12 * log10(5.834), about -2.81.
                                    x2 = 0.1714 * freq;              y2 = -12;
                                    x3 = freq;                          y3 = -12;

                                    a = 12;
                                }
                                else
                                    if (fileName == "CEI_Diff_NonVSR_28G-SR-MR_Return_Loss.lltx")
                                    {
                                        // 28G-SR-MR uses the same start, break, end and slope as
                                        // 25G-LR.
                                        x1 = 50000000;                   y1 = -12;
                                        x2 = 0.1714 * freq;              y2 = -12;
                                        x3 = freq;                          y3 = -12;

                                        a = 12;
                                    }

                    // The span from x2 to x3 is cut into ten equal steps. For k = 1 to 10, y7
                    // holds k * (x3 - x2) / 10, and each curve X is x2 plus that offset.
                    y7 = (x3 - x2) / 10; // nonVSR limit has 10 points

                    x4 = x2 + y7;                                                      // first decade
                    // y4 is the ratio to the break frequency, so the curve passes through y3 at
                    // x2. Since y2 equals y3 in every case, it joins the flat segment without a
                    // jump. With freq = 6e9: x2 = 4.5e9, x4 = 4.65e9, ratio 1.0333, y5 = -8 + 16.6
                    // * 0.01424, about -7.76.
                    y4 = (x4 / x2);
                    y5 = y3 + a * Math.Log10 (y4);

                    y7 = 2 * (x3 - x2) / 10; // nonVSR limit has 10 points

                    x5 = x2 + y7;                                                      // second decade
                    y4 = (x5 / x2);
                    y6 = y3 + a * Math.Log10 (y4);


                    y7 = 3 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x6 = x2 + y7;                                      // third decade
                    y4 = (x6 / x2);
                    // The third point's Y is kept in y15, which the writer below pairs with x6.
                    y15 = y3 + a * Math.Log10 (y4);


                    y7 = 4 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x7 = x2 + y7;                                      // fourth decade
                    y4 = (x7 / x2);
                    y8 = y3 + a * Math.Log10 (y4);


                    y7 = 5 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x8 = x2 + y7;                                      // fifth decade
                    y4 = (x8 / x2);
                    y9 = y3 + a * Math.Log10 (y4);

                    y7 = 6 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x9 = x2 + y7;                                      // sixth decade
                    y4 = (x9 / x2);
                    y10 = y3 + a * Math.Log10 (y4);

                    y7 = 7 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x10 = x2 + y7;                                      // seventh decade
                    y4 = (x10 / x2);
                    y11 = y3 + a * Math.Log10 (y4);

                    y7 = 8 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x11 = x2 + y7;                                      // eighth decade
                    y4 = (x11 / x2);
                    y12 = y3 + a * Math.Log10 (y4);

                    y7 = 9 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    x12 = x2 + y7;                                      // ninth decade
                    y4 = (x12 / x2);
                    y13 = y3 + a * Math.Log10 (y4);

                    y7 = 10 * (x3 - x2) / 10; // nonVSR limit has 10 points
                    // At k = 10 the offset is the whole span, so x13 equals x3. For freq = 6e9 the
                    // ratio is 1.3333 and y14 = -8 + 16.6 * 0.1249, about -5.93.
                    x13 = x2 + y7;                                      // tenth decade
                    y4 = (x13 / x2);
                    y14 = y3 + a * Math.Log10 (y4);


                    using (sw = File.CreateText(outputFileName))
                    {
                        // Name here is the full first argument, including its .lltx extension,
                        // where the other branches write a fixed name.
                        sw.WriteLine("<CLimitLineTestData Name=\""+fileName+"\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        // Twelve points in ascending X: the start, the break at x2, then the ten
                        // curve points, the last of which is written at x3 (equal to x13).
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x4 + "\"   Y=\"" + y5 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x5 + "\"   Y=\"" + y6 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x6 + "\"   Y=\"" + y15 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x7 + "\"   Y=\"" + y8 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x8 + "\"   Y=\"" + y9 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x9 + "\"   Y=\"" + y10 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x10 + "\"   Y=\"" + y11 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x11 + "\"   Y=\"" + y12 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x12 + "\"   Y=\"" + y13 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y14 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else if (fileName.Contains("CEI_Diff_VSR"))
                {
                    // Defaults for a name that contains CEI_Diff_VSR but is not the 28G name: a
                    // flat -8 from 1e8 to 0.75 times freq, then the curve up to freq.
                    x1 = .1e9;     y1 = -8;
                    x2 = .75 * freq;     y2 = -8;
                    x3 = freq;           y3 = -8;

                    if (fileName == "CEI_Diff_VSR_28G_Return_Loss.lltx")
                    {
                        x1 = 50000000;                   y1 = -11;
                        // For the 28G name the break is freq / 7; with freq = 28e9 that is 4e9.
                        x2 = freq / 7;              y2 = -11;
                        x3 = freq;                          y3 = -11;
                    }

                    double a = -6;        // at -6dB ref 7GHz

                    // Each curve point is a + b * log10(2x / freq), so Y equals a where x is half
                    // the frequency argument and rises b dB per decade.
                    double b = 9.2;

                    step = (x3 - x2) / 10 ;

                    x4 = x2 + step;                                                      // first decade
                    // Unlike the NonVSR branch, the curve is not anchored at x2. With freq = 28e9
                    // the step is 2.4e9, x4 = 6.4e9 and y4 = -6 + 9.2 * log10(0.457), about -9.13.
                    // At x2 = 4e9 the same formula gives about -11.0, meeting the -11 flat
                    // segment.
                    f = 2 * x4 / freq;
                    y4 = (a + b * Math.Log10 (f));

                    x5 = x2 + 2 * step;                                                      // second decade
                    f = 2 * x5 / freq;
                    y5 = (a + b * Math.Log10(f));


                    x6 = x2 + 3 * step;                                      // third decade
                    f = 2 * x6 / freq;
                    y6 = (a + b * Math.Log10(f));


                    x7 = x2 + 4 * step;                                      // fourth decade
                    f = 2 * x7 / freq;
                    y15 = (a + b * Math.Log10(f));


                    x8 = x2 + 5 * step;                                      // fifth decade
                    f = 2 * x8 / freq;
                    y8 = (a + b * Math.Log10(f));

                    x9 = x2 + 6 * step;                                      // sixth decade
                    f = 2 * x9 / freq;
                    y9 = (a + b * Math.Log10(f));

                    x10 = x2 + 7 * step;                                      // seventh decade
                    f = 2 * x10 / freq;
                    y10 = (a + b * Math.Log10(f));

                    x11 = x2 + 8 * step;                                      // eighth decade
                    f = 2 * x11 / freq;
                    y11 = (a + b * Math.Log10(f));

                    x12 = x2 + 9 * step;                                      // ninth decade
                    f = 2 * x12 / freq;
                    y12 = (a + b * Math.Log10(f));


                    // x13 = x2 + 10 * step equals freq, so f = 2 and y13 = -6 + 9.2 * 0.301, about
                    // -3.23; that Y is written at x3.
                    x13 = x2 + 10 * step;                                      // tenth decade
                    f = 2 * x13 / freq;
                    y13 = (a + b * Math.Log10(f));


                    using (sw = File.CreateText(outputFileName))
                    {
                        // The Name is fixed to the 28G name for every name that reaches this
                        // branch.
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Diff_VSR_28G_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x4 + "\"   Y=\"" + y4 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x5 + "\"   Y=\"" + y5 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x6 + "\"   Y=\"" + y6 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x7 + "\"   Y=\"" + y15 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x8 + "\"   Y=\"" + y8 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x9 + "\"   Y=\"" + y9 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x10 + "\"   Y=\"" + y10 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x11 + "\"   Y=\"" + y11 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x12 + "\"   Y=\"" + y12 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y13 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else if (fileName == "CEI_CM_To_Diff_VSR_28G_Return_Loss.lltx")
                {
                    // Y grows linearly with x / freq rather than logarithmically. With freq =
                    // 28e9, y1 = -25 + 20 * (5e7 / 28e9), about -24.96, and y2 at 14e9 is -25 + 10
                    // = -15. The third point is a fixed -12 at freq.
                    x1 = 50000000;     y1 = -25 + 20 * (x1 / freq);
                    x2 = .5 * freq;          y2 = -25 + 20 * (x2 / freq);
                    x3 = freq;           y3 = -12;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_CM_To_Diff_VSR_28G_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }

                }
                else if (fileName == "CEI_Diff_To_CM_VSR_28G_Return_Loss.lltx")
                {
                    // Same three points as the CM-to-Diff branch; only the Name attribute differs.
                    x1 = 50000000;     y1 = -25 + 20 * (x1 / freq);
                    x2 = .5 * freq;          y2 = -25 + 20 * (x2 / freq);
                    x3 = freq;           y3 = -12;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"CEI_Diff_To_CM_VSR_28G_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else if (fileName == "SFF_Common_Mode_Output_Return_Loss.lltx")
                {
                    // The SFF branches ignore the frequency argument, and all their X values are
                    // constants. Here y1 works out to -7 + 1.6 * 0.01 = -6.984, and the line is -3
                    // from 2.5e9 to 11.1e9.
                    x1 = .01e9;     y1 = -7 + 1.6 * (x1 / 1e9);  // -7
                    x2 = 2.5e9;       y2 = -3;                        // -3
                    x3 = 11.1e9;       y3 = -3;                       // -3

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"SFF_Common_Mode_Output_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x3 + "\"   Y=\"" + y3 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else if (fileName == "SFF_Host_Diff_Output_Return_Loss.lltx")
                {
                    x1 = .01e9;     y1 = -12;            // rev 3   $STARTFREQ
                    x2 = 2.0e9;       y2 = -12;              // $T_Freq0
                    x3 = 11.1e9;       y3 = -12;             // $STOPFREQ

                    double z = -6.68;

                    double zz = 12.1;

                    // The curve is z + zz * log10(x / fc), so Y equals z at fc = 5.5e9 and rises
                    // zz dB per decade.
                    double fc = 5.5e9;

                    // The span is cut into ten steps of 0.91e9. x4 = 2.91e9 gives y4 = -6.68 +
                    // 12.1 * log10(0.529), about -10.03. At x2 the formula gives about -11.99,
                    // close to the flat -12.
                    step = (x3 - x2) / 10 ;

                    x4 = x2 + step;                                                      // first decade
                    f = x4 / fc;
                    y4 = (z + zz * Math.Log10(f));

                    x5 = x2 + 2 * step;                                                      // second decade
                    f = x5 / fc;
                    y5 = (z + zz * Math.Log10(f));


                    x6 = x2 + 3 * step;                                      // third decade
                    f = x6 / fc;
                    y6 = (z + zz * Math.Log10(f));


                    x7 = x2 + 4 * step;                                      // fourth decade
                    f = x7 / fc;
                    y15 = (z + zz * Math.Log10(f));


                    x8 = x2 + 5 * step;                                      // fifth decade
                    f = x8 / fc;
                    y8 = (z + zz * Math.Log10(f));

                    x9 = x2 + 6 * step;                                      // sixth decade
                    f = x9 / fc;
                    y9 = (z + zz *  Math.Log10(f));

                    x10 = x2 + 7 * step;                                      // seventh decade
                    f = x10 / fc;
                    y10 = (z + zz *  Math.Log10(f));

                    x11 = x2 + 8 * step;                                      // eighth decade
                    f = x11 / fc;
                    y11 = (z + zz *  Math.Log10(f));

                    x12 = x2 + 9 * step;                                      // ninth decade
                    f = x12 / fc;
                    y12 = (z + zz *  Math.Log10(f));


                    x13 = x2 + 10 * step;                                      // tenth decade
                    f = x13 / fc;
                    // x13 = 11.1e9 gives f of about 2.018 and y13 of about -2.99. Unlike the Diff
                    // VSR branch, the last point is written at x13 itself.
                    y13 = (z + zz *  Math.Log10(f));

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"SFF_Host_Diff_Output_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x4 + "\"   Y=\"" + y4 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x5 + "\"   Y=\"" + y5 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x6 + "\"   Y=\"" + y6 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x7 + "\"   Y=\"" + y15 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x8 + "\"   Y=\"" + y8 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x9 + "\"   Y=\"" + y9 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x10 + "\"   Y=\"" + y10 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x11 + "\"   Y=\"" + y11 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x12 + "\"   Y=\"" + y12 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x13 + "\"   Y=\"" + y13 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else if (fileName == "SFF_Module_Diff_Output_Return_Loss.lltx")
                {
                    x1 = .01e9;
                    step = (4.1e9 - x1) / 6;                                              // square root 10MHz - 4.1GHz
                    // The first segment is y = -12 + 2 * sqrt(x / 1e9), sampled at seven points
                    // across six equal steps of about 0.6817e9. x1 = 1e7 gives sqrt(0.01) = 0.1,
                    // so y1 = -11.8.
                    f = x1 / 1000000000;
                    y1 = (-12 + 2.0 * Math.Sqrt(f));

                    x4 = x1 + step;
                    f = x4 / 1000000000;                                                     // first decade
                    // x4 of about 0.6917e9 gives y4 = -12 + 2 * 0.832, about -10.34.
                    y4 = (-12 + 2.0 * Math.Sqrt(f));

                    x5 = x1 + 2 * step;      // second decade
                    f = x5 / 1000000000;
                    y5 = (-12 + 2.0 * Math.Sqrt(f));


                    x6 = x1 + 3 * step;      // third decade
                    f = x6 / 1000000000;
                    y6 = (-12 + 2.0 * Math.Sqrt(f));


                    x7 = x1 + 4 * step;      // fourth decade
                    f = x7 / 1000000000;
                    y15 = (-12 + 2.0 * Math.Sqrt(f));


                    x8 = x1 + 5 * step;      // fifth decade
                    f = x8 / 1000000000;
                    y8 = (-12 + 2.0 * Math.Sqrt(f));

                    x9 = x1 + 6 * step;      // sixth decade
                    f = x9 / 1000000000;
                    // x9 = x1 + 6*step lands on 4.1e9, which ends the square-root segment.
                    y9 = (-12 + 2.0 * Math.Sqrt(f));


                    // At x9 = 4.1e9 the square-root segment ends at -12 + 2 * 2.025, about -7.95.
                    // x13 and x14 bound the second segment; x13 itself is never written, since x9
                    // already sits there.
                    x13 = 4.1e9;                            // rev 3

                    x14 = 11.1e9;          // rev 3


                    // Five steps of 1.4e9 each. The log curve is -6.3 + 13 * log10(x / 5.5e9), so
                    // it equals -6.3 at x15 = 5.5e9.
                    step = (x14 - x13) / 5; // now 5 decameter (rev 3)

                    // Evaluated at 4.1e9, this formula would give about -7.96, within about 0.01
                    // of the square-root end, so the two segments nearly meet.
                    x15 = x13 + step;                                                      // first decade
                    f = x15 / 5.5e9;                                                        // rev 3
                    y17 = -6.3 + 13 * Math.Log10(f);

                    x16 = x13 + 2 * step;                                                      // second decade
                    f = x16 / 5.5e9;
                    y18 = (-6.3 + 13 * Math.Log10(f));


                    x17 = x13 + 3 * step;                                      // third decade
                    f = x17 / 5.5e9;
                    y19 = (-6.3 + 13 * Math.Log10(f));


                    x18 = x13 + 4 * step;                                      // fourth decade
                    f = x18 / 5.5e9;
                    y20 = (-6.3 + 13 * Math.Log10(f));


                    x19 = x13 + 5 * step;                                      // fifth decade
                    f = x19 / 5.5e9;
                    // x19 = 11.1e9 gives y21 = -6.3 + 13 * 0.305, about -2.34.
                    y21 = (-6.3 + 13 * Math.Log10(f));

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"SFF_Module_Diff_Output_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        // Twelve points: seven on the square-root segment (x1, x4 to x9), then
                        // five on the log segment (x15 to x19).
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x4 + "\"   Y=\"" + y4 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x5 + "\"   Y=\"" + y5 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x6 + "\"   Y=\"" + y6 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x7 + "\"   Y=\"" + y15 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x8 + "\"   Y=\"" + y8 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x9 + "\"   Y=\"" + y9 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x15 + "\"   Y=\"" + y17 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x16 + "\"   Y=\"" + y18 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x17 + "\"   Y=\"" + y19 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x18 + "\"   Y=\"" + y20 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x19 + "\"   Y=\"" + y21 + "\"     />");


                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
                else if (fileName == "SFF_Diff_To_CommonMode_Return_Loss.lltx")
                {
                    // A flat -10 from 1e8 to 11.1e9, independent of the frequency argument.
                    x1 = .1e9;     y1 = -10;                     // rev 3 .1 < to max freq
                    x2 = 11.1e9;       y2 = -10;

                    using (sw = File.CreateText(outputFileName))
                    {
                        sw.WriteLine("<CLimitLineTestData Name=\"SFF_Diff_To_CommonMode_Return_Loss\">");
                        sw.WriteLine("  <CLimitLine Name=\"Upper Limit\" IsMaxLine=\"True\">");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x1 + "\"   Y=\"" + y1 + "\"     />");
                        sw.WriteLine("      <CLimitLinePoint X=\"" + x2 + "\"   Y=\"" + y2 + "\"     />");
                        sw.WriteLine("  </CLimitLine>");
                        sw.WriteLine("</CLimitLineTestData>");
                        sw.Close();
                    }
                }
            }

            catch (Exception e)
            {
                // Every failure is reported here, including missing arguments, a parse error and
                // an I/O error. Execution then waits for Enter and still falls through to the
                // completion message, and the process exit code is 1, so a calling script sees
                // that no limit file was written.
                Console.WriteLine("Error thrown: \n" + e.Message + "\nOccur: ReturnLossLimitGeneration.");
                Environment.ExitCode = 1;
                Console.WriteLine("\nHit any key to continue");
                Console.ReadLine();
            }

            // Printed after success, after a failure, and when no branch matched, so this message
            // alone does not show that a file was written.
            Console.WriteLine("Return loss limit file completed");
        }
    }

}
