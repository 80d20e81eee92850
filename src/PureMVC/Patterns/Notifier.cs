using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Patterns
{
	public class Notifier : INotifier
	{
		/// <summary>
		/// The facade is read when the object is built, so Facade.Instance must be usable before
		/// any Notifier subclass is created.
		/// </summary>
		private IFacade m_facade = PureMVC.Patterns.Facade.Instance;
		public Notifier ()
		{
		}

		/// <summary>
		/// All three overloads only forward to the facade captured at construction.
		/// </summary>
		public void SendNotification(string notificationName)
		{
			m_facade.SendNotification(notificationName);
		}
		
		public void SendNotification(string notificationName, object body)
		{
			m_facade.SendNotification(notificationName, body);
		}
		
		public void SendNotification(string notificationName, object body, string type)
		{
			m_facade.SendNotification(notificationName, body, type);
		}

		/**
		 * The <code>Facade</code> for communicating.
		 * <br/>
		 * This method is left public to allow overriding on custom implementations
		 * of the <code>INotifier</code> interface.
		 * 
		 * @return Facade the facade used to notify <code>Mediator</code>, 
		 * <code>Proxy</code> and <code>Command</code>
		 * instances.
		 * 
		 * @see org.puremvc.as3.multicore.interfaces.IFacade IFacade
		 */
		protected IFacade Facade {
			get {
				return m_facade;
			}
		}

	}
}
