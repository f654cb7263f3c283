namespace FendeVel.Unity.Common.Views.AuthenticationDialog
{
    public interface IAuthenticationDialogView
    {
        object Model { get; set; }

        /// <summary>The password typed; a password box can't be bound.</summary>
        string Password { get; }
    }
}
