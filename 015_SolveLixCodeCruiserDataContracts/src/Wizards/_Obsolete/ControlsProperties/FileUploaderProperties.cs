using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    /// <summary>
    /// Settings of a file upload control.
    /// </summary>
    [Serializable]
    public class FileUploaderProperties : ControlProperties
    {
        private string? FInitialDirectory;
        private string? FFilter;
        private int FMaxFileSizeInMb;
        private string? FTitle;

        /// <summary>
        /// Gets or sets File uploader title
        /// </summary>
        public string? Title
        {
            get => FTitle;
            set => FTitle = value;
        }

        /// <summary>
        /// Gets or sets File uploader Initial directory
        /// </summary>
        public string? InitialDirectory
        {
            get => FInitialDirectory;
            set => FInitialDirectory = value;
        }
        /// <summary>
        /// Gets or sets File uploader filter
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public string? Filter
        {
            get => FFilter;
            set => FFilter = value;
        }
        /// <summary>
        /// Gets or sets File uploader Maximum size of file
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public int MaxFileSizeInMb
        {
            get => FMaxFileSizeInMb;
            set => FMaxFileSizeInMb = value;
        }

        public FileUploaderProperties()
        {
            // A new uploader starts with a 30 MB limit; deserializing JSON without this property
            // keeps that value.
            FMaxFileSizeInMb = 30;
        }

        public override ControlProperties Clone()
        {
            return new FileUploaderProperties {
                InitialDirectory=InitialDirectory ,
                Filter=Filter ,
                Title=Title ,
                MaxFileSizeInMb=MaxFileSizeInMb 
            };
        }
    }
}
