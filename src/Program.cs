/*
 * Reads a positive count N, fills an array of N random values, prints the minimum, then sums the
 * elements strictly between the first and last positive ones, and finally moves zeros to the front
 * before printing the array. Main relies on parse returning at least one, so massiv[0] always
 * exists.
 */
using System;
using System.Threading;

namespace ConsoleApplication1
{
    class Program
    {
        /// <summary>
        /// Reads a positive integer, re-prompting after each bad entry; after the fifth failure
        /// it counts down and ends the process, so it only returns a value that parsed as one or
        /// more.
        /// </summary>
        private static int parse(string message)
        {
            Console.Write(message);
            string str = "";
            // The attempt counter starts at 1, so the fifth failure raises it to 6 and triggers
            // the exit.
            int t = 1;
            int result = 1;
            bool notCorrect;
            do
            {
                try
                {
                    // True means the entry is accepted; the catch sets it to false to repeat the
                    // loop.
                    notCorrect = true;
                    str = Console.ReadLine();
                    result = int.Parse(str);
                    // Zero or a negative number is thrown so that it goes through the same catch path
                    // as text that fails to parse.
                    if (result <= 0)
                    {
                        throw new ArithmeticException();
                    }

                }
                catch
                {
                    // The bare catch handles parse format or overflow errors, a null line at end
                    // of input, and the ArithmeticException thrown for values below one.
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.Beep(300, 600);
                    Console.WriteLine("Введённые данные неверны, повторите попытку");
                    Console.ForegroundColor = ConsoleColor.Gray;
                    // Re-prints the prompt so the next ReadLine follows it.
                    Console.Write(message);
                    notCorrect = false;
                    t++;
                    if (t > 5)
                    {
                        // Counts down 3, 2, 1 at one-second intervals, then Environment.Exit ends
                        // the process, so parse never returns after this branch.
                        for (int i = 3; i > 0; i--)
                        {
                            Console.Clear();
                            Console.WriteLine("Программа закроется через {0} с.  ", i);
                            Thread.Sleep(1000);
                        }
                        Console.Clear();
                        Console.ForegroundColor = ConsoleColor.Gray;
                        Environment.Exit(0);

                    }
                }

                Console.ForegroundColor = ConsoleColor.Gray;
            }
            while (!notCorrect && t <= 5);
            return result;
        }
        static void Main(string[] args)
        {
            int N = parse("Введите количество элементов массива \nN = ");
            Random random = new Random();
            double[] massiv = new double[N];
            for (int i = 0; i < N; i++)
            {
                // Each operand is 0.0 to 50.0 after rounding, so elements lie in -50.0 to 50.0 and
                // can be exactly zero when a equals b.
                double a = Math.Round(random.Next(0, 50) + random.NextDouble(), 1);
                double b = Math.Round(random.Next(0, 50) + random.NextDouble(), 1);
                massiv[i] = a - b;
            }
            double min = massiv[0];
            for (int i = 0; i < N; i++)
            {
                if (massiv[i] < min)
                    min = massiv[i];
            }
            Console.WriteLine("Минимальный элемент массива: " + min);
            // Infinity cannot occur among elements bounded by ±50, so equality with it means no
            // positive element has been found yet; the loop condition stops at the first hit.
            double notFound = double.PositiveInfinity;
            double firstPos = notFound;
            int lastPosId = 0;
            int firstPosId = 0;
            for (int i = 0; i < N && firstPos == notFound; i++)
            {
                if (massiv[i] > 0)
                {
                    firstPos = massiv[i];
                    firstPosId = i;
                }
            }
            double lastPosNum = notFound;
            // Scans from the end so the first hit is the last positive element.
            for (int i = N - 1; i >= 0 && lastPosNum == notFound; i--)
            {
                if (massiv[i] > 0)
                {
                    lastPosId = i;
                    lastPosNum = massiv[i];
                }


            }
            bool calculate = true;
            if (firstPos == notFound)
            {
                Console.WriteLine("В массиве нет положительных элементов");
                calculate = false;
            }
            else if (firstPosId == lastPosId)
            {
                Console.WriteLine("В массиве только один положительный элемент");
                calculate = false;
            }
            // With no positives or a single one, the two ids are equal, so this check cannot also
            // fire.
            if (((firstPosId + 1) == lastPosId))
            {
                Console.WriteLine("Последнее положительное идет сразу за первым");
                calculate = false;
            }
            if (calculate)
            {
                double summa = 0;
                // For example, [-1, 2, -3, 0.5, 4] gives ids 1 and 4, so the sum is -3 + 0.5 =
                // -2.5.
                for (int i = (firstPosId + 1); i < lastPosId; i++)
                {
                    summa += massiv[i];
                }
                Console.WriteLine("Сумма эл. массива между первым и последним положительным элементом равна " + summa);
            }
            // wi is the next front slot for a zero, and each zero found swaps with that slot. For
            // example, [1.2, 0, 3.4, 0] becomes [0, 0, 3.4, 1.2]: the zeros are grouped at the
            // front, but the other values are not sorted.
            int wi = 0;
            for (int i = 0; i < N; i++)
            {
                if(massiv[i]==0)
                {
                    massiv[i] = massiv[wi];
                    massiv[wi] = 0;
                    wi++;
                }
            }
            Console.WriteLine("Отсортированный массив:");
            foreach (double element in massiv)
            {
                Console.Write(element + "  ");
            }
            Console.WriteLine();
        }
    }
}
