/*
 * Holds one stored driver document: its id, its driver, the file and document names, the raw bytes
 * and the creation time.
 */
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverDocument
    {
        public int DocumentId { get; set; }
        public Driver Driver { get; set; }
        public string FileName { get; set; }
        public string DocumentName { get; set; }
        public byte[] Document { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
