/*
 * Command base whose empty virtual Execute subclasses override for notifications.
 */
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class SimpleCommand : Notifier, ICommand, INotifier
	{
		public SimpleCommand () : base()
		{

		}

		public virtual void Execute(INotification notification)
		{
		
		}
	}
}
