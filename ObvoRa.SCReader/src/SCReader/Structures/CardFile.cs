namespace SCReader.Structures
{
    /// <summary>
    /// Driver card files by their role, as reported in DetailedReadProgressInfo.CurrentlyReadFile.
    /// </summary>
    public static class CardFile
    {
        public const FIDs CardIdentification = FIDs.EF_Identification;
    }
}
