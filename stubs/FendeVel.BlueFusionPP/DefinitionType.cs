// Stand-in for the native definition engine wrapper: DefinitionType, the kind of a definition.
// The program maps these one step below its own definition kinds (Case = 0 ... LocaleGuess = 9).
namespace FendeVel.BlueFusionPP
{
    public enum DefinitionType
    {
        dntUNKNOWN = -1,
        dntCASE = 0,
        dntGENDER,
        dntEXTRACTION,
        dntIDENTIFICATION,
        dntMATCH,
        dntPARSE,
        dntPATTERNANALYSIS,
        dntSTANDARDIZATION,
        dntLANGUAGEGUESS,
        dntLOCALEGUESS
    }
}
