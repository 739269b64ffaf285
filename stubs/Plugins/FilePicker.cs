// Stand-in for Plugin.FilePicker: reads the file whose path the user gives on the phone.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public byte[] DataArray { get; set; }
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        /// <summary>
        /// Set by the phone: asks the user the question and returns a file path (empty cancels).
        /// </summary>
        public static Func<string, Task<string>> Ask;

        public static IFilePicker Current { get; } = new PathFilePicker();

        class PathFilePicker : IFilePicker
        {
            public async Task<FileData> PickFile()
            {
                string path = Ask == null ? null : await Ask("Choose a file (its path, empty to cancel):");
                if (string.IsNullOrWhiteSpace(path))
                    return null;
                path = path.Trim();
                return new FileData
                {
                    FileName = Path.GetFileName(path),
                    FilePath = path,
                    DataArray = File.ReadAllBytes(path)
                };
            }
        }
    }
}
