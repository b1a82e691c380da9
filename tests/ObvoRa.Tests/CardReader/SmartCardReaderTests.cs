/*
 * Tests of SmartCardReader, SmartCardMonitor and DriverCardSave against a card image file, whose
 * path the static constructor places in the SmartCardDriver environment setting. A test writes the
 * image with InsertAndRead, which calls InitializeReaders and then Read on reader 0. It checks the
 * returned download by parsing it with CardFactory and comparing it with the parsed image.
 * CardImage and FirstGenCard are internal so DriverCardContentReadModelTests can use the same file
 * and card. Dispose deletes the file, so no card carries over to the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ObvoRa.SCReader.Behaviors;
using ObvoRa.SCReader.Exceptions;
using ObvoRa.SCReader.Implementation;
using ObvoRa.SCReader.Protocols;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.Signature;
using SCReader.Structures;
using Xunit;
using static ObvoRa.Tests.CardFiles.CardFileBuilder;

namespace ObvoRa.Tests.CardReader
{
    /// <summary>
    /// Reads driver cards through SmartCardReader and the card reader stand-in, which the setting
    /// SmartCardDriver points at a card image file: the file there is the card in the reader.
    /// </summary>
    [Collection("CardReader")]
    public class SmartCardReaderTests : IDisposable
    {
        /// <summary>
        /// The process id in the name keeps separate test processes from sharing one card file.
        /// </summary>
        internal static readonly string CardImage = Path.Combine(Path.GetTempPath(), "obvora-card-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".ddd");
        private static readonly DateTime Day = new DateTime(2024, 3, 1);
        private readonly SmartCardReader _reader = new SmartCardReader();

        /// <summary>
        /// The type has an explicit static constructor, so this runs before the first instance or
        /// any static member is used. That includes DriverCardContentReadModelTests reading
        /// CardImage, so the setting is already in place before any reader is created.
        /// </summary>
        static SmartCardReaderTests() => Environment.SetEnvironmentVariable("SmartCardDriver", CardImage);

        public void Dispose()
        {
            _reader.Dispose();
            File.Delete(CardImage);
        }

        /// <summary>
        /// The card is the header followed by eleven signed files in a fixed order. Only the
        /// identification file (card number and surname) and the activity file (built from Day)
        /// carry data; the others are zero-filled.
        /// </summary>
        internal static byte[] FirstGenCard() => Concat(FirstGenHeader(),
            Signed(0x0501, 0, new byte[] { 1, 0, 0, 6, 12, 0x15, 0xA8, 0, 84, 112 }),
            Signed(0x0520, 0, Identification("P0000012345678 0", "KOWALSKI")),
            Signed(0x050E, 0, new byte[4]), Signed(0x0521, 0, new byte[53]), Signed(0x0502, 0, new byte[864]), Signed(0x0503, 0, new byte[576]),
            Signed(0x0504, 0, DriverActivity(Day)), Signed(0x0505, 0, new byte[2606]), Signed(0x0506, 0, new byte[1121]),
            Signed(0x0508, 0, new byte[46]), Signed(0x0522, 0, new byte[280]));

        /// <summary>
        /// CardFactory chooses the card type from the bytes, and the cast requires a driver card.
        /// Parse takes the buffer by ref and starts at offset 0.
        /// </summary>
        private static DriverCard Parse(byte[] file)
        {
            var card = (DriverCard)new CardFactory(file).Get();
            card.Parse(ref file, 0);
            return card;
        }

        /// <summary>
        /// The file must exist before InitializeReaders, which lists only readers holding a card.
        /// Read then takes reader 0, the only one. updateDownloadTime controls whether the download
        /// time is written back to the card.
        /// </summary>
        private byte[] InsertAndRead(byte[] image, bool updateDownloadTime = true)
        {
            File.WriteAllBytes(CardImage, image);
            _reader.InitializeReaders();
            return _reader.Read(0, updateDownloadTime);
        }

        [Fact]
        public void Read_GivesTheCardsDownloadWithItsDriverDataAndSignatures()
        {
            var image = FirstGenCard();
            var progress = new List<int>();
            DetailedReadProgressInfo last = null;
            // Each reported byte count is collected, together with the details of the last report,
            // for the ordering and completeness checks below.
            _reader.ReadProgressEvent += (total, read, details) => { progress.Add(read); last = details; };

            // Passing false leaves the card unstamped, so the download can equal the image byte
            // for byte.
            var content = InsertAndRead(image, false);

            var card = Parse(content);
            var expected = Parse(image);
            Assert.Equal(((Identification)expected[typeof(Identification)]).fileStructure.cardNumber.ToString(),
                ((Identification)card[typeof(Identification)]).fileStructure.cardNumber.ToString());
            // The test expects activity records dated Day and the day after it.
            Assert.Equal(new[] { Day, Day.AddDays(1) },
                ((Driver_Activity_Data)card[typeof(Driver_Activity_Data)]).fileStructure.activityDailyRecords.Values.Select(d => d.activityRecordDate.RawDate));
            Assert.Equal(image, content);
            // Eleven matches the count of Signed parts in FirstGenCard, so every file's signature
            // must verify.
            Assert.Equal(11, new DriverCardSignatureValidator(100).CreateDriverCardSigned(card).VerifyReport.SignatureInfos.Count(s => s.SignatureCorrect));
            Assert.Equal("P0000012345678 0", _reader.CardIdentification.cardNumber.ToString());
            // Sorting changes nothing only if the counts never go down.
            Assert.Equal(progress.OrderBy(p => p), progress);
            // The last report must name the last file in FirstGenCard and show it read in full.
            Assert.Equal(FIDs.EF_Specific_Conditions, last.CurrentlyReadFile);
            Assert.Equal(last.FileSizeInBytes, last.AlreadyReadBytes);
        }

        [Fact]
        public void Read_StampsTheDownloadTimeOnTheCardAfterReadingIt()
        {
            var content = InsertAndRead(FirstGenCard());

            // The returned download still holds the Unix epoch from before the stamp. The file on
            // disk must carry a stamp taken between a minute before and a second after this check.
            var stamped = (Card_Download)Parse(File.ReadAllBytes(CardImage))[typeof(Card_Download)];
            var read = (Card_Download)Parse(content)[typeof(Card_Download)];
            Assert.Equal(new DateTime(1970, 1, 1), read.fileStructure.lastCardDownload.RawDate);
            Assert.InRange(stamped.fileStructure.lastCardDownload.RawDate, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddSeconds(1));
        }

        [Fact]
        public void DualGenerationCard_AlsoGivesItsSecondGenerationFiles()
        {
            // The second-generation identification uses a different card number, so the assertions
            // show that each generation is read from its own file.
            var image = Concat(FirstGenCard(), SecondGenCertificates(), Signed(0x0501, 2, new byte[17]),
                Signed(0x0520, 2, Identification("P0000099999999 0", "NOWAK")));

            var card = Parse(InsertAndRead(image));

            Assert.Equal("P0000012345678 0", ((Identification)card[typeof(Identification)]).fileStructure.cardNumber.ToString());
            Assert.Equal("P0000099999999 0", ((Identification_SecondGen)card[typeof(Identification_SecondGen)]).fileStructure.cardNumber.ToString());
        }

        [Fact]
        public void StopReading_CancelsTheReadAndReleasesTheCard()
        {
            // Stopping from inside the progress handler while the activity file is read makes Read
            // throw with the terminating error code. The card must still show as inserted
            // afterwards.
            _reader.ReadProgressEvent += (total, read, details) => { if (details.CurrentlyReadFile == FIDs.EF_Driver_Activity_Data) _reader.StopReading(); };

            var exception = Assert.Throws<SmartCardProtocolException>(() => InsertAndRead(FirstGenCard()));

            Assert.Equal(SmartCardProtocol.SmartCardProtocolReadTerminating, exception.ErrorCode);
            Assert.True(_reader.IsCardInsertedIntoReader((string)_reader.Readers[0], out _));
        }

        [Fact]
        public void DriverCardSave_SavesTheReadCardUnderTheHoldersName()
        {
            var content = InsertAndRead(FirstGenCard());
            var save = new DriverCardSave();

            var name = save.GetDriverCardFilename(_reader.CardIdentification);
            var path = save.SaveDriverCard(content, Path.GetTempPath(), name);

            // The name holds the surname padded with spaces, the card number, and a date and time
            // with underscores in place of colons.
            Assert.Matches(@"^KOWALSKI +P0000012345678 0 \d{4}-\d\d-\d\d \d\d_\d\d_\d\d\.ddd$", name);
            Assert.Equal(content, File.ReadAllBytes(path));
            File.Delete(path);
        }

        [Fact]
        public void Monitor_SignalsInsertedAndRemovedCard()
        {
            // The monitor signals through three events; each wait below gives up after 5000 ms and
            // fails the test.
            var inserted = new ManualResetEventSlim();
            var removed = new ManualResetEventSlim();
            var polled = new ManualResetEventSlim();
            var monitor = new SmartCardMonitor();
            monitor.OnDetectingLoopDelay += () => polled.Set();
            monitor.OnCardInserted += reader => inserted.Set();
            monitor.OnCardRemoved += reader => removed.Set();
            var thread = new SmartCardMonitorThread { CardMonitor = monitor };
            thread.StartMonitoring();
            try
            {
                // The first polling pass runs with no card present, so the file written next shows
                // up as an insertion rather than a card that was already there.
                Assert.True(polled.Wait(5000));
                File.WriteAllBytes(CardImage, FirstGenCard());
                Assert.True(inserted.Wait(5000));
                File.Delete(CardImage);
                Assert.True(removed.Wait(5000));
            }
            finally
            {
                // Stopping in finally ends the monitoring thread even when a wait fails.
                thread.StopMonitoring();
            }
        }
    }
}
