/*
 * Builds a CardFile subtype that describes a file on disk. It reads the whole file into memory to
 * compute a CRC-32 of its content with the Crc32 helper, then copies timestamps, length, name and
 * directory from FileInfo.
 */
using System.IO;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Helpers;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class CardFileInfoReader
    {
        public static T GetInfo<T>(string filePath) where T: CardFile, new()
        {
            FileInfo info = new FileInfo(filePath);            
            // ReadAllBytes throws if the file is missing or unreadable, and nothing here catches
            // that.
            var content = File.ReadAllBytes(filePath);            
            
            var crcCalc = new Crc32();
            crcCalc.AddData(content);

            var result = new T();
            result.ContentCrc32 = crcCalc.Crc32Value;
            result.CreationTime = info.CreationTime;
            result.LastWriteTime = info.LastWriteTime;
            result.LastAccessTime = info.LastAccessTime;
            result.Length = info.Length;
            result.Name = info.Name;
            result.Directory = info.DirectoryName;
            return result;
        } 
    }
}
