using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    ///<summary>
    ///Bazowa klasa dla obiektów o dynamicznym rozmiarze. Klasa przechowuje podstawowe dane pomocne przy parsowaniu.
    ///</summary>

    ///<typeparam name="TKey">Określa typ klucza wykorzystywanego wewnętrznie przez <see cref="ElementaryStruct{TKey,TValue}"/></typeparam>
    ///<typeparam name="TValue">Określa typ klasy wykorzystywanej wewnętrznie przez <see cref="ElementaryStruct{TKey,TValue}"/></typeparam>
    public abstract class ElementaryDynamicStruct<TKey, TValue> : ElementaryStruct<TKey, TValue> where TValue : IElementaryData
    {
        #region Protected Fields
        /// <summary>
        /// Parametr wykorzystywany przez struktury dynamiczne, przechowuje informację nt. oczekiwanego rozmiaru wewnętrznej kolekcji struktur.
        /// </summary>
        protected int _expectedCollectionSizeInByte;
        #endregion

        /// <summary>
        /// The expected size is the number of bytes that base parsing validates against. Subclasses
        /// change it before each parse step.
        /// </summary>
        public ElementaryDynamicStruct(int expectedCollectionSizeInByte)
        {
            _expectedCollectionSizeInByte = expectedCollectionSizeInByte;
        }
        #region Implementation FileStruct

        /// <summary>
        /// Validation uses whatever expected size was set most recently, so it must be set before
        /// base.Parse is called.
        /// </summary>
        protected override int GetDataStructureSizeForParseValidation()
        {
            return _expectedCollectionSizeInByte;
        }
        #endregion

        public int ExpectedCollectionSizeInByte
        {
            get { return _expectedCollectionSizeInByte; }
        }
    }
}
