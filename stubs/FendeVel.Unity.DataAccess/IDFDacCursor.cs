// Stand-in for the native data access layer's cursor interface.
namespace FendeVel.Unity.DataAccess
{
    public interface IDFDacCursor : System.IDisposable
    {
        CursorNextTypes Next();
        int GetColumnCount();
        string GetColumnName(int index);
        string GetStringValue(int index);
        int GetIntegerValue(int index);
        bool IsNull(int index);
        DFDataTypes GetDFDataType(int index);
        bool GetBooleanValue(int index);
        System.DateTime GetDateTimeValue(int index);
        double GetDoubleValue(int index);
        object GetValue(int index);
    }
}
