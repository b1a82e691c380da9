namespace ObvoRa.TALBEZOFileReader.Exceptions
{
    using System;

    /// <summary>
    /// Because of a incorrect certicate, the keys can not be setup and the file structure is unknown.
    /// </summary>
    public class IncorrectCertificateException : Exception
    {}
}
