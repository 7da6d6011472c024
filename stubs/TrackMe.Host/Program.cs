// The stand-in phone's start (stubs/TrackMe.Host, see README): runs the app and reads commands
// from standard input until `quit` or the end of input.
using System;

namespace TrackMe.Host
{
    public static class Program
    {
        public static void Main()
        {
            var phone = Phone.Start();
            Console.Write(phone.Screen());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                string output;
                try
                {
                    output = phone.Execute(line);
                }
                catch (Exception ex)
                {
                    output = "error: " + ex.Message;
                }

                if (output == null)
                    break;
                if (output.Length > 0)
                    Console.WriteLine(output);
                Console.Write(phone.Screen());
            }
        }
    }
}
