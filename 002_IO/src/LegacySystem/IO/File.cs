/*
 * Declares an empty File type with only a public parameterless constructor.
 */
using System.IO;

namespace LegacySystem.IO
{
    public class File
    {
        public File() { }
    }
}
