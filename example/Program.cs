// The start: the host runs the loading scene, then one typed command a line until quit or the end of input.
using System;

var host = new Host();
Console.Write(host.Screen());
string line;
while (!host.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Console.Write(host.Run(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("Exception: " + e.Message);
    }
}
