/*
 * Two enumerations list Exchange server versions and export destinations.
 */
namespace MailMigrationWizard
{
    public enum ExchangeVer
    {
        /// <summary>
        /// Numbering starts at 0 here, so newer versions get lower values.
        /// </summary>
        Exchange_Server_2013,
        Exchange_Server_2010,
        Exchange_Server_2007,
        Exchange_Server_2003
    }

    public enum ExportAS
    {
        PST,
        Exchange,
        Office365,
        GoogleApps
    }
}
