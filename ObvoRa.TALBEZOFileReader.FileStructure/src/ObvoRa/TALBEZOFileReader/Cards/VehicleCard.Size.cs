namespace ObvoRa.TALBEZOFileReader.Cards
{
	public partial class VehicleCard
	{
		/// <summary>
		/// Sum of the parsed elements, headers included.
		/// </summary>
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
	}
}
