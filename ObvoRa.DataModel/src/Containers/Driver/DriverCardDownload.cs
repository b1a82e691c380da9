using System;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverCardDownload
    {
        public DateTime DownloadDate { get; set; }

        public DownloadDateSource DateSource { get; set; }

        /// <summary>
        /// Records how DownloadDate was obtained, so its reliability can be judged.
        /// </summary>
        public enum DownloadDateSource
        {
            /// <summary>
            /// Źródło daty ściągniecia jest nieznane (prawdopodobny błąd)
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Ostatnie zdarzenie karty kierowcy (historyczna wartość)
            /// </summary>
            LastDriverActivity = 1,

            /// <summary>
            /// Data w nazwie pliku karty kierowcy (od wersji 4.0.x)
            /// </summary>
            DriverCardFileName = 2,

            /// <summary>
            /// Data stworzenia Ostatniego Znacznika zawartego w pliku zebranych informacji o ruchu pojazdu
            /// </summary>
            LastDownloadMarker = 3,

            /// <summary>
            /// Data ustawiona przy naprawie karty; nie wskazuje ostatniego ściągnięcia
            /// </summary>
            FixCard = 4,
        }
    }
}
