/*
 * Collects warning texts found while reading a file structure and wraps each one in a bindable
 * item for display.
 */
using Caliburn.Micro;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class FileStructureWarning : PropertyChangedBase
    {
        private string _content;
        public string Content
        {
            get { return _content; }
            set
            {
                _content = value;
                NotifyOfPropertyChange(() => Content);
            }
        }
    }

    public class FileStructureWarnings
    {
        public List<FileStructureWarning> Warnings { get; private set; }

        /// <summary>
        /// The list is created here and has a private setter, so callers can add to it but cannot
        /// replace it.
        /// </summary>
        public FileStructureWarnings()
        {
            Warnings = new List<FileStructureWarning>();
        }

        /// <summary>
        /// Appends the text as given, and duplicate texts are kept as separate warnings.
        /// </summary>
        public void AddWarning(string warning)
        {
            Warnings.Add(new FileStructureWarning
                         {
                             Content = warning
                         });
        }
    }
}
