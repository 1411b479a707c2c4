using System;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;

namespace ZalriLor.Server
{
	/// <summary>
	/// Serves ZalriLor.Facade.Response over remoting, as set in ZalriLorServer.config beside this program.
	/// </summary>
	internal class Program
	{
		private static void Main()
		{
			RemotingConfiguration.Configure(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZalriLorServer.config"), false);
			Console.WriteLine("ZalriLorServer is serving.");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
