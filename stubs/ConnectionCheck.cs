// Stand-in for the internet address that gplus asks to know whether it is online: a server on this
// machine (loopback) that answers every request with 200. The host points CONNECTION_CHECK_URL at it.
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class ConnectionCheck
{
	/// <summary>Starts the server and gives its address.</summary>
	public static string Start()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Thread thread = new Thread(() =>
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				{
					stream.Read(new byte[4096], 0, 4096);
					byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					stream.Write(answer, 0, answer.Length);
				}
			}
		});
		thread.IsBackground = true;
		thread.Start();
		return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
	}
}
