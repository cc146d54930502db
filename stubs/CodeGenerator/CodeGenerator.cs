// Stand-in for the external code generator CodeGenerator.exe, which is not to be had here.
// It takes the command line that OBRENEXDocBuilder gives it:
//   /build|/download|/emulation "<project>.obrenex" /out "<project>.obrenex.result"
// reads the project file and writes the result file: the mode and the number of items ([n]
// sections) it read. It generates no code.
using System;
using System.IO;
using System.Text.RegularExpressions;

static class CodeGenerator
{
    static int Main(string[] args)
    {
        if (args.Length != 4 || !Regex.IsMatch(args[0], "^/(build|download|emulation)$") || args[2] != "/out")
        {
            Console.Error.WriteLine("usage: CodeGenerator /build|/download|/emulation <project> /out <result>");
            return 1;
        }
        int items = Regex.Matches(File.ReadAllText(args[1]), @"^\[\d+\]\r?$", RegexOptions.Multiline).Count;
        File.WriteAllText(args[3], string.Format("Mode={0}\r\nItems={1}\r\n", args[0].Substring(1), items));
        return 0;
    }
}
