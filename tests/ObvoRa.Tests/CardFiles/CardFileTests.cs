/*
 * Builds driver-card and vehicle-unit files in memory with the CardFileBuilder helpers, parses
 * them through Read, then checks the parsed fields, the signature reports, the corrupted-file list
 * and the parser picked for a vehicle file. Every file takes the same path: CardFactory looks at
 * the byte array and picks the card class, that card parses the whole array from offset zero, and
 * the signature validators and DriverFromCardParser then work on the parsed card. The last test
 * skips the card and parses single GNSS and consent structures from zero-filled buffers.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.TALBEZOFileReader.Signature;
using Xunit;
using static ObvoRa.Tests.CardFiles.CardFileBuilder;

namespace ObvoRa.Tests.CardFiles
{
    public class CardFileTests
    {
        /// <summary>
        /// Start day handed to DriverActivity; the first test expects its daily records on this day
        /// and the next. Its DateTimeKind is left unspecified.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 1);

        /// <summary>
        /// A first-generation driver card: header, a signed block with fixed content, the caller's
        /// identification records, then signed activity for Day. Tests pass well-formed or damaged
        /// identification records to see how reading and signature checks react.
        /// </summary>
        private static byte[] FirstGenFile(byte[] identificationRecords) => Concat(FirstGenHeader(),
            Signed(0x0501, 0, new byte[] { 1, 0, 0, 6, 12, 0x15, 0xA8, 0, 84, 112 }), identificationRecords, Signed(0x0504, 0, DriverActivity(Day)));

        /// <summary>
        /// The cast checks that CardFactory chose the expected card class and throws
        /// InvalidCastException otherwise. Parse then reads the whole array from offset 0, so the
        /// factory has chosen the class before any field is read.
        /// </summary>
        private static T Read<T>(byte[] file) where T : CardCommon
        {
            var card = (T)new CardFactory(file).Get();
            card.Parse(ref file, 0);
            return card;
        }

        [Fact]
        public void FirstGenDriverCard_IsReadFromTheCyclicBufferAndItsSignaturesHold()
        {
            // Three signed blocks in all, so the asserts below expect three correct signatures and
            // no invalid file.
            var file = FirstGenFile(Signed(0x0520, 0, Identification("P0000012345678 0", "KOWALSKI")));

            var card = Read<DriverCard>(file);
            var signed = new DriverCardSignatureValidator(100).CreateDriverCardSigned(card);

            var id = (Identification)card[typeof(Identification)];
            Assert.Equal("P0000012345678 0", id.fileStructure.cardNumber.ToString());
            var days = ((Driver_Activity_Data)card[typeof(Driver_Activity_Data)]).fileStructure.activityDailyRecords;
            // The values are compared in order by their raw dates, so both days must be read from
            // the buffer and come back in this order.
            Assert.Equal(new[] { Day, Day.AddDays(1) }, days.Values.Select(d => d.activityRecordDate.RawDate));
            Assert.Equal(3, signed.VerifyReport.SignatureInfos.Count(s => s.SignatureCorrect));
            Assert.Empty(signed.VerifyReport.InvalidSignatureElementaryFiles);
            // With well-formed input the corrupted list stays empty, the counterpart of
            // CorruptedBlock below.
            Assert.Empty(card.GetAllCorrupted());
        }

        [Fact]
        public void ManualEntry_IsACrewDrivingStatusWithTheCardInserted()
        {
            // 08:00 driving as crew with the card inserted; 10:00 work, known status, card not inserted.
            var file = CardFileLoadTests.DriverCardFile("P0000012345678 0", "KOWALSKI", false, 0x0000, 0x5800 | 480, 0x7000 | 600, 720);

            // Only activities from CardFileLoadTests.Day onward are kept, and they are ordered by
            // start time below, so the check does not depend on the parser's own order.
            var activities = new DriverFromCardParser().GetData(Read<DriverCard>(file)).DriverActivities.Where(a => a.StartTime >= CardFileLoadTests.Day);

            // Only the second of the first four is expected to be a manual entry.
            Assert.Equal(new[] { false, true, false, false }, activities.OrderBy(a => a.StartTime).Take(4).Select(a => a.ManualEntry));
        }

        [Fact]
        public void SecondGenDriverCard_UsesSecondGenClassesAndEcdsaSignatures()
        {
            // An unsigned header record, the second-generation certificates, then two blocks
            // signed with 2 as the second argument instead of 0.
            var file = Concat(Record(0x0002, 0, new byte[25]), SecondGenCertificates(),
                Signed(0x0501, 2, new byte[17]), Signed(0x0520, 2, Identification("P0000099999999 0", "NOWAK")));

            var card = Read<DriverCard>(file);
            var report = new DriverCardSignatureValidator(100).CreateDriverCardSigned(card).VerifyReport;

            Assert.NotNull(card[typeof(Application_Identification_SecondGen)]);
            // The first-generation slot is null: a second-generation file fills only the
            // second-generation class.
            Assert.Null(card[typeof(Identification)]);
            Assert.Equal("P0000099999999 0", ((Identification_SecondGen)card[typeof(Identification_SecondGen)]).fileStructure.cardNumber.ToString());
            // Two signed blocks, so two correct signatures.
            Assert.Equal(2, report.SignatureInfos.Count(s => s.SignatureCorrect));
            Assert.Empty(report.InvalidSignatureElementaryFiles);
        }

        [Fact]
        public void SecondGenPlacesAndCardActivities_ReadTwice_HaveEqualContent()
        {
            // With true as its last argument the file is expected to hold at least one place with
            // a GNSS position, as the first assertion checks.
            var file = CardFileLoadTests.DriverCardFile("P0000012345678 0", "KOWALSKI", true);

            var first = new DriverFromCardParser().GetData(Read<DriverCard>(file));
            // The same array is parsed again by a fresh card and parser. AreEqual compares
            // content, not references, so the second read must give what the first gave.
            var second = new DriverFromCardParser().GetData(Read<DriverCard>(file));

            Assert.Contains(first.DriverPlaces, p => p.GnssPlace != null);
            Assert.True(first.DriverPlaces.AreEqual(second.DriverPlaces));
            Assert.True(first.DriverCardActivities.AreEqual(second.DriverCardActivities));
        }

        [Fact]
        public void CorruptedBlock_IsFlaggedAndReadingGoesOn()
        {
            // The identification record is only 100 bytes and is followed by a 128-byte record
            // with 1 as its second argument; the test expects this to make Identification the one
            // corrupted file.
            var file = FirstGenFile(Concat(Record(0x0520, 0, new byte[100]), Record(0x0520, 1, new byte[128])));

            var card = Read<DriverCard>(file);
            var signed = new DriverCardSignatureValidator(100).CreateDriverCardSigned(card);

            // Assert.Single also fails if any other file is flagged, and the next line needs the
            // activity data, so reading must go on past the damaged block.
            Assert.IsType<Identification>(Assert.Single(card.GetAllCorrupted()));
            Assert.NotNull(card[typeof(Driver_Activity_Data)]);
            // The corrupted file is left out of the content kept for valid signatures.
            Assert.Null(signed.DriverCardValidSignatureContetnOnly[typeof(Identification)]);
        }

        [Fact]
        public void BadSignature_DropsOnlyTheTamperedFile()
        {
            // Two signed blocks and no activity data, so the flipped byte below can land in only
            // one of them.
            var file = Concat(FirstGenHeader(), Signed(0x0501, 0, new byte[10]), Signed(0x0520, 0, Identification("P0000012345678 0", "KOWALSKI")));
            // XOR with 1 flips the lowest bit of one byte counted back from the end of the file.
            // The test expects that byte inside the Identification content, so its signature fails
            // while the block before it keeps its own.
            file[file.Length - 133 - 100] ^= 0x01;

            var signed = new DriverCardSignatureValidator(100).CreateDriverCardSigned(Read<DriverCard>(file));

            Assert.IsType<Identification>(Assert.Single(signed.VerifyReport.InvalidSignatureElementaryFiles));
            Assert.Null(signed.DriverCardValidSignatureContetnOnly[typeof(Identification)]);
            // The untouched block keeps its place in the valid-signature content, so one bad
            // signature drops only its own file.
            Assert.NotNull(signed.DriverCardValidSignatureContetnOnly[typeof(Application_Identification)]);
        }

        [Fact]
        public void VehicleUnitFile_IsReadAndItsSignatureHolds()
        {
            // VehicleOverview builds a vehicle-unit file with one signed overview; the
            // registration is read back in decoded form.
            var card = Read<VehicleCard>(VehicleOverview("WX12345"));
            var signed = new VehicleCardSignatureValidator(100).CreateVehicleCardSigned(card);

            var overview = (DataOverview)card[typeof(DataOverview)];
            Assert.Equal("WX12345", overview.fileStructure.VehicleRegistrationIdentification.vehicleRegistrationNumber.Decoded);
            // Exactly one signature info, and it verifies.
            Assert.True(Assert.Single(signed.VerifyReport.SignatureInfos).SignatureCorrect);
        }

        [Fact]
        public void SecondGenSecondVerVehicleUnitFile_AnUnsignedDayAfterASignedOneIsInvalid()
        {
            // This local function hides the class field Day within this test. It builds a
            // second-generation activity block, signed or not as asked, with the trailing bytes
            // passed as they stand.
            byte[] Day(bool signed) => SecondGenVuBlock(0x32, new byte[0], signed, 0x06, 0x05, 0x0D, 0x01, 0x1C, 0x16, 0x09, 0x22, 0x23);
            // The overview carries the certificates; the day blocks carry none.
            var overview = SecondGenVuBlock(0x31, SecondGenVuCertificates(), true, 0x0A, 0x24, 0x03, 0x13, 0x02, 0x14, 0x10, 0x11);

            var report = new VehicleCardSignatureValidator(100).CreateVehicleCardSigned(Read<VehicleCard>(Concat(overview, Day(true), Day(false)))).VerifyReport;

            // One result per block in file order: overview, signed day, unsigned day. The unsigned
            // day after a signed one is marked incorrect, not skipped.
            Assert.Equal(new[] { true, true, false }, report.SignatureInfos.Select(s => s.SignatureCorrect));
            // Single also shows that the earlier signed day stays valid.
            Assert.IsType<DataActivitiesSecondGenSecondVer>(Assert.Single(report.InvalidSignatureElementaryFiles));
        }

        [Fact]
        public void SecondGenSecondVerVehicleUnitFileWithTheOlderOverviewToo_IsCheckedAndReadAsSecondVer()
        {
            // The older overview block, the newer one and one day block, with certificates on both
            // overviews.
            var file = Concat(SecondGenVuBlock(0x21, SecondGenVuCertificates(), true, 0x0A, 0x0B, 0x03, 0x13, 0x02, 0x14, 0x10, 0x11),
                SecondGenVuBlock(0x31, SecondGenVuCertificates(), true, 0x0A, 0x24, 0x03, 0x13, 0x02, 0x14, 0x10, 0x11),
                SecondGenVuBlock(0x32, new byte[0], true, 0x06, 0x05, 0x0D, 0x01, 0x1C, 0x16, 0x09, 0x22, 0x23));
            var card = Read<VehicleCard>(file);

            var report = new VehicleCardSignatureValidator(100).CreateVehicleCardSigned(card).VerifyReport;

            // The day block is checked and verifies even with both overviews present.
            Assert.Contains(report.SignatureInfos, s => s.SignatureBlockType == typeof(DataActivitiesSecondGenSecondVer) && s.SignatureCorrect);
            // The parser factory picks the second-version parser from the same parsed card.
            Assert.IsType<VehicleFromCardSecondGenSecondVerParser>(new VehicleFromCardParserFactory().GetParser(card));
        }

        [Fact]
        public void GnssRecordsAndItsConsent_ReadTheirOneAndTwoByteFields()
        {
            // Parses one structure type from a zero-filled buffer of size bytes, with value copied
            // in at offset at, so every field but the one under test reads as zero.
            T Parsed<T>(int size, int at, params byte[] value) where T : IElementaryStruct, new()
            {
                var data = new byte[size];
                value.CopyTo(data, at);
                var structure = new T();
                // Members are created for the given size before Parse, which reads from offset 0
                // of the buffer.
                structure.CreateStructureMembers(size);
                structure.Parse(ref data, 0);
                return structure;
            }

            // Time (4 bytes), a one-byte accuracy, coordinates (6), then authentication (1) and/or odometer (3).
            Assert.Equal("7", Parsed<GNSSPlaceRecord>(11, 4, 7).gnssAccuracy.ToString());
            // 12 bytes: the same 11 plus one authentication byte; the accuracy stays at offset 4.
            Assert.Equal("7", Parsed<GNSSPlaceAuthRecord>(12, 4, 7).gnssAccuracy.ToString());
            // 14 bytes: 11 plus the three-byte odometer.
            Assert.Equal("7", Parsed<GNSSPlaceRecordWithOdometer>(14, 4, 7).gnssAccuracy.ToString());
            // 15 bytes: 11 plus both the authentication byte and the odometer.
            Assert.Equal("7", Parsed<GNSSPlaceRecordWithOdometerSecondVer>(15, 4, 7).gnssAccuracy.ToString());
            // A two-byte pointer to the newest of 252 continuous driving records of 18 bytes each.
            Assert.Equal("251", Parsed<GNSSContinousDriving>(2 + 252 * 18, 0, 0, 251).gnssCDPointerNewestRecord.ToString());
            // A 19-byte card number and generation, then the one-byte consent.
            var consent = Parsed<VuITSConsent>(20, 19, 1);
            // The card number field spans the first 19 of the 20 bytes, which leaves the consent
            // at offset 19. The pointer checked above reads bytes 0 and 251 as 251, most
            // significant byte first, in a 2 + 252 * 18 = 4538 byte buffer.
            Assert.Equal(19, consent.CardNumberAndGen.DataStructureSize);
            // Consent byte 1, read at offset 19.
            Assert.Equal("1", consent.Consent.ToString());
        }
    }
}
