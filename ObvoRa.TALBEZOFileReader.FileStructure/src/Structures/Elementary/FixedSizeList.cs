/*
 * Splits a known total size into a fixed number of equally sized children of type TValue, each
 * built through its constructor that takes an int size. The constructor sets the count before the
 * members are created. The size bounds are the count times one child's bounds, read from a default
 * TValue once per closed generic type.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using Resources = ObvoRa.Localization.Properties.Resources;
using System;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    public abstract class FixedSizeList<TKey, TValue>
        : ElementaryStruct<TKey, TValue>
        where TValue : Interfaces.IElementaryStruct, new()
    {
        #region Constructor

        public FixedSizeList(
            int targetSizeOfStructure,
            int numberOfStructureElements)
        {
            // This must be assigned before CreateStructureMembers runs, because that method
            // divides by it; at 0 the division would throw DivideByZeroException.
            _numberOfStructureElements = numberOfStructureElements;
            CreateStructureMembers(targetSizeOfStructure);
        }

        #endregion

        #region Overrides of ElementaryStruct

        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return _maxPossibleDataStructureSize * _numberOfStructureElements;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return _minPossibleDataStructureSize * _numberOfStructureElements;
            }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Integer division: a target of 100 with 6 elements gives 16, and 16 × 6 = 96 ≠ 100,
            // so the check throws; a target of 96 gives six elements of 16 bytes. A target of 0
            // passes and yields elements of size 0.
            var elementSize = targetSizeOfStructure / _numberOfStructureElements;
            ThrowExceprionIfStructureSizeIsNotMultipleOfEventDataElementCount(
                elementSize * _numberOfStructureElements,
                targetSizeOfStructure);

            for (var i = 0; i < _numberOfStructureElements; i++)
            {
                // The index goes through object so that the int can become TKey; the unboxing cast
                // throws unless TKey is int. TValue needs a public constructor that takes one int.
                Add(
                    (TKey)(object)i,
                    (TValue)Activator.CreateInstance(typeof(TValue), new object[] { elementSize }));
            }
        }

        #endregion

        #region Help methods

        void ThrowExceprionIfStructureSizeIsNotMultipleOfEventDataElementCount(
            int calculatedSizeOfStructure,
            int targetSizeOfStructure)
        {
            if (calculatedSizeOfStructure != targetSizeOfStructure)
            {
                throw new FileParseException(
                    this,
                    string.Format(
                        Resources.CalculatedSizeOfStructureNotEqualTargetSizeException,
                        targetSizeOfStructure,
                        calculatedSizeOfStructure));
            }
        }

        private readonly int _numberOfStructureElements;

        /// <summary>
        /// These are computed once per closed generic type from a parameterless TValue, which is
        /// why TValue carries the new() constraint.
        /// </summary>
        static readonly int _maxPossibleDataStructureSize = new TValue().MaxPossibleDataStructureSize;
        static readonly int _minPossibleDataStructureSize = new TValue().MinPossibleDataStructureSize;
        #endregion
    }
}
