/*
 * Bindable model of one video file in a list. Each property setter goes through SetField, which
 * raises PropertyChanged only when the value actually changes. The computed OriginalPath and
 * VideoId get extra notifications from the setters they depend on.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace MovieRenamer.Core.Models
{
    public class VideoFile : INotifyPropertyChanged
    {
        /// <summary>
        /// Path.Combine rejects null arguments and both backing fields start null, so set both
        /// before reading this.
        /// </summary>
        public string OriginalPath { get { return Path.Combine(SourceFolder, OriginalFileName); } }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns true only on a real change, which lets setters raise notifications for dependent
        /// properties. Strings compare by value here.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        private string _sourceFolder;
        public string SourceFolder
        {
            get => _sourceFolder;
            set
            {
                // OriginalPath has no setter, so bindings see its change only through this extra
                // notification.
                if (SetField(ref _sourceFolder, value))
                    OnPropertyChanged(nameof(OriginalPath));
            }
        }

        private string _originalFileName;
        public string OriginalFileName
        {
            get => _originalFileName;
            set
            {
                if (SetField(ref _originalFileName, value))
                    OnPropertyChanged(nameof(OriginalPath));
            }
        }

        private bool _checked;
        public bool Checked { get => _checked; set => SetField(ref _checked, value); }

        private string _fileSize;
        public string FileSize { get => _fileSize; set => SetField(ref _fileSize, value); }

        /// <summary>
        /// VideoType is "Movie" until it is set.
        /// </summary>
        private string _videoType = "Movie";
        public string VideoType { get => _videoType; set => SetField(ref _videoType, value); }

        private string _targetFolder;
        public string TargetFolder { get => _targetFolder; set => SetField(ref _targetFolder, value); }

        private string _mazeTVId;
        public string MazeTVId { get => _mazeTVId; set { if (SetField(ref _mazeTVId, value)) OnPropertyChanged(nameof(VideoId)); } }

        private string _movieId;
        public string MovieId { get => _movieId; set { if (SetField(ref _movieId, value)) OnPropertyChanged(nameof(VideoId)); } }

        private string _newFileName;
        public string NewFileName { get => _newFileName; set => SetField(ref _newFileName, value); }

        private string _status;
        public string Status { get => _status; set => SetField(ref _status, value); }

        private bool _processed;
        public bool Processed { get => _processed; set => SetField(ref _processed, value); }

        /// <summary>
        /// Prefers MovieId; for example, a MovieId of "" or "  " with a MazeTVId of "123" gives
        /// "123".
        /// </summary>
        public string VideoId => string.IsNullOrWhiteSpace(MovieId) ? MazeTVId : MovieId;
    }
}
