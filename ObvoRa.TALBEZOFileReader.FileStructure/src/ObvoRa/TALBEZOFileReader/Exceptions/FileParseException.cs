namespace ObvoRa.TALBEZOFileReader.Exceptions
{
    using System;

    /// <summary>
    /// Provides all informations about the file, which can't by parsed propertly.
    /// </summary>
    public class FileParseException : Exception
    {
        /// <summary>
        /// Gets the type of the ojbect on which the error has occurred.
        /// </summary>
        public Type ParseObject
        {
            get;
            private set;
        }

        /// <summary>
        /// Only the type of the object is kept, not the object, and a null object throws here.
        /// </summary>
        public FileParseException(object parseObject, string message)
            : base(message)
        {
            this.ParseObject = parseObject.GetType();
        }
    }
}
