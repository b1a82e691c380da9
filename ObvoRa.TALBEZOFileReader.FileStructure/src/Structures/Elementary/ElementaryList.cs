/*
 * Abstract list whose element count comes from a target size: CreateStructureMembers divides that
 * size by the DataStructureSize of a freshly created TValue, checks the result and adds that many
 * new TValue instances under keys 0 to count minus 1.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    public abstract class ElementaryList<TKey, TValue> : ElementaryStruct<TKey, TValue> where TValue : IElementaryData, new()
    {
        /// <summary>
        /// Members are built immediately from the given size.
        /// </summary>
        public ElementaryList(int targetSizeOfStructure)
        {
            CreateStructureMembers(targetSizeOfStructure);
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Integer division truncates, so a target of 10 with element size 4 gives 2, and the
            // check then throws because 2 times 4 is 8.
            int elementsCount = targetSizeOfStructure / new TValue().DataStructureSize;
            ThrowExceptionIfPassedStructureSizeIsNotProper(targetSizeOfStructure, elementsCount);
            for (int elementId = 0; elementId < elementsCount; elementId++)
            {
                // The int index is boxed and unboxed to TKey, so this cast only succeeds when TKey
                // is int.
                Add((TKey)(object)elementId, new TValue());
            }
        }

        private void ThrowExceptionIfPassedStructureSizeIsNotProper(int targetSizeOfStructure, int elementsCount)
        {
            int elementSize = new TValue().DataStructureSize;
            if (elementsCount < 0)
            {
                throw new FileParseException(this, $"Liczba elementów do parsowania jest ujemna {elementsCount}.");
            }

            if (elementSize * elementsCount != targetSizeOfStructure)
            {
                throw new FileParseException(this, $"Podany rozmiar struktury {targetSizeOfStructure} nie odpowiada całkowitej wielokrotności obiektu struktury {elementSize}.");
            }
        }
    }
}
