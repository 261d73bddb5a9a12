/*
 * Thin static wrappers that write a whole text file, replacing any content, and read one back.
 */
using System.IO;

namespace fenvilin.hugins1.gateway
{
    public static class FileReadWrite
    {
        public static void WriteFile(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
