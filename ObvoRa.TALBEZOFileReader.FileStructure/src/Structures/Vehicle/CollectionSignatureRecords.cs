/*
 * Builds a list of CollectionSignature members keyed 0 to elementsCount-1. Every member receives
 * the same parsed-data collection, header size and element size. The constructor stores these
 * settings and builds the members at once, with a target size of elementSize times elementsCount.
 * Parse validation checks a single element. The size limits span from one element up to 65535
 * elements.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class CollectionSignatureRecords : ElementaryStruct<int, CollectionSignature>
    {
        /// <summary>
        /// This same collection instance is handed to every CollectionSignature created below.
        /// </summary>
        private readonly ICollection<IElementaryData> _parsedBytesToVerify;
        private readonly int _elementSize;
        private readonly int _elementsCount;
        private readonly int _collectionHeaderSize;

        public CollectionSignatureRecords(int elementSize, int elementsCount, int collectionHeaderSize,
                                                        ICollection<IElementaryData> parsedBytesToVerify)
            
        {
            _parsedBytesToVerify = parsedBytesToVerify;
            _elementSize = elementSize;
            _elementsCount = elementsCount;
            _collectionHeaderSize = collectionHeaderSize;
            // The fields must be assigned before this call, because CreateStructureMembers reads
            // _elementsCount, _elementSize, _collectionHeaderSize and _parsedBytesToVerify.
            CreateStructureMembers(elementSize * elementsCount);
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // With zero elements the structure stays empty, and the size check is skipped.
            if (_elementsCount == 0)
                return;

            // Example: elementSize 64 with elementsCount 2 must match a target of 128. A negative
            // count throws here, before any member is added.
            ThrowExceptionIfPassedStructureSizeIsNotProper(targetSizeOfStructure, _elementsCount);
            for (int i = 0; i < _elementsCount; ++i)
            {
                var signature = new CollectionSignature(_parsedBytesToVerify, _collectionHeaderSize, _elementSize);
                Add(i, signature);
            }
        }

        private void ThrowExceptionIfPassedStructureSizeIsNotProper(int targetSizeOfStructure, int elementsCount)
        {
            if (elementsCount < 0)
                throw new FileParseException(this, $"Liczba elementów do parsowania jest ujemna {elementsCount}.");

            // Example: elementSize 64 with 3 elements gives 192. A target of 190 therefore throws.
            // From the constructor the target is always exactly this product.
            if (_elementSize * elementsCount != targetSizeOfStructure)
                throw new FileParseException(this, $"Podany rozmiar struktury {targetSizeOfStructure} nie odpowiada całkowitej wielokrotności obiektu struktury {_elementSize}.");
        }

        /// <summary>
        /// Validation uses one element's size, not the whole collection's.
        /// </summary>
        protected override int GetDataStructureSizeForParseValidation()
        {
            return _elementSize;
        }

        /// <summary>
        /// Example: an element size of 128 allows 128 to 8388480 bytes, that is 1 to 65535
        /// elements.
        /// </summary>
        public override int MaxPossibleDataStructureSize => _elementSize * 65535;
        public override int MinPossibleDataStructureSize => _elementSize;
    }
}
