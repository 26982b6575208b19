using System.Windows;

namespace WpfApp1;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        TCPAsm.statNET TCPAsm_node;
        TCPAsm.statTCPROW_NET[] statTCPROW;
        string str1 = "";
        TCPAsm_node = new TCPAsm.statNET();
        TCPAsm_node.Dispose();

        TCPAsm_node = new TCPAsm.statNET();
        statTCPROW = TCPAsm_node.getstat_tcp();
        int i;
        // The loop count comes from the first element's size field, so getstat_tcp must return at
        // least one element.
        for (i = 0; i < statTCPROW[0].size; i++)
        {
            // Each row becomes one space-separated line ending in CRLF.
            str1 = str1 + statTCPROW[i].LocalAddr + " " + statTCPROW[i].LocalPort.ToString() + " " + statTCPROW[i].RemoteAddr + " " + statTCPROW[i].RemotePort.ToString() + " " + statTCPROW[i].PID + " " + statTCPROW[i].ProcessName + " " + statTCPROW[i].Statestr + "\r\n";
        }
        TCPAsm_node.Dispose();
        textBox1.Text = str1;
        MessageBox.Show("");

    }
}
