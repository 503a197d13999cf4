// Stand-in for the game's server: it listens on this machine at the address of the settings,
// answers the clear post and prints what it got.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ClearServer
{
    readonly HttpListener listener = new HttpListener();

    /// <summary>
    /// The bodies of the posts, as they came.
    /// </summary>
    public readonly List<string> received = new List<string>();

    public ClearServer(string url)
    {
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            lock (received)
            {
                received.Add(body);
            }
            Console.WriteLine("server: got " + body);
            byte[] answer = Encoding.UTF8.GetBytes("ok");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    public void Stop()
    {
        listener.Close();
    }
}
