namespace MailMigrationWizard
{
    /// <summary>
    /// The names and version the window shows.
    /// </summary>
    public static class MessageClass
    {
        public const string CompanyName = "PrinoVex";
        public const string strAppName = "Lotus Notes to Google Apps Migrator";
        public const string strAppTitle = "PrinoVex Lotus Notes to Google Apps Migrator";
        public const string strAppVer = "v1.0";
        public const string strAppVersion = "1.0.0";
    }
}
