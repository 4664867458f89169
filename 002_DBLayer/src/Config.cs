using System;
using RentaRo.RegistryClasses;
using System.IO;

namespace DBLayer
{
    /// <summary>
    /// Gibt Konfigurations- und Installationsabhängige Settings metodisch zurück.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Enthalten den Verbindungsstring zur Datenbank
        /// </summary>
        protected string dbConnectionString;

        /// <summary>
        /// Enthält die Instanz dieser Konfiguration
        /// </summary>
        protected static Config config;

        /// <summary>
        /// Erstellt eine neue Konfiguration
        /// </summary>
        private Config()
        {
            RegistryValues key = new RegistryValues("Software\\DalroLor\\DpuServer\\");
            if (key == null)
            {
                throw new Exception("Die lokalen Einstellungen fehlen oder auf Sie kann nicht zugegriffen werden");
            }
            // The key is opened read-only and closed right after the connection string is read.
            key.Open(RegistryBase.OPEN_MODE.READ);
            dbConnectionString = key.GetConnectionStringFromRegistry();
            key.Close();
        }

        /// <summary>
        /// Initialisiert die Konfigurations-Klasse.
        /// </summary>
        private static void initConfig()
        {
            // The instance is built on first use, so the registry is read only once. Later edits
            // to the key take effect only after a restart.
            if (config == null)
            {
                config = new Config();
            }
        }

        /// <summary>
        /// Gibt den Datenbank-Connenction-String zurück
        /// </summary>
        public static string getDBConnectionString()
        {
            initConfig();
            return config.dbConnectionString;
        }

        /// <summary>
        /// Gibt den Pfad und Dateinamen einer Tempo-Datei zurück
        /// </summary>
        public static string getTempFileName()
        {
            // Path.GetTempFileName creates an empty file on every call, and the caller has to
            // delete it.
            return Path.GetTempFileName();
        }
    }
}
