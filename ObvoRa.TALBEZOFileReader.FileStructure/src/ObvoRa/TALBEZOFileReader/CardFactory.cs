using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Enums;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader
{
	/// <summary>
	/// Tells a driver card download from a vehicle unit download by its first header and returns
	/// an empty card of that kind, or null when neither fits.
	/// </summary>
	public class CardFactory : IFactory
	{
		private readonly byte[] _content;

		public CardFactory(byte[] content)
		{
			_content = content;
		}

		public ICardData Get()
		{
			if (_content == null || _content.Length < 5)
			{
				return null;
			}

			// Vehicle unit: SID 0x76 and a TREP of a known transfer (e.g. 76 01 overview).
			var fileId = (_content[0] << 8) | _content[1];
			if (_content[0] == 0x76 && CardComponentCreator.GetInstanceOfComponentByFileIdentifier(unchecked((short)fileId), 0, typeof(IVuElementaryFile)) != null)
			{
				return new VehicleCard();
			}

			// Driver card: a known card file (EF ICC first) with a body type byte.
			var file = CardComponentCreator.GetInstanceOfComponentByFileIdentifier(unchecked((short)fileId), 0, typeof(IElementaryFile));
			if ((_content[2] == (int)GenType.FirstGeneration || _content[2] == (int)GenType.SecondGeneration) && file != null && !(file is IVuElementaryFile))
			{
				return new DriverCard();
			}

			return null;
		}
	}
}
