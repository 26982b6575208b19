#:property Nullable=disable
#:include ../src/TCPAsm.cs
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

// Port 0 lets the system pick a free port, read back after Start.
var listener = new TcpListener(IPAddress.Loopback, 0);
listener.Start();
int port = ((IPEndPoint)listener.LocalEndpoint).Port;
var rows = new TCPAsm.statNET().getstat_tcp();
var me = Process.GetCurrentProcess();
// Exactly one row must carry that port.
bool ok = rows.Where(r => r.LocalPort == port).ToArray() is [var row] && row.LocalAddr == "127.0.0.1"
    && row.Statestr == "Listen" && row.PID == me.Id && row.ProcessName == me.ProcessName && rows[0].size == rows.Length;
Console.WriteLine(ok ? "1 passed, 0 failed" : "0 passed, 1 failed");
return ok ? 0 : 1;
