/*
 * Checks PureMVC dispatch: a notification that a proxy sends through the facade reaches a
 * registered macro command, whose sub-commands log their body and type to the static Ran list in
 * order.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

public class PureMVCTests : TestScene
{
	static readonly List<string> Ran = new List<string>();

	public class First : SimpleCommand
	{
		public override void Execute(INotification n) { Ran.Add("First " + n.Body + " " + n.Type); }
	}

	public class Second : SimpleCommand
	{
		public override void Execute(INotification n) { Ran.Add("Second " + n.Body + " " + n.Type); }
	}

	public class Both : MacroCommand
	{
		protected override void InitializeMacroCommand()
		{
			AddSubCommand(typeof(First));
			AddSubCommand(typeof(Second));
		}
	}

	[Fact]
	public void ProxySendsItsDataThroughTheFacadeToAMacroCommandOnce()
	{
		// Ran is static, so it is cleared first.
		Ran.Clear();
		Facade.Instance.RegisterCommand("PureMVCTests", typeof(Both));
		Proxy proxy = new Proxy(null, "data");
		Assert.Equal(Proxy.NAME, proxy.ProxyName);

		proxy.SendNotification("PureMVCTests", proxy.Data, "type");

		Assert.Equal(new[] { "First data type", "Second data type" }, Ran);
		Both macro = new Both();
		macro.Execute(new Notification("n", "again", null));
		macro.Execute(new Notification("n", "again", null));
		// A total of four means the two direct Executes on one instance added only two entries, so
		// its sub-commands ran once.
		Assert.Equal(4, Ran.Count);
	}
}
