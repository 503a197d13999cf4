// The start: `dotnet run --project example -- 02` plays stage 02 (01 to 08) from the commands on
// standard input, one a line, and prints what each changed.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

ClearServer server = new ClearServer(Act.ActData.GetString("server_url"));
StageScene scene = new StageScene(int.Parse(args[0]));
Console.WriteLine("stage " + args[0]);
Console.Write(scene.Do("wait 2"));
string line;
while (SceneManager.loaded == null && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Console.Write(scene.Do(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
// The clear post may still be on its way.
for (int i = 0; i < 100 && PlayerLoop.Busy; i++)
{
    Thread.Sleep(20);
    PlayerLoop.Run(PlayerLoop.deltaTime);
}
server.Stop();
