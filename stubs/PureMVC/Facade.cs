// Stand-in for the PureMVC framework's Facade: a singleton that runs the command type registered for a notification.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Notification : INotification
	{
		private string m_name;

		public Notification(string name, object body, string type)
		{
			m_name = name;
			Body = body;
			Type = type;
		}

		public string Name { get { return m_name; } }
		public object Body { get; set; }
		public string Type { get; set; }
	}

	public class Facade : IFacade
	{
		private static readonly Facade m_instance = new Facade();
		private readonly Dictionary<string, Type> m_commands = new Dictionary<string, Type>();

		protected Facade()
		{
		}

		public static IFacade Instance
		{
			get { return m_instance; }
		}

		/// <summary>
		/// A later registration for the same name replaces the earlier one.
		/// </summary>
		public void RegisterCommand(string notificationName, Type commandType)
		{
			if (commandType == null || !typeof(ICommand).IsAssignableFrom(commandType))
			{
				throw new ArgumentException("not an ICommand type: " + commandType, "commandType");
			}
			lock (m_commands)
			{
				m_commands[notificationName] = commandType;
			}
		}

		public void SendNotification(string notificationName)
		{
			SendNotification(notificationName, null, null);
		}

		public void SendNotification(string notificationName, object body)
		{
			SendNotification(notificationName, body, null);
		}

		/// <summary>
		/// Runs a fresh instance of the registered command type; a name with none registered does nothing.
		/// </summary>
		public void SendNotification(string notificationName, object body, string type)
		{
			Type commandType;
			lock (m_commands)
			{
				if (notificationName == null || !m_commands.TryGetValue(notificationName, out commandType))
				{
					return;
				}
			}
			ICommand command = (ICommand)Activator.CreateInstance(commandType);
			command.Execute(new Notification(notificationName, body, type));
		}
	}
}
