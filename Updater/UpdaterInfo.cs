namespace Updater
{
    // updater.json on the deploy server: the files of an update and the installers it needs first.
    public class UpdaterInfo
    {
        /// <summary>
        /// Both lists start empty, so a new UpdaterInfo never has null Files or Dependencies.
        /// </summary>
        public List<UpdateFile> Files { get; set; } = new();
        public List<UpdateDependency> Dependencies { get; set; } = new();
    }

    public class UpdateFile
    {
        public string Name { get; set; } = "";
        public long Size { get; set; }
    }

    public class UpdateDependency
    {
        public string Name { get; set; } = "";
        public string File { get; set; } = "";
        public string? Arguments { get; set; }
    }
}
