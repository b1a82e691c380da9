namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary
{
	public enum StructureContent
	{
		/// <summary>
		/// Header part holding file identifier and size.
		/// </summary>
		fileStructureOverhead = 0, //Zawiera identyfikator oraz wielkość plików
		fileStructure = 1 //Dane jak dane, mogą mieć podstruktury (List lub Array)
	}
}
