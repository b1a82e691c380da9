/*
 * Pairs a document's raw bytes with its name; the array reference is stored as given, not copied.
 */
namespace ObvoRa.DataModel.Containers.Image
{
    public class DocumentData
    {
        public byte[] Document { get; set; }

        public string Name { get; set; }

        public DocumentData(string name, byte[] document)
        {
            Name = name;
            Document = document;
        }
    }
}
