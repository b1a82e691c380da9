namespace ObvoRa.TALBEZOFileReader.Cards
{
	/// <summary>
	/// Rodzaj karty.
	/// </summary>
	public enum CardType
	{
		/// <summary>
		/// Pliki pojazdu.
		/// </summary>
		Vehicle = 0,
		/// <summary>
		/// Pliki kierowcy.
		/// </summary>
		Driver = 1
	}
}
