namespace MivaDor.Extensions.Example {
    using System;

    /// <summary>
    /// A short tour of <see cref="Ext"/>: each command-line argument goes through a few of its calls.
    /// </summary>
    public static class Program {
        public static void Main(String[] args) {
            Console.WriteLine("Arguments: " + args.JoinToString(" | "));
            foreach(var arg in args) {
                Console.WriteLine("{0}: as a number {1}, spaced \"{2}\", Base64 {3}, SHA-1 {4}", arg, arg.ParseIntOrDefault(-1), arg.TitleCaseToSpaced(), arg.ToBase64(), arg.ToSHA1Hash());
            }

            foreach(var pair in args.GetPairs()) {
                Console.WriteLine("{0} and {1}: characters in only one of them \"{2}\"", pair.First, pair.Second, new String(pair.First.StringDifference(pair.Second)));
            }
        }
    } // END class
} // END namespace
