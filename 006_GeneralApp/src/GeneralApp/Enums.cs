namespace GeneralApp
{
    /// <summary>
    /// Log levels, from least to most severe: FileLogger writes a message when its level >= the logger's level
    /// </summary>
    public enum LogType
    {
        ALL,
        Debug,
        SCAN,
        LOGGING,
        INFO,
        FILE,
        StandardLog,
        ProgramLog,
        Error,
        error,
        ERROR,
        ErrorLog,
        EXCEPTION
    }

    /// <summary>
    /// Languages of the maintenance names (Name_&lt;language&gt; in Maintenance_definition.xml)
    /// </summary>
    public enum LanguageType
    {
        german,
        english,
        french,
        italian,
        spanish
    }

    /// <summary>
    /// CMM types a maintenance definition applies to
    /// </summary>
    public enum CMM_Type_type
    {
        All,
        Pro,
        Unknown
    }

    /// <summary>
    /// Events of the data history
    /// </summary>
    public enum DataHistoryEventType
    {
        INIT,
        SMALL_MAINTENANCE,
        BIG_MAINTENANCE,
        PERFORMED,
        NEWPART,
        GUIDE_WEAR,
        COLLISION
    }
}
