// The start: plays scene 0 with the engine stand-in, one command of the player's a line on standard
// input (tap, wait N, choose N, back, play, rate, install, more N), until the input ends.
Game.Start();
string line;
while ((line = System.Console.ReadLine()) != null)
	System.Console.WriteLine(Game.Run(line));
