/*
 * Supplies the .pdf extension to the base composer and can rebuild itself on a new root, keeping
 * year and month.
 */
namespace ObvoRa.DataModel.Models.FileStoreDirectory
{
    public class PdfFilePathComposer : BaseFileComposer
    {
        protected override string Extension =>
            ".pdf";

        public PdfFilePathComposer(string rootPath, string year = null, string month = null)
            : base(rootPath, year, month)
        {
        }

        public PdfFilePathComposer OverrideRootPath(string newRootPath) =>
            new PdfFilePathComposer(newRootPath, Year, Month);

        public bool IsCanceled { get; set; }
    }
}
