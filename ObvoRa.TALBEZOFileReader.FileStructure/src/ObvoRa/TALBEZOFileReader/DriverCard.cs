using System;
using log4net;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader
{
	/// <summary>
	/// Driver card download: records of a 5-byte header (file ID, type, length) and the file body.
	/// Type 0/2 is the body of a first/second generation file, type 1/3 the signature of the body
	/// just before it.
	/// </summary>
	public class DriverCard : CardCommon
	{
		private readonly ILog _logger = LogManager.GetLogger(typeof(DriverCard));

		public override CardType CardType
		{
			get { return CardType.Driver; }
		}

		public override int DataStructureSize
		{
			get
			{
				int size = 0;
				foreach (var element in CardElements)
				{
					size += element.DataStructureSize;
				}
				return size;
			}
		}

		/// <summary>
		/// Reads record after record; a record that fails to parse is kept, flagged as corrupted, and
		/// reading goes on after its declared length. Unknown files are kept as RawDataFile.
		/// </summary>
		public override int Parse(ref byte[] data, int startPosition)
		{
			int position = startPosition;
			IElementaryFile signedFile = null;
			while (position + 5 <= data.Length)
			{
				var fso = new FileStructureOverhead();
				fso.Parse(ref data, position);
				int size = fso.Size & 0xFFFF;
				IElementaryFile ef;
				if (fso.FileType == FileStructureOverhead.SignatureTag && signedFile != null)
				{
					ef = new ElementSignature(signedFile);
				}
				else if (fso.FileType == FileStructureOverhead.SignatureTagSecondGen && signedFile != null)
				{
					ef = new ElementSignatureSecondGen(signedFile);
				}
				else
				{
					ef = GetInstanceOfComponentByFileIdentifier(fso.FileID, fso.FileType) ?? new RawDataFile();
					signedFile = ef;
				}

				try
				{
					ef.CreateStructureMembers(size);
					ef.Parse(ref data, position);
				}
				catch (Exception ex)
				{
					_logger.Error("Wystąpił błąd podczas przetwarzania pliku karty kierowcy", ex);
					ef.IsCorrupted = true;
				}
				this.CardElements.Add(ef);
				position += fso.DataStructureSize + size;
			}
			return position - startPosition;
		}
	}
}
