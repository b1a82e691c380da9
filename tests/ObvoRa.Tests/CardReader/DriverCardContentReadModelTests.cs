/*
 * Tests reading a driver card through DriverCardContentReadModel: Initialize finds readers,
 * ReadCard fills Error, CardContent, CardNumber and DriverSurname, and ReadProgressEvent reports
 * along the way. The card in the reader is the image file at SmartCardReaderTests.CardImage, so
 * each test first writes or leaves out that file. It then calls Initialize, and ReadCard only
 * after that.
 */
using System.IO;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using Xunit;

namespace ObvoRa.Tests.CardReader
{
    /// <summary>Reading a driver card the way the program does, through the reader stand-in.</summary>
    [Collection("CardReader")]
    public class DriverCardContentReadModelTests : System.IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own model.
        /// </summary>
        private readonly DriverCardContentReadModel _model = new DriverCardContentReadModel();

        /// <summary>
        /// Removing the image here makes each test start with an empty reader. The Collection
        /// attribute shared with SmartCardReaderTests keeps the two classes from running at the
        /// same time on the same file.
        /// </summary>
        public DriverCardContentReadModelTests() => File.Delete(SmartCardReaderTests.CardImage);

        public void Dispose()
        {
            // The model is disposed before the file is deleted, so it has stopped using the card
            // before the card goes away.
            _model.Dispose();
            File.Delete(SmartCardReaderTests.CardImage);
        }

        [Fact]
        public void ReadCard_GivesTheContentAndTheHolder()
        {
            var image = SmartCardReaderTests.FirstGenCard();
            File.WriteAllBytes(SmartCardReaderTests.CardImage, image);
            var progress = 0;
            _model.ReadProgressEvent += (total, read, details) => progress++;

            _model.Initialize();
            // Assert.Single fails unless exactly one reader was found, and the read goes to that
            // reader's name.
            _model.ReadCard(Assert.Single(_model.Readers));

            Assert.Equal(CardReadingErrorStatus.NoError, _model.Error);
            Assert.Equal(image, _model.CardContent);
            Assert.Equal("P0000012345678 0", _model.CardNumber);
            Assert.Equal("KOWALSKI", _model.DriverSurname);
            Assert.True(progress > 0);
        }

        [Fact]
        public void Initialize_WithoutCard_ReportsNoCardAndReadsNothing()
        {
            _model.Initialize();
            // The name is passed directly because Readers stays empty when no card image exists.
            _model.ReadCard("ObvoRa Card Image Reader 0");

            Assert.Equal(CardReadingErrorStatus.NoCardInReader, _model.Error);
            Assert.Empty(_model.Readers);
            Assert.Null(_model.CardContent);
        }

        [Fact]
        public void Initialize_WithUnreadableCard_ReportsIncorrectInsertion()
        {
            // A two-byte file is far too short for a card image, so Initialize must reject the
            // card and list no reader.
            File.WriteAllBytes(SmartCardReaderTests.CardImage, new byte[] { 0x3B, 0x00 });

            _model.Initialize();

            Assert.Equal(CardReadingErrorStatus.IncorrectCardInsertion, _model.Error);
            Assert.Empty(_model.Readers);
        }
    }
}
