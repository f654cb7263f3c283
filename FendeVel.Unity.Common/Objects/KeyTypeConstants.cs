/*
 * Kinds of key: kPrimaryKey (0) and kForeignKey (1).
 */
namespace FendeVel.Unity.Common.Objects
{
    public enum KeyTypeConstants
    {
        kPrimaryKey,
        kForeignKey
    }
}
