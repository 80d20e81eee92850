// Stand-in for the PureMVC framework's interfaces: the members the game's PureMVC/Patterns classes implement and call.
using System;

namespace PureMVC.Interfaces
{
	public interface INotification
	{
		string Name { get; }
		object Body { get; set; }
		string Type { get; set; }
	}

	public interface INotifier
	{
		void SendNotification(string notificationName);
		void SendNotification(string notificationName, object body);
		void SendNotification(string notificationName, object body, string type);
	}

	public interface ICommand
	{
		void Execute(INotification notification);
	}

	public interface IProxy
	{
		string ProxyName { get; }
		object Data { get; set; }
		void OnRegister();
		void OnRemove();
	}

	public interface IFacade : INotifier
	{
		void RegisterCommand(string notificationName, Type commandType);
	}
}
