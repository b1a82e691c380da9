using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.Cards
{
    /// <summary>
    /// Finds element types by reflection and creates the one whose identifier and type match a
    /// parsed header.
    /// </summary>
    public class CardComponentCreator
    {
        // Object used for synchronization in locking mechanism - must be one for all threads.
        private static readonly object SyncObject = new object();
        // Provides map of card component type to list of possibile elements
        private static volatile Dictionary<Type,List<Type>> _potentialComponentsOfCardCache = null;
        

        /// <summary>
        /// Inicjuje potencjalne komponenty karty.
        /// </summary>
        private static List<Type> InitializePotentialComponentsOfCard(Type potentialCardComponentType)
        {
            List<Type> retValue = new List<Type>();

            // Only the assembly that declares the interface is scanned, so implementations in
            // other assemblies are never found.
            foreach (var type in potentialCardComponentType.Assembly.GetTypes())
            { 
                // GetInterface matches by full name, so the given type must be an interface.
                if (type.IsClass && type.IsAbstract == false && type.GetInterface(potentialCardComponentType.FullName) != null)
        	    {
                    retValue.Add(type);
        	    }
            }

            return retValue;
        }

        /// <summary>
        /// Singleton do pobrania potencjalnych komponentów karty.
        /// </summary>
        public static List<Type> GetPotentialComponentsOfCard(Type potentialCardComponentType)
        {
            // Try optimistic reads first
            if (_potentialComponentsOfCardCache != null && _potentialComponentsOfCardCache.ContainsKey(potentialCardComponentType))
            {
                // Read outside the lock; a key that is present returns its cached list without
                // locking.
                return _potentialComponentsOfCardCache[potentialCardComponentType];
            }
                

            lock (SyncObject)
            {
                // Created lazily under the lock so two threads cannot each create their own
                // dictionary.
                if (_potentialComponentsOfCardCache == null)
                {
                    _potentialComponentsOfCardCache = new Dictionary<Type, List<Type>>();
                }

                // Rebuilt on every miss, so two threads missing the same key both scan the
                // assembly and the last write wins.
                var updatedCache = new Dictionary<Type, List<Type>>(_potentialComponentsOfCardCache);
                updatedCache[potentialCardComponentType] = CardComponentCreator.InitializePotentialComponentsOfCard(potentialCardComponentType);
                _potentialComponentsOfCardCache = updatedCache;
            }

            return _potentialComponentsOfCardCache[potentialCardComponentType];
        }

        /// <summary>
        /// Zwraca typ pliku na podstawie ID i typu z pomocą reflection.
        /// </summary>
        public static IElementaryFile GetInstanceOfComponentByFileIdentifier(Integer16 fileIdentifier, Integer8 fileType, Type potentialCardComponentType)
        {
            return GetInstanceOfComponentByFileIdentifier((int)fileIdentifier, (int)fileType, potentialCardComponentType);
        }

        /// <summary>
        /// Zwraca typ pliku na podstawie ID i typu z pomocą reflection.
        /// </summary>
        public static IElementaryFile GetInstanceOfComponentByFileIdentifier(int fileIdentifier, int fileType, Type potentialCardComponentType)
        {
            // A -1 identifier always returns null without scanning any types.
            if (fileIdentifier == -1)
            {
                return null;
            }

            foreach (Type type in CardComponentCreator.GetPotentialComponentsOfCard(potentialCardComponentType))
            {
                // Each candidate is instantiated just to read its identifiers, so every type needs
                // a public parameterless constructor and a cheap one, since this runs once per
                // candidate for every scanned offset.
                IElementaryFile currentElem = (IElementaryFile)Activator.CreateInstance(type);
                if (currentElem.FileIdentifier == fileIdentifier && currentElem.FileType == fileType)
                {
                    return currentElem;
                }
            }

            return null;
        }
    }
}
