namespace FoundationLib.Mail
{
    /// <summary>
    /// A mail that binds its data, fills in its variables and sends itself.
    /// </summary>
    public interface IMailTemplate
    {
        void Process();
    }
}
