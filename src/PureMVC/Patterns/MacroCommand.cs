using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	/// <summary>
	/// Runs the queued command types in order. The queue is filled once, from the constructor.
	/// </summary>
	public class MacroCommand : Notifier, ICommand, INotifier
	{
		private IList<System.Type> m_subCommands;
		
		public MacroCommand()
			:base()
		{
			m_subCommands = new List<System.Type>();
			InitializeMacroCommand();
		}

		public void Execute(INotification notification)
		{
			// Execute empties the queue, so a second call on the same instance runs nothing.
			while(m_subCommands.Count > 0)
			{
				System.Type commandType = m_subCommands[0];
				// Each type needs a public parameterless constructor. A type that is not an
				// ICommand is created and then skipped.
				object commandInstance = Activator.CreateInstance(commandType); 
				
				if (commandInstance is ICommand)
				{
					((ICommand)commandInstance).Execute(notification);
				}
				
				// The type is removed only after it runs, so a subcommand that throws stays at the
				// head of the queue.
				m_subCommands.RemoveAt(0);
			}
		}

		/**
		 * Initialize the <code>MacroCommand</code>
		 * 
		 * <P>
		 * In your subclass,, call AddSubCommand(commandType) once for each 
		 * <code>ICommand</code> you wish to run when this <code>MacroCommand</code>
		 * is executed. Call AddSubCommand(...) in the order you want
		 * the commands to execute.</P>
		*/    
		protected virtual void InitializeMacroCommand()
		{		
			// override in subclass to add sub commands
		}
		
		/**
		 * Add a <code>ICommand</code> to the end of the command queue. 
		 * 
		 * @param commandType The reference to the <code>ICommand</code> class
		 * to be added to the Macro queue. 
		 */
		protected void AddSubCommand(System.Type commandType)
		{
			m_subCommands.Add(commandType);
		}		
	}
}
