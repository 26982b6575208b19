/*
 * Reads the IPv4 TCP table with owning PIDs through GetExtendedTcpTable into a reused int buffer,
 * then decodes each six-int record into a statTCPROW_NET with a process name.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace TCPAsm;

public struct statTCPROW_NET
{
    public int size;
    public string LocalAddr, RemoteAddr, ProcessName, Statestr;
    public int LocalPort, RemotePort, PID;
}

public class statNET : IDisposable
{
    int[] buffer;

    [DllImport("iphlpapi")]
    static extern int GetExtendedTcpTable(int[] table, ref int size, bool order, AddressFamily af, int tableClass, int reserved);

    public statTCPROW_NET[] getstat_tcp()
    {
        int size = 0;
        // The first call, with a null buffer, returns 122 and sets size in bytes, so the loop
        // reallocates and retries until the table fits.
        while (GetExtendedTcpTable(buffer, ref size, false, AddressFamily.InterNetwork, 5, 0) == 122)
            buffer = new int[size / 4];
        int count = buffer[0];
        // An empty table still yields one default row, whose size is 0.
        var rows = new statTCPROW_NET[Math.Max(count, 1)];
        for (int i = 0; i < count; i++)
        {
            ref var row = ref rows[i];
            int p = 1 + i * 6;
            row.size = count;
            row.Statestr = ((TcpState)buffer[p]).ToString();
            row.LocalAddr = new IPAddress((uint)buffer[p + 1]).ToString();
            // Ports sit in network order in the low 16 bits, so 0x5000 swaps to 80.
            row.LocalPort = (ushort)IPAddress.NetworkToHostOrder((short)buffer[p + 2]);
            row.RemoteAddr = new IPAddress((uint)buffer[p + 3]).ToString();
            row.RemotePort = (ushort)IPAddress.NetworkToHostOrder((short)buffer[p + 4]);
            row.PID = buffer[p + 5];
            try { row.ProcessName = Process.GetProcessById(row.PID).ProcessName; }
            catch (SystemException) { }
        }
        return rows;
    }

    public void Dispose() => buffer = null;
}
