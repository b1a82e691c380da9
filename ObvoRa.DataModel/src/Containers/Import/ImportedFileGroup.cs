/*
 * Groups files imported together, with the group's user, source, step and processing state. The
 * constructor starts ImportedFiles empty. FilesCount is a separate value that nothing here keeps
 * equal to ImportedFiles.Count.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.Import
{
    public class ImportedFileGroup
    {
        public ImportedFileGroup()
        {
            ImportedFiles = new List<ImportedFile>();
        }
        public int Id { get; set; }
        public DateTime Created { get; set; }
        public int FilesCount { get; set; }
        public bool IsProcessing { get; set; }
        public int UserId { get; set; }
        public ProcessedStatus Status { get; set; }
        public ImportedFileGroupSource Source { get; set; }
        public int Step { get; set; }
        public List<ImportedFile> ImportedFiles { get; set; }
        public FileType FileType { get; set; }
        public string Options { get; set; }
    }
}
