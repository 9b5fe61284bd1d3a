/*
 * Reads a block name, block ID and statement from the command line. It picks the parser by whether
 * the statement contains " AS " and prints the fields that parser filled. It returns 1 for a wrong
 * argument count and 0 otherwise.
 */
using System;
using Common;

namespace Example
{
    /// <summary>
    /// Parses one DEFINE or SPEC statement of a block and prints what was read. Usage:
    /// example BLOCKNAME BLOCKID "STATEMENT"
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A statement with spaces must be quoted so that it arrives as one argument.
            if (args.Length != 3)
            {
                Console.WriteLine("usage: example BLOCKNAME BLOCKID \"STATEMENT\"");
                return 1;
            }
            // The match is case-sensitive and needs the surrounding spaces, so "DUTY AS 20" goes
            // to DEFINE while a lowercase " as " falls through to Specification.
            if (args[2].Contains(" AS "))
            {
                // Both constructors take the statement first, followed by the block name and the
                // block ID.
                DEFINE define = new DEFINE(args[2], args[0], args[1]);
                Console.WriteLine("DEFINE main property: " + define.MainProperty);
                Console.WriteLine("first reference: " + define.FirstRefType + "=" + define.FirstRefID + " " + define.FirstRefProperty);
                Console.WriteLine("operator: " + define.OperatorName);
                Console.WriteLine("second reference: " + define.SecondRefType + "=" + define.SecondRefID + " " + define.SecondRefProperty);
            }
            else
            {
                Specification spec = new Specification(args[2], args[0], args[1]);
                Console.WriteLine("SPEC type: " + spec.SpecType);
                Console.WriteLine("primary: " + spec.PrimaryName + "=" + spec.PrimaryID + " " + spec.PrimaryPropertyName);
                Console.WriteLine("operator: " + spec.Operator);
                Console.WriteLine("reference: " + spec.ReferenceName + "=" + spec.ReferenceID + " " + spec.ReferencePropertyName);
                // When Value is null an empty string is printed.
                Console.WriteLine("value: " + (spec.Value == null ? string.Empty : spec.Value.Value.ToString()));
            }
            return 0;
        }
    }
}
