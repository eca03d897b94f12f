namespace STF101.Interop
{
    /// <summary>
    /// Asks the user; the adapter creates its GuiService only when a question must be put.
    /// </summary>
    public interface IUiService
    {
        bool PopupYesNo(string message);
    }
}

namespace STF101.Interop.Auth
{
    public delegate void StopHandler();

    /// <summary>
    /// Grants, checks and releases the tokens that let the adapter calculate.
    /// </summary>
    public interface IAuthService
    {
        AuthToken Authorize(string data = null);
        bool Check(string data);
        void Release(AuthToken token);
        void ReleaseAll();
    }
}

namespace STF101.Interop.Constants
{
    /// <summary>
    /// A class whose public string constants are workbook range names.
    /// </summary>
    public interface IExcelNameContainer
    {
    }
}
