using System.Reactive.Linq;

namespace Save_n_carry.Interfaces
{
    public interface IConfig
    {
        /// <summary>
        /// Method to save a small Textfile to app local memory
        /// </summary>
        /// <param name="filename">file name you want to give</param>
        /// <param name="text">content to file</param>
        void SaveText(string filename, string text);

        /// <summary>
        /// Method to load a small Textfile to from local memory
        /// </summary>
        /// <param name="filename">file name you want to load</param>
        /// <returns>content inside file</returns>
        string LoadText(string filename);
    }
}
