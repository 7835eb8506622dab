using System.Threading;

namespace ExportModule.Classes
{
    /// <summary>
    /// Handed to UserValidationControlPresenter.ValidateUser: the grid row to check, the result,
    /// and an optional handle that is set when the check is done.
    /// </summary>
    public class ValidateUserParam
    {
        public int m_RowIndex;
        public bool m_blResult;
        public ManualResetEvent m_objDone;
    }
}
