// The Unity player's part: loads the scene file named on the command line, runs it and prints the trace.
using System;
using System.Globalization;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
if (args.Length != 1)
{
	Console.Error.WriteLine("usage: dotnet run --project host -- SCENE_FILE");
	return 2;
}
StandIn.Player.Run(args[0], (int)GGF.nw, (int)GGF.nh);
return 0;
