namespace DataConfig
{
    // <parameter name="rename" label="Column Naming Convention" list="DBMS_WINS,GARRETRA_WINS" default="DBMS_WINS"/>
    public enum GarretraRename { Default, DBMS, GARRETRA }
    /// <summary>
    /// The members map to the list-style parameter comments above; Default is the zero value.
    /// </summary>
    public enum GarretraReturnLabel { Default, NONE, COMPAT }
    // <parameter name="nullchar" label="Missing Character Represented As Null" default="GARRETRA_WINS" list="GARRETRA_WINS,NO,YES"/>
    public enum GarretraNullChar { Default, GARRETRA, NO, YES }
    /// <summary>
    /// Default, value zero, means the setting was not chosen.
    /// </summary>
    public enum SliceParam { Default, NONE, DBMS, THREADED_APPS, ALL }
}
