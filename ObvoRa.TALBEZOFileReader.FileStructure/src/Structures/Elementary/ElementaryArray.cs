/*
 * Fixed-count array of same-sized elements keyed by their index, from 0 to count minus 1. The
 * constructor stores the element size and count, then calls CreateStructureMembers with their
 * product. That call checks the total, creates each element with new TElement() and has it build
 * its own members at ElementSize. It throws FileParseException for any element reporting another
 * size, and stores the rest under their index. ToList copies the elements out, and the size
 * properties bound the array between one element and UInt16.MaxValue elements.
 */
using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary
{
    /// <summary>
    /// klasa ElementaryArray.<br />
    /// Klasa zapewnia interfejs do parsowania i wyszukiwania po kluczu tablic.<br />
    /// Klasa jest wykorzystywana głównie na poziomie wewnętrzym przy wyszukiwaniu obiektów na listach.
    /// </summary>
    /// <typeparam name="TElement">Określa typ elementu tablicy.</typeparam>
    public class ElementaryArray<TElement> : ElementaryStruct<int, TElement> where TElement : IElementaryStruct, new()
    {
        #region Read-Only Properties
        /// <summary>
        /// Size every element must report after building its members; ValidateElement compares
        /// against it.
        /// </summary>
        protected readonly int ElementSize;
        /// <summary>
        /// Number of elements to create; zero makes CreateStructureMembers leave the array empty.
        /// </summary>
        protected readonly int ElementsCount;
        #endregion
        #region Constructor Methods

        /// <summary>
        /// Both fields are set before CreateStructureMembers because it reads them; elementSize 6
        /// and elementsCount 3 pass a target of 18, which the size check accepts.
        /// </summary>
        public ElementaryArray(int elementSize, int elementsCount)
        {
            ElementsCount = elementsCount;
            ElementSize = elementSize;
            CreateStructureMembers(elementSize * elementsCount);
        }
        #endregion
        #region FileStruct Implementation
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first makes a repeated call rebuild rather than append, and a zero count
            // returns before any size check, so an empty array accepts any target size.
            Clear();
            if (ElementsCount == 0)
            {
                return;
            }
            ThrowExceptionIfPassedStructureSizeIsNotProper(targetSizeOfStructure, ElementsCount);
            for (int elementId = 0; elementId < ElementsCount; elementId++)
            {
                TElement newElement = new TElement();
                newElement.CreateStructureMembers(ElementSize);
                ValidateElement(newElement);
                Add(elementId, newElement);
            }
        }


        /// <summary>
        /// Returns a new list, so adding or removing items in it leaves the array unchanged; an
        /// empty array gives an empty list.
        /// </summary>
        public List<TElement> ToList()
        {
            List<TElement> result = new List<TElement>();
            foreach (TElement value in Values)
            {
                result.Add(value);
            }
            return result;
        }

        
        /// <summary>
        /// Throws when an element, after building itself at ElementSize, reports a different
        /// DataStructureSize, so every stored element has the declared size.
        /// </summary>
        private void ValidateElement(TElement element)
        {
            if (element.DataStructureSize != ElementSize)
            {
                throw new FileParseException(element, String.Format("Oczekiwany rozmiar struktury {0} nie odpowiada rzeczywistemu rozmiarowi struktury {1}.", element.DataStructureSize, ElementSize));
            }
        }

        /// <summary>
        /// Rejects a negative count, then requires the target to equal ElementSize times count
        /// exactly; with ElementSize 6 and count 3, a target of 20 throws.
        /// </summary>
        private void ThrowExceptionIfPassedStructureSizeIsNotProper(int targetSizeOfStructure, int elementsCount)
        {
            if (elementsCount < 0)
            {
                throw new FileParseException(this, String.Format("Liczba elementów do parsowania jest ujemna {0}.", elementsCount));
            }

            if (ElementSize * elementsCount != targetSizeOfStructure)
            {
                throw new FileParseException(this, String.Format("Podany rozmiar struktury {0} nie odpowiada całkowitej wielokrotności obiektu struktury {1}.", targetSizeOfStructure, ElementSize));
            }
        }
        /// <summary>
        /// Returns the size of a single element, not of the whole array.
        /// </summary>
        protected override int GetDataStructureSizeForParseValidation()
        {
            return ElementSize;
        }

        public override int MaxPossibleDataStructureSize
        {
            // Upper bound of ElementSize times 65535, for example 655350 when ElementSize is 10.
            get { return ElementSize * UInt16.MaxValue; }
        }

        public override int MinPossibleDataStructureSize
        {
            // The smallest size is one element.
            get { return ElementSize; }
        }

        #endregion FileStructImplementation
    }
}
