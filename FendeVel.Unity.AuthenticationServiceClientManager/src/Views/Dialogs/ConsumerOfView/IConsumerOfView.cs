/*
 * View contract whose only member is an untyped, settable model object.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView
{
	public interface IConsumerOfView
	{
		object Model { get; set; }
	}
}
