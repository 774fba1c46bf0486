// Starts the remote service stand-in by hand:
//   dotnet run --project stubs/RemoteService -- --port 5080 --login demo --password demo --email demo@example.com
using System;
using System.Threading;
using Microsoft.Extensions.Configuration;

namespace RemoteService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var config = new ConfigurationBuilder().AddCommandLine(args).Build();
            var options = new RemoteServiceOptions { Login = config["login"], Password = config["password"], Email = config["email"] };
            if (string.IsNullOrEmpty(options.Login) || string.IsNullOrEmpty(options.Password))
            {
                Console.Error.WriteLine("Usage: RemoteService --login <login> --password <password> [--email <e-mail>] [--port <port>]");
                Environment.Exit(1);
            }

            using var host = RemoteServiceHost.Start(int.TryParse(config["port"], out var port) ? port : 5080, options);
            Console.WriteLine("Remote service stand-in on " + host.Url + " (Ctrl+C stops it)");
            using var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
        }
    }
}
