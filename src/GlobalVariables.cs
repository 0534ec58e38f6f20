using UnityEngine;

// Flavour of this build: the plain one, every flavour flag off, so the purchase check stays in force.
public class GlobalVariables
{
	public static readonly bool		appPremium = false;
	public static readonly bool		appFree = false;
	public static readonly bool		appPirate = false;
	public static readonly bool		appSalon = false;
	public static readonly bool		appSteam = false;
	public static readonly string	appVersion = "1.4.0";
	public static readonly int		costForUnlockHelp = 5;	// Cubots paid for a level's solution
}
