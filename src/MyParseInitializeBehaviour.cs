/*
 * Picks the production or development Parse application ID and .NET key from the inspector flag,
 * then runs the base Awake, which must come after the fields are set.
 */
using UnityEngine;
using Parse;

public class MyParseInitializeBehaviour : ParseInitializeBehaviour
{
	[SerializeField]
	public bool isProduction;
	
	[SerializeField]
	public string devApplicationID;
	
	[SerializeField]
	public string devDotnetKey;
	
	[SerializeField]
	public string prodApplicationID;
	
	[SerializeField]
	public string prodDotnetKey;

    public override void Awake()
    {
	  if(isProduction)
		{
			applicationID = prodApplicationID;
			dotnetKey = prodDotnetKey;
		}else{
			applicationID = devApplicationID;
			dotnetKey = devDotnetKey;
		}
	  
      base.Awake();

	  
    }
}
