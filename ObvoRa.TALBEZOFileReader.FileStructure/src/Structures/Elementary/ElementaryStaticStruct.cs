using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    ///<summary>
    ///Bazowa klasa dla obiektów o statycznym rozmiarze. Klasa przechowuje podstawowe dane pomocne przy parsowaniu.
    ///</summary>

    ///<typeparam name="TKey">Określa typ klucza wykorzystywanego wewnętrznie przez <see cref="ElementaryStruct{TKey,TValue}"/></typeparam>
    ///<typeparam name="TValue">Określa typ klasy wykorzystywanej wewnętrznie przez <see cref="ElementaryStruct{TKey,TValue}"/></typeparam>
    public abstract class ElementaryStaticStruct<TKey, TValue> : ElementaryStruct<TKey, TValue> where TValue : IElementaryData
    {
        #region Constructor Methods
        /// <summary>
        /// The members are built at construction, so the size of the struct is known before any
        /// parse.
        /// </summary>
        public ElementaryStaticStruct()
        {
            CreateStructureMembers(0);
        }
        #endregion

        #region FileStruct Impementation
        /// <summary>
        /// The size is fixed, so the maximum and minimum sizes both equal the current size.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            get { return DataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            get { return DataStructureSize; }
        }
        #endregion
    }
}
