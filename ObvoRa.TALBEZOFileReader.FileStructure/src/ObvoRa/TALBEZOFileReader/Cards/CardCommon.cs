using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using System.Linq.Expressions;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.Cards
{
	/// <summary>
	/// Base for parsed card contents; parsed elements live in CardElements, which the lookup,
	/// listing and removal members all read.
	/// </summary>
	public abstract class CardCommon : ICardData, IElementaryData
	{
		/// <summary>
		/// Typ karty
		/// </summary>
		public abstract CardType CardType {get;}
		#region IElementaryStructure Members

		/// <summary>
		/// Zwraca rozmiar zparsowanych danych.
		/// </summary>
		public abstract int DataStructureSize { get; }

		/// <summary>
		/// Parsuje ciąg bajtów na właściwość publiczną
		/// </summary>
		/// <param name="data">ciąg do parsowania</param>
		/// <param name="startPosition">index początku parsowania</param>
		/// <returns>zwraca index na którym zakończono parsowanie</returns>
		public abstract int Parse(ref byte[] data, int startPosition);
		#endregion

		#region ICardData Members

		/// <summary>
		/// Zwraca pierwszy element danego typu. Jeżeli nie uda się znaleźć pliku o takim typie to zwraca null.
		/// </summary>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public IElementaryFile this[Type fileType]
		{
			get
			{
				// Matches the exact runtime type, so asking for a base type or interface finds
				// nothing; returns null when no element matches.
				return CardElements.Find(x => x.GetType() == fileType);
			}		
		}

		/// <summary>
		/// Zwraca wszystkie elementy danego typu
		/// </summary>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public List<IElementaryFile> GetAllByType(Type fileType)
		{
			// Exact type match as in the indexer; returns an empty list, never null, when nothing
			// matches.
			return CardElements.FindAll(x => x.GetType() == fileType);
		}

		/// <summary>
		/// Zwraca wszystkie elementy uszkodzone
		/// </summary>
		/// <returns>lista uszkodzonych elementów karty</returns>
		public List<IElementaryFile> GetAllCorrupted()
		{
			// Only elements whose parser failed and were flagged by the card's Parse are returned
			// here.
			return CardElements.FindAll(x => x.IsCorrupted == true);
		}

		/// <summary>
		/// Usuwa wskazany element
		/// </summary>
		/// <param name="elementaryFile"></param>
		/// <returns></returns>
		public bool Remove(IElementaryFile elementaryFile)
		{
            // Removes the first element equal to the argument; returns false when it is not in the
            // list.
            return CardElements.Remove(elementaryFile);
		}

		/// <summary>
		/// Klonuje czyli zwraca nowa isntację obiektu z zawartością bieżącego
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T Clone<T>() where T : CardCommon, new()
		{
			// The new instance gets a new list holding the same element objects, so changing an
			// element through the clone changes it in the original too.
			var retval = new T();
            retval.CardElements = new List<IElementaryFile>(CardElements);
			return retval;
		}
		#endregion

        /// <summary>
        /// Zawiera elementy receptury danej karty
        /// </summary>
        protected List<IElementaryFile> CardElements = new List<IElementaryFile>();

		/// <summary>
		/// Subclasses narrow the searched interface; the base searches every IElementaryFile
		/// implementation.
		/// </summary>
		protected virtual IEnumerable<Type> GetPotentialComponentsOfCard()
		{
			return CardComponentCreator.GetPotentialComponentsOfCard(typeof(IElementaryFile));
		}

		/// <summary>
		/// Zwraca typ pliku na podstawie ID i typu.
		/// </summary>
		/// <param name="fileIdentifier"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		protected virtual IElementaryFile GetInstanceOfComponentByFileIdentifier(Integer16 fileIdentifier, Integer8 fileType)
        {
            // The base searches all IElementaryFile types, so an identifier shared by several card
            // kinds may resolve to whichever type is found first.
            var potentialCardComponentType = typeof(IElementaryFile);
            return CardComponentCreator.GetInstanceOfComponentByFileIdentifier(fileIdentifier, fileType, potentialCardComponentType);
		}


	}
}
