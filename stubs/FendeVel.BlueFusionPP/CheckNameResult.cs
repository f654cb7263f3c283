// Stand-in for the native definition engine wrapper: CheckNameResult, the answer of a name check.
// Callers name the same answers in several spellings; each spelling is one of the values below.
namespace FendeVel.BlueFusionPP
{
    public enum CheckNameResult
    {
        OK = 0,
        Ok = OK,
        CheckOk = OK,
        Valid = OK,
        QkbCheckNameOK = OK,
        Empty = 1,
        cnrNULL_NAME = Empty,
        ERR_ENTITY_NAME_EMPTY = Empty,
        Duplicated = 2,
        Duplicate = Duplicated,
        ExistingDuplicate = Duplicated,
        TooLong = 3,
        InvalidCharacters = 4,
        EndsWithPeriod = 5,
        WarningReserved = 6,
        QkbCheckNameMultipleSpaces = 7,
        ERR_NO_CHANGE = 8,
        OtherError = 9,
        Error = OtherError
    }
}
