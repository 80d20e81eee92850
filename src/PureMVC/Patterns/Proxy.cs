/*
 * Holds a data object under a name and can send notifications through the facade that its Notifier
 * base provides.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Patterns
{
	public class Proxy : Notifier, IProxy, INotifier
	{
		/**
		 * The default proxy name. 
		 */
		public static string NAME = "Proxy";
		
		protected string m_proxyName;
		protected object m_data;
		
		public Proxy() : this(NAME, null)
		{
			
		}
		
		public Proxy(string proxyName) : this(proxyName, null)
		{
		}
		
		public Proxy(string proxyName, object data) : base()
		{
			// A null name falls back to NAME, so ProxyName is never null; null data leaves Data at
			// null.
			m_proxyName = (proxyName != null) ? proxyName : NAME;
			if (data != null) {
				m_data = data;
			}
		}
		
		public virtual void OnRegister()
		{
		}
		
		public virtual void OnRemove()
		{			
		}

		public string ProxyName {
			get
			{
				return m_proxyName;
			}
		}
		
		public object Data {
			get { return this.m_data; }
			set { m_data = value; }
		}
	}
}
