// Written for this repo in place of the maker's FileSystem plugin (not in the repo), rebuilt from its callers.
namespace Plugin.FileSystem.Abstractions
{
    /// <summary>
    /// A folder or file of the app's storage; the app only reads its full path.
    /// </summary>
    public class FileSystemItem
    {
        public FileSystemItem(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
