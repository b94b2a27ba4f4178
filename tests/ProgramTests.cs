/*
 * Tests run the compiled console program under mono as a child process, type lines into its
 * standard input and check what it prints. Run writes all input at once and closes the stream,
 * then reads the whole output before waiting for the exit. TextAfter and PrintedArray pull values
 * from the output by the fixed prefixes, and Parse reads them. The tests cover re-prompting on bad
 * entries, the minimum, the sum between the first and last positive values, and zeros coming
 * first.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ConsoleApplication1.Tests
{
    // Each test starts ConsoleApplication1.exe under Mono, types its input and reads what it prints.
    public class ProgramTests
    {
        const string BadEntry = "Введённые данные неверны, повторите попытку";
        const string MinPrefix = "Минимальный элемент массива: ";
        const string SumPrefix = "Сумма эл. массива между первым и последним положительным элементом равна ";
        const string ArrayHeader = "Отсортированный массив:";

        static (string Output, int ExitCode) Run(string input)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppContext.BaseDirectory, "ConsoleApplication1.exe") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                UseShellExecute = false,
            };
            // Sets a UTF-8 locale for the child, matching the UTF-8 decoding of its output.
            start.Environment["LANG"] = "C.UTF-8";
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(input);
                // Closing input means any further read by the program hits end of stream instead
                // of blocking.
                process.StandardInput.Close();
                // Reading everything before WaitForExit keeps a full output pipe from stalling the
                // child.
                string output = process.StandardOutput.ReadToEnd();
                // Fails the test if the process is still running after 30 seconds.
                Assert.True(process.WaitForExit(30000), "the program did not end");
                return (output, process.ExitCode);
            }
        }

        /// <summary>
        /// Invariant culture means a '.' decimal separator is expected in printed numbers.
        /// </summary>
        static double Parse(string text) => double.Parse(text, CultureInfo.InvariantCulture);

        // The text that follows prefix, on the next line where prefix ends its own.
        static string TextAfter(string output, string prefix)
        {
            int i = output.IndexOf(prefix);
            Assert.True(i >= 0, "no \"" + prefix + "\" in:\n" + output);
            // For "prefix\n1 2 3\n" the rest starts "\n1 2 3", so the leading newline is trimmed
            // and "1 2 3" is returned.
            return output.Substring(i + prefix.Length).TrimStart('\n').Split('\n')[0].Trim();
        }

        static double[] PrintedArray(string output) =>
            TextAfter(output, ArrayHeader).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(Parse).ToArray();

        [Fact]
        public void BadEntriesReprompt_AndTheFifthEndsWithACountdown()
        {
            // Four entries (abc, -3, 0, 1.5) are rejected and then 3 is accepted, so three values
            // are printed.
            var (output, _) = Run("abc\n-3\n0\n1.5\n3\n");
            Assert.Equal(4, output.Split(BadEntry).Length - 1);
            Assert.Equal(3, PrintedArray(output).Length);

            // Five rejected entries (a, -1, b, an empty line, c) end the run, so the trailing 3 is
            // never read.
            var (ended, exitCode) = Run("a\n-1\nb\n\nc\n3\n");
            Assert.Equal(0, exitCode);
            int three = ended.IndexOf("Программа закроется через 3 с.");
            int two = ended.IndexOf("Программа закроется через 2 с.");
            int one = ended.IndexOf("Программа закроется через 1 с.");
            Assert.True(three >= 0 && three < two && two < one, ended);
            Assert.DoesNotContain(MinPrefix, ended);
        }

        [Fact]
        public void MinimumIsTheSmallestPrintedValue()
        {
            var (output, _) = Run("20\n");
            Assert.Equal(PrintedArray(output).Min(), Parse(TextAfter(output, MinPrefix)));
        }

        [Fact]
        public void SumIsTakenStrictlyBetweenTheFirstAndTheLastPositive_OrItsMessageIsPrinted()
        {
            // The zero move reorders the printed array where it holds a 0, so such a run is retried.
            double[] values;
            string output;
            int tries = 0;
            do
            {
                output = Run("20\n").Output;
                values = PrintedArray(output);
            }
            while (values.Contains(0) && ++tries < 10);
            int first = Array.FindIndex(values, v => v > 0);
            int last = Array.FindLastIndex(values, v => v > 0);
            // For [-1, 2, -3, 4, 5], first is 1 and last is 4, so -3 + 4 = 1 is expected.
            double expected = values.Skip(first + 1).Take(last - first - 1).Sum();
            // The printed sum is compared to 9 decimal places.
            Assert.Equal(expected, Parse(TextAfter(output, SumPrefix)), 9);

            // With two elements the number of positives alone picks the message, and no sum is printed.
            string[] messages =
            {
                "В массиве нет положительных элементов",
                "В массиве только один положительный элемент",
                "Последнее положительное идет сразу за первым",
            };
            for (int run = 0; run < 10; run++)
            {
                output = Run("2\n").Output;
                int positives = PrintedArray(output).Count(v => v > 0);
                // With two values the count of positives is 0, 1 or 2, so it indexes messages, and
                // exactly that message must appear.
                Assert.Equal(new[] { messages[positives] }, messages.Where(output.Contains));
                Assert.DoesNotContain(SumPrefix, output);
            }
        }

        [Fact]
        public void ZerosStandBeforeEveryOtherValue()
        {
            double[] values = PrintedArray(Run("5000\n").Output);
            Assert.Equal(5000, values.Length);
            int zeros = values.Count(v => v == 0);
            Assert.True(zeros > 0, "no zero came about in 5000 values");
            // Every zero comes first exactly when the first zeros-many values are all 0.
            Assert.All(values.Take(zeros), v => Assert.Equal(0, v));
        }
    }
}
