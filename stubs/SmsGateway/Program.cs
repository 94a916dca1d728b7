// Stand-in for the vendor's SMS gateway HTTP API and its licence server (stubs/SmsGateway).
// Usage: mono SmsGateway.exe --port <n> [--data <file>] [--proxy-auth <user>:<pass>]
// Listens on http://127.0.0.1:<port>/ (port 0: a free one), prints "listening on <url>" and runs until killed.
// With --proxy-auth it also plays the HTTP proxy the add-in's requests go through: proxied requests
// (absolute URI in the request line) get 407 until one carries these proxy credentials.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SmsGateway
{
	static class Program
	{
		static int Main(string[] aArgs)
		{
			int vPort = -1;
			string vDataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.json");
			string vProxyAuth = null;
			for (int i = 0; i + 1 < aArgs.Length; i += 2)
			{
				if (aArgs[i] == "--port") vPort = int.Parse(aArgs[i + 1]);
				else if (aArgs[i] == "--data") vDataFile = aArgs[i + 1];
				else if (aArgs[i] == "--proxy-auth") vProxyAuth = aArgs[i + 1];
				else vPort = -1;
			}
			if (vPort < 0 || aArgs.Length % 2 != 0 || (vProxyAuth != null && vProxyAuth.IndexOf(':') < 1))
			{
				Console.Error.WriteLine("usage: SmsGateway.exe --port <n> [--data <file>] [--proxy-auth <user>:<pass>]");
				return 2;
			}
			Gateway vGateway = new Gateway(vDataFile);
			if (vPort == 0)
			{
				TcpListener vFree = new TcpListener(IPAddress.Loopback, 0);
				vFree.Start();
				vPort = ((IPEndPoint)vFree.LocalEndpoint).Port;
				vFree.Stop();
			}
			string vPrefix = "http://127.0.0.1:" + vPort + "/";
			HttpListener vListener = new HttpListener();
			vListener.Prefixes.Add(vPrefix);
			vListener.Start();
			Console.WriteLine("listening on " + vPrefix);
			Console.Out.Flush();

			string vProxyAuthHeader = vProxyAuth == null ? null : "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(vProxyAuth));
			bool vProxyAuthOK = false;
			while (true)
			{
				HttpListenerContext vContext = vListener.GetContext();
				try
				{
					string vBody;
					using (StreamReader vReader = new StreamReader(vContext.Request.InputStream, Encoding.UTF8))
						vBody = vReader.ReadToEnd();
					// a request sent to us as proxy names the full URI in its request line
					bool vProxied = vContext.Request.RawUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase);
					if (vProxied && vProxyAuthHeader != null && !vProxyAuthOK)
					{
						if (vContext.Request.Headers["Proxy-Authorization"] == vProxyAuthHeader)
							vProxyAuthOK = true;
						else
						{
							vContext.Response.AddHeader("Proxy-Authenticate", "Basic realm=\"SmsGateway\"");
							Answer(vContext.Response, 407, "text/plain", "proxy authentication required");
							continue;
						}
					}
					string vType;
					string vAnswer = vGateway.Handle(vContext.Request.Url.AbsolutePath, ParseForm(vBody), out vType);
					if (vAnswer == null)
						Answer(vContext.Response, 404, "text/plain", "not found");
					else
						Answer(vContext.Response, 200, vType, vAnswer);
				}
				catch (Exception ex)
				{
					Console.Error.WriteLine("request failed: " + ex.Message);
					try { vContext.Response.Abort(); } catch (Exception) { }
				}
			}
		}

		static void Answer(HttpListenerResponse aResponse, int aStatus, string aType, string aText)
		{
			byte[] vBytes = Encoding.UTF8.GetBytes(aText);
			aResponse.StatusCode = aStatus;
			aResponse.ContentType = aType + "; charset=utf-8";
			aResponse.ContentLength64 = vBytes.Length;
			aResponse.OutputStream.Write(vBytes, 0, vBytes.Length);
			aResponse.Close();
		}

		// application/x-www-form-urlencoded, as execAPICall sends it
		static NameValueCollection ParseForm(string aBody)
		{
			NameValueCollection vFields = new NameValueCollection();
			foreach (string vPair in aBody.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int vEq = vPair.IndexOf('=');
				string vName = vEq < 0 ? vPair : vPair.Substring(0, vEq);
				string vValue = vEq < 0 ? "" : vPair.Substring(vEq + 1);
				vFields[Uri.UnescapeDataString(vName.Replace('+', ' '))] = Uri.UnescapeDataString(vValue.Replace('+', ' '));
			}
			return vFields;
		}
	}
}
