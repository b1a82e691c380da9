using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using log4net;

namespace ObvoRa.TALBEZOFileReader.Cards
{
	public partial class VehicleCard : CardCommon
	{
		/// <summary>
		/// Per-instance logger for parse errors of damaged records.
		/// </summary>
		private readonly ILog _logger = LogManager.GetLogger(typeof(VehicleCard));

		public override CardType CardType
		{
			get { return CardType.Vehicle; }
		}

		/// <summary>
		/// Parsuje ciąg bajtów na właściwość publiczną
		/// </summary>
		/// <param name="data">ciąg do parsowania</param>
		/// <param name="startPosition">index początku parsowania</param>
		/// <returns>zwraca index na którym zakończono parsowanie</returns>
		public override int Parse(ref byte[] data, int startPosition)
		{
			VuStructureOverhead fso = new VuStructureOverhead(); // Obiekt jest w stanie sparsować nagłówek.
			int i = 0;
			// Stops before the last header-sized window; e.g. with 100 bytes and a 2-byte header
			// the last offset tried is 97.
			for (; i < data.Length - startPosition - fso.DataStructureSize; )
			{
				fso.Parse(ref data, startPosition + i); //parsuj część danych odpowiadającą  obiektowi fso, dzięki czemu mamy ID obiektu

				IElementaryFile ef = GetInstanceOfComponentByFileOverhead(fso); // na podstawie ID ustalamy co dalej
				if (ef == null) // W pliku nie znaleziono żadnych znanych obiektów.
				{
					// No known header here, so scanning moves one byte forward.
					++i; //spróbuj od kolejnego bajtu
				}
				else
				{
					try
					{
					    // Structure members must exist before Parse can fill them.
					    ef.CreateStructureMembers(0);
						ef.Parse(ref data, startPosition + i); //załóżmy że ok więc spróbuj się parsować na bazie dostarczonych danych
                        // Skips the whole parsed record so its body is not scanned again as
                        // headers.
                        i += ef.DataStructureSize; 
					}
					catch (ListParseException ex) // Nie udało się sparsować elementu.
					{
                        if (ex.ParseException != null) _logger.Error("Wystąpił błąd podczas przetwarzania pliku pojazdu", ex.ParseException);
						// On failure only the header is skipped, so the damaged body is rescanned
						// byte by byte for later headers.
						i += fso.DataStructureSize; // Skip the file header we don't want endless loop here.
                        ef.IsCorrupted = true;
					}
                    // Damaged elements are kept too, flagged so GetAllCorrupted can list them.
                    this.CardElements.Add(ef);
				}
			}
			return i;
		}

		/// <summary>
		/// Zwraca typ pliku na podstawie otrzymanej struktury Overhead.
		/// </summary>
		/// <param name="fileStructureOverhead"></param>
		/// <returns></returns>
		private IElementaryFile GetInstanceOfComponentByFileOverhead(VuStructureOverhead fileStructureOverhead)
		{
            // Vehicle headers carry no file type, so 0 is passed and only element types reporting
            // FileType 0 can match.
            return GetInstanceOfComponentByFileIdentifier(fileStructureOverhead.FileID, (Integer8)0);
		}

		/// <summary>
		/// Vehicle card elements are limited to IVuElementaryFile implementations.
		/// </summary>
		protected override IEnumerable<Type> GetPotentialComponentsOfCard()
		{
			return CardComponentCreator.GetPotentialComponentsOfCard(typeof(IVuElementaryFile));
		} 

		/// <summary>
		/// Zwraca typ pliku na podstawie ID i typu.
		/// </summary>
		/// <param name="fileIdentifier"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		protected override IElementaryFile GetInstanceOfComponentByFileIdentifier(Integer16 fileIdentifier, Integer8 fileType)
		{
		    var potentialCardComponentType = typeof (IVuElementaryFile);
            return CardComponentCreator.GetInstanceOfComponentByFileIdentifier(fileIdentifier, fileType, potentialCardComponentType);
		}

	}
}
