/*
 * Single-method contract whose CommitValue call commits the implementer's value.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// 可以提交修改
    /// </summary>
    public interface ICommitable
    {
        void CommitValue();

    }
}
